/// <summary>
/// The player's two stances; PlayerCombat.GetSpec maps Melee to 0 and Ranged to 1.
/// </summary>
public enum CombatSpec
{
    Melee,
    Ranged
}
