/*
 * Starts at full sbs-index stats, then rescales each frame through UpdateStats.
 */
using UnityEngine;

public class SbsEnemyStats : EnemyStats
{
    public void Start()
    {
        index = GlobalEnemyStats.sbsIndex;
        SetStats(index);
        currentHealth = maxHealth;
    }

    public void Update(){
        UpdateStats(index);
    }
}
