/*
 * Starts at full heavy-index stats, then rescales each frame through UpdateStats.
 */
using UnityEngine;

public class HeavyEnemyStats : EnemyStats
{
    
    public void Start()
    {
        index = GlobalEnemyStats.heavyIndex;
        SetStats(index);
        currentHealth = maxHealth;
    }

    public void Update(){
        UpdateStats(index);
    }

}
