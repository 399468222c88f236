/*
 * Boss projectile with a five-second lifetime. Setup sets its velocity, turns it along that
 * velocity with an extra 90-degree tilt on x, and switches gravity on. On a trigger contact it
 * damages the player unless MeleeCombat reports a block from the bullet's x position. Anything not
 * tagged Enemy destroys it, so it passes through enemies.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private float timer = 5f;
    private Rigidbody rb;
    private int damage;

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer < 0) Destroy(gameObject);
    }

    public void Setup(float force, Vector3 direction, int damage)
    {
        rb = GetComponent<Rigidbody>();
        rb.velocity = direction * force;

        transform.rotation = Quaternion.LookRotation(rb.velocity);
        transform.rotation *= Quaternion.Euler(90f,0,0);
        this.damage = damage;
        rb.useGravity = true;

        //Ignore self collision
        Physics.IgnoreLayerCollision(10, 10);
    }

    void OnTriggerEnter(Collider collider)
    {
        if(collider.tag == "Player") {
            if(!collider.GetComponent<MeleeCombat>().IsBlocking(transform.position.x)){
                collider.GetComponent<CharacterStats>().Damage(damage);
            } 
        }
        if (collider.tag != "Enemy")
        {
            Debug.Log("Bullet destroyed on collision");
            Destroy(gameObject);
        }
    }
}
