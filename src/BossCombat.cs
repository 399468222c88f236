/*
 * Spawns a bullet at the weapon tracker's position and aims it at the player's position tracker.
 * The bullet's speed is twice range, and its damage comes from the EnemyStats on the parent
 * object. Start caches the player, tracker and stats, so it must run before Shoot.
 */
using UnityEngine;

public class BossCombat : MonoBehaviour
{
    private Vector3 offset = new Vector3(0f, 1f, 0f);
    private const float lineTime = 0.2f; //seconds
    private float range = 35f;

    [SerializeField]
    public Transform bullet;
    private GameObject player;
    private WeaponTracker wTracker;
    private EnemyStats stats;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        wTracker = GetComponentInChildren<WeaponTracker>();
        stats = transform.parent.GetComponent<EnemyStats>();
    }

    public void Shoot()
    {
        var bul = Instantiate(bullet, wTracker.pos, Quaternion.identity);
        var dir = (player.GetComponentInChildren<PositionTracker>().pos - wTracker.pos).normalized;
        bul.GetComponent<Bullet>().Setup(range*2, dir, stats.GetDamage());
    }
}
