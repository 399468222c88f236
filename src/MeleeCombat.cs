/*
 * Player melee attacks. Each attack refreshes damage and range from CharacterStats, collects enemy
 * colliders in a sphere on enemyLayers and damages each one, then clears the movement action flag
 * and plays a clip. Skill 4 is a five-second buff that raises the damage UpdateStats computes.
 * SecondaryMelee sets the block state, which enemies and bullets read through IsBlocking.
 */
using System;
using UnityEngine;

public class MeleeCombat : MonoBehaviour
{

    public LayerMask enemyLayers;
    public Transform attackPoint;

    private float range = 0.5f;
    private int damage;
    private bool skill4active = false;
    /// <summary>
    /// Seconds left on the skill 4 buff; Update clears skill4active once this reaches zero.
    /// </summary>
    private float skill4time = 0;

    private CharacterStats stats;
    private PlayerMovement movement;
    private bool isBlocking = false;

    private AudioSource playeraudio;

    public AudioClip[] clips;

    // Start is called before the first frame update
    void Start()
    {
        playeraudio = GetComponent<AudioSource>();
        stats = GetComponent<CharacterStats>();
        movement = GetComponent<PlayerMovement>();
    }

    private void Update()
    {
        if(skill4active && skill4time > 0)
        {
            skill4time -= Time.deltaTime;
            if (skill4time <=0) skill4active = false;
        }
    }

    void UpdateStats()
    {
        damage = stats.GetMeleeDamage();
        // The buff applies to every attack made while it lasts; for example, base 10 with a
        // multiplier of 1.5 becomes 15.
        if (skill4active) damage = Convert.ToInt32(damage * stats.GetMeleeDamageMultiplier(4));
        range = stats.GetMeleeRange();
    }
    void Hit(Collider[] enemies, float damageMultiplier)
    {
        foreach (Collider enemy in enemies)
        {
            //Hit successful
            //Deal damage
            enemy.GetComponent<EnemyStats>().Damage(Convert.ToInt32(damage * damageMultiplier));
        }
    }
    public void PrimaryMelee()
    {
        UpdateStats();
        // The primary attack reaches five times the stats range, compared with 1.5 times for skill
        // 1 and 6 times around the player for skill 2.
        Collider[] hitEnemies = Physics.OverlapSphere(attackPoint.position, range * 5, enemyLayers);
        Hit(hitEnemies, 1);
        movement.SetAction(false);
        playeraudio.clip = clips[0];
        playeraudio.Play();
    }

    /// <summary>
    /// 0 starts a block; any other value ends it and clears the action flag.
    /// </summary>
    public void SecondaryMelee(int startOrEnd)
    {
        if(startOrEnd == 0)
        {
            Debug.Log("Starting BLOCK");
            isBlocking = true;
        }
        else{
            Debug.Log("Ending BLOCK");
            isBlocking = false;
            movement.SetAction(false);
        }

    }

    public void Skill1Melee()
    {
        UpdateStats();
        Collider[] hitEnemies = Physics.OverlapSphere(attackPoint.position, range * 1.5f, enemyLayers);
        Hit(hitEnemies, stats.GetMeleeDamageMultiplier(1));
        movement.SetAction(false);
        playeraudio.clip = clips[2];
        playeraudio.Play();
    }

    public void Skill2Melee()
    {
        UpdateStats();
        // Centred on this object's own Transform, because GetComponentInParent checks the object
        // itself first. Unlike the other hits, this one leaves the action flag unchanged.
        Collider[] hitEnemies = Physics.OverlapSphere(GetComponentInParent<Transform>().position, range * 6, enemyLayers);
        Hit(hitEnemies, stats.GetMeleeDamageMultiplier(2));
        playeraudio.clip = clips[3];
        playeraudio.Play();
    }

    public void Skill3Melee()
    {
        UpdateStats();
        // The attack point is found by name on each call, and every enemy hit is also stunned for
        // two seconds.
        Collider[] hitEnemies = Physics.OverlapSphere(GameObject.Find("HiltAttackPoint").transform.position, range, enemyLayers);
        Hit(hitEnemies, stats.GetMeleeDamageMultiplier(3));
        foreach(Collider enemy in hitEnemies)
        {
            enemy.GetComponent<EnemyController2>().Stun(2);
        }
        movement.SetAction(false);
        playeraudio.clip = clips[4];
        playeraudio.Play();
    }

    public void Skill4Melee()
    {
        // Nothing is hit here; the buff takes effect at the next UpdateStats.
        skill4active = true;
        skill4time = 5;
        movement.SetAction(false);
    }
    void OnDrawGizmosSelected()
    {
        if (attackPoint == null)
            return;
        Gizmos.DrawWireSphere(attackPoint.position, stats.GetMeleeRange());
    }

    public bool IsBlocking(float xPos)
    {
        bool rotation = movement.GetRotation();

        // The block holds when the rotation flag faces the attacker's side, with true for an
        // attacker on the left and false for one on the right. When CanMPassive is true it holds
        // from any side. A successful block also plays the block clip.
        if (isBlocking && 
            ((transform.position.x > xPos && rotation)
            ||(transform.position.x < xPos && !rotation)
            || stats.CanMPassive()))
        {
            playeraudio.clip = clips[1];
            playeraudio.Play();
            return true;
        }

        return false;
    }
}
