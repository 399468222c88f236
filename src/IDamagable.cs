/// <summary>
/// Anything that takes damage: the player's and the enemies' stats.
/// </summary>
public interface IDamagable
{
    void Damage(int amount);
}
