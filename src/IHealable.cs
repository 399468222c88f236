/// <summary>
/// Anything that can be healed: the player's and the enemies' stats.
/// </summary>
public interface IHealable
{
    void Heal(int amount);
}
