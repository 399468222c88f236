/*
 * Boss AI that uses its own Start and Update in place of the base enemy's. The boss is always
 * aggroed and walks toward the player until within range, then holds still. It turns along the x
 * axis to face the player and sets the Attack animation while the player is in range and alive.
 * Attack damage is not dealt here, but the base class's stun and slow timers are counted down the
 * same way.
 */
using UnityEngine;
using UnityEngine.AI;

public class BossController : EnemyController2
{

    /// <summary>
    /// Distance at which the boss stops chasing and starts the attack animation; this Update reads
    /// it instead of lookRadius.
    /// </summary>
    private float range = 17;

    // Start is called before the first frame update
    void Start()
    {
        attacking = false;
        slowed = false;
        facing = true;
        aggroed = false;
        player = GameObject.Find("Player");
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponentInChildren<Animator>();
        stats = GetComponent<EnemyStats>();
        child = transform.GetChild(0);
        pTracker = GetComponentInChildren<PositionTracker>();
    }

    // Update is called once per frame
    void Update()
    {
        if (pTracker == null)
        {
            pTracker = GetComponentInChildren<PositionTracker>();
        }
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        if (hitTimer > 0)
        {
            hitTimer -= Time.deltaTime;
        }




        if (stunned)
        {
            stunTimer -= Time.deltaTime;
            if (stunTimer <= 0)
            {
                stunned = false;
            }
        }

        if (slowed)
        {
            slowTimer -= Time.deltaTime;
            if (slowTimer <= 0)
            {
                slowed = false;
                // Divides out the factor that Slow multiplied in, so speed 4 slowed by 0.5 to 2
                // returns to 4.
                agent.speed /= slowEffect;
            }
        }


        if (!stunned)
        {
            // Only the x component of the agent's velocity feeds the Speed parameter.
            animator.SetFloat("Speed", System.Math.Abs(agent.velocity.x));

            float distance = Vector3.Distance(player.transform.position, transform.position);
            aggroed = true;

            if (distance > range)
            {
                agent.SetDestination(player.transform.position);
            }
            else
            {
                // Zeroed on every frame the boss is in range, which holds it still without setting
                // a new destination.
                agent.velocity = Vector3.zero;
            }

            // facing true means turned toward +x, and a 180-degree turn flips it whenever the
            // player crosses to the other side.
            if (transform.position.x - player.transform.position.x > 0 && facing)
            {
                transform.Rotate(0, 180, 0);
                facing = false;
            }
            else if (transform.position.x - player.transform.position.x < 0 && !facing)
            {
                transform.Rotate(0, 180, 0);
                facing = true;
            }

            // hitTimer is reset to 1 on every in-range frame, so it only counts down once the
            // player leaves range or dies.
            if (distance <= range && player.GetComponent<CharacterStats>().GetCurrentHealth() > 0)
            {
                animator.SetBool("Attack", true);
                hitTimer = 1;
                attacking = true;
            }
            else
            {
                attacking = false;
                animator.SetBool("Attack", false);
            }
        }

    }
}
