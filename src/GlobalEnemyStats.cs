/*
 * Per-enemy tuning tables indexed by the four index constants, with base health 100 plus 5 per
 * player level above 1.
 */
using UnityEngine;

public static class GlobalEnemyStats
{
    public const int lightIndex = 0;
    public const int heavyIndex = 1;
    public const int sbsIndex = 2;
    public const int bossIndex = 3;
    public const int health = 100;
    public const int healthIncrement = 5;
    public static float[] healthMultiplier = {1f, 2f, 0.6f, 10f};
    public static float[] damageMultiplier = {0.25f, 0.1f, 0.2f, 0.02f};
    public static int[] experience = {50, 50, 50, 50};
}
