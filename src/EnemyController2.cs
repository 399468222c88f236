/*
 * Base enemy AI driven by a NavMeshAgent. Within lookRadius it chases the player and faces them
 * along x. Inside the agent's stopping distance it strikes at most once per second, damaging the
 * player unless the attack is blocked. Slow and Stun are undone by timers that Update counts down,
 * and while stunned all movement and attack logic is skipped. LateUpdate shifts the first child
 * along x by the gap between this object and the position tracker.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyController2 : MonoBehaviour
{
    public float lookRadius = 10; //meters
    public const float agrroTime = 3f; //seconds
    protected const float healTime = 1f; //seconds

    protected NavMeshAgent agent;
    protected GameObject player;
    protected Animator animator;
    protected EnemyStats stats;

    protected PositionTracker pTracker;
    protected bool stay = false;

    protected bool aggroed;
    protected bool facing;
    /// <summary>
    /// Seconds until the next strike; it is set to 1 after each strike, and attacking stays true
    /// until it runs out.
    /// </summary>
    protected float hitTimer;

    protected float aggroTimer;
    protected float healTimer;

    protected Transform child;
    protected float animationOffset;



    protected bool attacking;

    protected bool slowed;
    protected bool stunned;
    protected float slowTimer;
    protected float stunTimer;
    protected float slowEffect;

    // Start is called before the first frame update
    void Start()
    {
        attacking = false;
        slowed = false;
        facing = true;
        aggroed = false;
        healTimer = 0;
        player = GameObject.Find("Player");
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponentInChildren<Animator>();
        stats = GetComponent<EnemyStats>();
        child = transform.GetChild(0);
        pTracker = GetComponentInChildren<PositionTracker>();
    }

    // Update is called once per frame
    protected void Update()
    {
        if(pTracker== null)
        {
            pTracker = GetComponentInChildren<PositionTracker>();
        }
        if(animator == null)
        {
            animator = GetComponent<Animator>();
        }
        // When the timer has run out, attacking clears and the chase resumes on the next in-range
        // frame.
        if (hitTimer > 0) {
            hitTimer -= Time.deltaTime;
        }else
        {
            attacking = false;
        }
        
        

        

        if (stunned) {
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
                // Restores speed by dividing by the slow factor; Slow undoes a running slow before a
                // new one, so the base speed comes back.
                agent.speed /= slowEffect;
            }
        }


        if (!stunned) {
            animator.SetFloat("Speed", System.Math.Abs(agent.velocity.x));

            float distance = Vector3.Distance(player.transform.position, transform.position);

            if (distance <= lookRadius)
            {
                aggroed = true;

                if (!attacking)
                {
                    agent.SetDestination(player.transform.position);

                }
                else
                {
                    // While attacking, the destination is the enemy's own position, so it stands
                    // still through the strike.
                    agent.SetDestination(transform.position);
                }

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

                // All three conditions must hold: close enough, player alive, and no strike in the
                // last second. For example, with stoppingDistance 2, distance 1.5 and hitTimer 0
                // the enemy strikes, and its next chance comes about a second later.
                if (distance <= agent.stoppingDistance && player.GetComponent<CharacterStats>().GetCurrentHealth() > 0 && hitTimer <= 0)
                {
                    // The enemy's x is passed so the block check can tell which side the strike
                    // comes from.
                    if (!player.GetComponent<MeleeCombat>().IsBlocking(transform.position.x))
                    {
                        player.GetComponent<CharacterStats>().Damage(stats.GetDamage());
                    }

                    animator.SetBool("Attack", true);
                    hitTimer = 1;
                    attacking = true;
                }
            }
            else
            {
                aggroed = false;
            }
        }
    }

    public void Slow(float howMuch, float howLong)
    {
        // Dividing out the running factor first keeps slows from stacking. For example, base speed
        // 4 slowed by 0.5 gives 2, and a second 0.5 slow first returns it to 4 and then sets 2,
        // not 1.
        if (slowed) agent.speed /= slowEffect;
        slowed = true;
        slowEffect = howMuch;
        slowTimer = howLong;
        agent.speed *= howMuch;
        Debug.Log("Enemy slowed");
    }

    public void Stun(float howLong)
    {
        stunned = true;
        stunTimer = howLong;
        // Holds position, as during a hit, so the agent doesn't walk on along its path.
        agent.SetDestination(transform.position);
        Debug.Log("Enemy stunned");
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, lookRadius);
    }

    public void LateUpdate()
    {
        // Runs after every Update in the frame, so the shift uses this frame's positions.
        animationOffset = transform.position.x - pTracker.pos.x;
        Vector3 pos = new Vector3(animationOffset, 0, 0);

        child.transform.position += pos;
    }


}
