/*
 * Base for enemy stats. Subclasses set index and call SetStats on Start; SetStats reads that
 * index's row in GlobalEnemyStats. When health reaches zero, Die disables the collider,
 * controller, NavMeshAgent and this script, and gives the row's XP to the player. For the boss
 * index it also shows the end screen.
 */
using UnityEngine;

public abstract class EnemyStats : MonoBehaviour, IDamagable, IHealable {

    [SerializeField]protected int localPlayerLevel = 1;
    [SerializeField]protected int playerLevel = 1;
    public Animator animator;
    [SerializeField]protected int maxHealth;
    [SerializeField]protected int currentHealth;
    [SerializeField]protected int damage;

    protected int index = -1;
    
    public GameObject player;

    public GameObject EndScreen;

    public int getMaxHealth(){
        return maxHealth;
    }

    public int getCurrentHealth(){
        return currentHealth;
    }

    public void Damage(int amount){

        currentHealth -= amount;

        Debug.Log("Enemy hit for " + amount + " damage");

        if(currentHealth <= 0){
            Die();
        }
    }

    public void Die(){
        Debug.Log("Enemy died");

        animator.SetBool("Dead", true);
        
        GetComponent<Collider>().enabled = false;

        GetComponent<EnemyController2>().enabled = false;
        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;

        //grant experience to player
        int experience = GlobalEnemyStats.experience[index];
        player.GetComponent<CharacterStats>().GainXP(experience);
        this.enabled = false;

        if(index == GlobalEnemyStats.bossIndex) EndScreen.SetActive(true);
    }


    public void Heal(int amount){
        if(currentHealth + amount > maxHealth) currentHealth = maxHealth;
        else{
            currentHealth += amount;
        }
    }


    public void UpdateStats(int index){

        if(playerLevel > localPlayerLevel){
            localPlayerLevel = playerLevel;
            // Keeps the health fraction across the rescale: 100 of 200 is 0.5, so a new max of 210
            // gives 105.
            float maxHealthPercentage = (float)currentHealth / maxHealth;
            SetStats(index);
            currentHealth = (int)(maxHealth * maxHealthPercentage);
        }
    }
    protected void SetStats(int index){
        float healthMultiplier = GlobalEnemyStats.healthMultiplier[index];
        float damageMultiplier = GlobalEnemyStats.damageMultiplier[index];
        // Example: a heavy enemy at player level 3 gets 100 + 5 × 2 = 110, so health is 220 and
        // damage 11 after truncation.
        float levelAdder = GlobalEnemyStats.healthIncrement * (localPlayerLevel - 1);
        float bonusHealth = GlobalEnemyStats.health + levelAdder;
        maxHealth = (int) (bonusHealth * healthMultiplier);
        damage = (int)(bonusHealth * damageMultiplier);
    }
    public int GetDamage(){
        return damage;
    }
}
