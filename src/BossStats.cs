using UnityEngine;

public class BossStats : EnemyStats
{
    // Start is called before the first frame update
    void Start()
    {
        // Stats are set once here; the boss never rescales with player level.
        index = GlobalEnemyStats.bossIndex;
        SetStats(index);
        currentHealth = maxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
