/*
 * Starts at full light-index stats, then rescales each frame through UpdateStats.
 */
using UnityEngine;

public class LightEnemyStats : EnemyStats
{
    
    public void Start()
    {
        index = GlobalEnemyStats.lightIndex;
        SetStats(index);
        currentHealth = maxHealth;
    }

    public void Update(){
        UpdateStats(index);
    }

}
