/*
 * Projectile for the player's ranged attacks. Setup gives it a velocity, damage and skill number,
 * and Update keeps it pointed along its velocity while it flies. A solid collision freezes it in
 * place, and Update then removes it two seconds later. Trigger contacts with enemies deal damage
 * and play a hit clip on the enemy's AudioSource. Enemies that have EnemyController2 are also
 * slowed.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{

    private Rigidbody rb;
    private bool hit = false;
    private float timer = 0;
    private int damage;
    private int skill;
    private int hitCounter = 0;
    private float slowDuration;

    public AudioClip[] clips;

    // Update is called once per frame
    void Update()
    {
        if (!hit)
        { //Flight
            // rb is only assigned in Setup, so Setup must run before the first Update.
            transform.rotation = Quaternion.LookRotation(rb.velocity);
        }
        else //Destroy arrows that are on ground
        {
            timer += Time.deltaTime;
            if (timer >= 2f) Destroy(gameObject);
        }
    }

    public void Setup(float force, Vector3 direction, int damage, int skill, bool passiveSkill)
    {
        rb = GetComponent<Rigidbody>();
        rb.velocity = direction * force;

        transform.rotation = Quaternion.LookRotation(rb.velocity);
        this.damage = damage;
        this.skill = skill;
        // Skill 1 and the passive skill both shoot straight arrows that don't drop under gravity.
        if (passiveSkill || skill == 1) rb.useGravity = false;

        //Ignore self collision
        Physics.IgnoreLayerCollision(10, 10);
    }

    void OnTriggerEnter(Collider collider)
    {
        //Hit enemies
        if (collider.tag == "Enemy")
        {
            //Hit successful
            //Deal damage
            collider.GetComponent<EnemyStats>().Damage(damage);
            if (collider.GetComponent<EnemyController2>() != null)
            {
                //Slow effect
                collider.GetComponent<EnemyController2>().Slow(0.5f, 3f);
            }
            
            hitCounter += 1;
            collider.GetComponent<AudioSource>().clip = clips[0];
            collider.GetComponent<AudioSource>().Play();

            // A skill-1 arrow passes through its first enemy and is destroyed on the second hit,
            // while every other arrow is destroyed on the first hit.
            if (skill != 1 || hitCounter == 2) Destroy(gameObject);
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        //Hit something other than arrows or the player
        if (collision.collider.tag != "Arrow" && collision.collider.tag != "Player") {
            //Hit successful
            hit = true;
            rb.constraints = RigidbodyConstraints.FreezeAll;
        }
    }
}
