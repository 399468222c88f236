/*
 * Holds the player's health, damage, ranges, cooldowns, potions and per-spec XP, and applies
 * damage, healing, death and level-ups. Start restores levels and position through the
 * CheckpointController and derives base stats from the two levels. It then sets up melee XP state
 * and swaps in ranged state if the saved spec is not 0. GainXP drives LevelUp and the XP icons.
 * ChangeStatsToRanged and ChangeStatsToMelee must alternate, because each stores the live XP,
 * skill points and level into the other spec's slots before loading its own. Die hides the HUD and
 * starts a 2.5 second countdown that Update turns into the game-over screen.
 */
using System;
using UnityEngine;

public class CharacterStats : MonoBehaviour, IDamagable, IHealable
{
    [SerializeField]protected int maxHealth;
    [SerializeField]protected int currentHealth;

    [SerializeField]protected int meleeDamage;
    [SerializeField]protected int rangedDamage;

    public HealthBar healthBar;

    // Level for each class

    [SerializeField]protected int meleeLevel;
    [SerializeField]protected int rangedLevel;
    
    // melee attack range
    [SerializeField]protected float meleeRange;
    // ranged attack range
    [SerializeField]protected float rangedRange;

    // melee attack damage multipliers
    [SerializeField]protected float melee1DamageMultiplier;
    [SerializeField]protected float melee2DamageMultiplier;
    [SerializeField]protected float melee3DamageMultiplier;
    [SerializeField]protected float melee4DamageMultiplier;

    // ranged attack damage multipliers
    [SerializeField]protected float ranged1DamageMultiplier;
    [SerializeField]protected float ranged2DamageMultiplier;
    [SerializeField]protected float ranged3DamageMultiplier;
    [SerializeField]protected float ranged4DamageMultiplier;

    // melee attack cooldowns
    [SerializeField]protected float melee1Cooldown;
    [SerializeField]protected float melee2Cooldown;
    [SerializeField]protected float melee3Cooldown;
    [SerializeField]protected float melee4Cooldown;

    // ranged attack cooldowns
    [SerializeField]protected float ranged1Cooldown;
    [SerializeField]protected float ranged2Cooldown;
    [SerializeField]protected float ranged3Cooldown;
    [SerializeField]protected float ranged4Cooldown;

    private PlayerCombat playerCombat;

    private RangedCombat rCombat;

    private CheckpointController chc;

    public XPbar xpbar;

    public GameObject XP1;
    public GameObject XP2;
    public GameObject XP3;
    public GameObject XP4;
    public GameObject XP5;

    private Animator animator;

    public GameObject gameOver;

    public GameObject HUD;

    private float timeAfterDeath;

    public GameObject HealingObject;
    /// <summary>
    /// Potion count, kept between 0 and 5 by PickUpPotion and UsePotion and pushed to the Healing
    /// display after each change.
    /// </summary>
    int NumOfPotions;
    Healing healing;

    // Track player XP
    private int currentXP;
    /// <summary>
    /// Level is currentXP / xpPerLevel, from 0 to 4. Both values belong to the active spec; the
    /// inactive spec's copy waits in meleeXP or rangedXP and its level field until a swap.
    /// </summary>
    private int currentXPLevel;

    // Track skill Points
    private int currentSkillPointsUsed;

    // Store melee XP and skill points
    private int meleeXP;
    private int meleeSkillPointsUsed;

    // Store Ranged XP and skill points
    private int rangedXP;
    private int rangedSkillPointsUsed;

    /// <summary>
    /// Cached value; GetAvailableSkillPoints recomputes it as level + 1 minus points used, so level
    /// 0 with none used gives 1.
    /// </summary>
    private int availableSkillPoints;

    private bool meleePassive;

    
    private const int xpPerLevel = 100;

    private const int healPerPotion = 30;


    void Start(){
        // The first Start only sets load; every later Start calls Load first, so the levels, spec
        // and position below come from the saved checkpoint data.
        chc = GameObject.FindGameObjectWithTag("ChC").GetComponent<CheckpointController>();
        if(chc.load) chc.Load();
        else chc.load = true;
        
        transform.position = chc.lastCheckpointPos;
        rCombat = GetComponent<RangedCombat>();
        playerCombat = GetComponent<PlayerCombat>();
        animator = GetComponent<Animator>();

        meleeLevel = chc.meleeLevel;
        rangedLevel = chc.rangedLevel;

        // Setting player max health
        maxHealth = 100 + (20 * meleeLevel) + (10 * rangedLevel);
        currentHealth = maxHealth;

        // Setting player overall damage
        meleeDamage = 35 + (5 * meleeLevel);
        rangedDamage = 35 + (5 * rangedLevel);

        // Potions reset to 0
        NumOfPotions = 0;

        // Setting Ranges
        meleeRange = 0.75f;
        rangedRange = 30f;
        
        // setting cooldowns
        melee1Cooldown = 5f;
        melee2Cooldown = 8f;
        melee3Cooldown = 10f;
        melee4Cooldown = 15f;

        ranged1Cooldown = 5f;
        ranged2Cooldown = 8f;
        ranged3Cooldown = 10f;
        ranged4Cooldown = 8f;

        //setting damage multipliers
        melee1DamageMultiplier = 1.5f;
        melee2DamageMultiplier = 1.2f;
        melee3DamageMultiplier = 0.5f;
        melee4DamageMultiplier = 1.5f;

        ranged1DamageMultiplier = 1.2f;
        ranged2DamageMultiplier = 0.8f;
        ranged3DamageMultiplier = 0.5f;
        ranged4DamageMultiplier = 1.0f;

        healthBar.SetMaxHealth(maxHealth);

        // The XP that the saved levels stand for.
        meleeXP = meleeLevel * xpPerLevel;
        meleeSkillPointsUsed = 0;

        rangedXP = rangedLevel * xpPerLevel;
        rangedSkillPointsUsed = 0;

        // The current XP fields take the melee values; a saved ranged spec swaps its own in below.
        currentXPLevel = meleeLevel;
        currentXP = meleeXP;
        currentSkillPointsUsed = meleeSkillPointsUsed;
        // Used points start at 0 here, so level 2 gives 3 available points.
        availableSkillPoints = currentXPLevel + 1 - currentSkillPointsUsed;

        xpbar.SetMax(xpPerLevel);
        xpbar.SetXP(currentXP);
        SetXpImage();
        // This must come after the melee XP setup, because the swap stores the live values as
        // melee before it loads the ranged ones.
        if(chc.currentSpec != 0) ChangeStatsToRanged();

        healing = HealingObject.GetComponent<Healing>();
        healing.SetNumber(NumOfPotions);
    }

    void Update(){
        // timeAfterDeath stays 0 until Die sets it to 2.5. The game-over screen opens once it has
        // counted down while health is at or below zero.
        if(timeAfterDeath > 0) timeAfterDeath -= Time.deltaTime;
        else if(timeAfterDeath <= 0 && currentHealth <= 0) gameOver.SetActive(true);
    }

    public void Damage(int amount){
        
        Debug.Log("Player hit for " + amount + " damage");
        // Health is not clamped at zero, and the bar receives the raw value.
        currentHealth -= amount;
        healthBar.SetHealth(currentHealth);
        if(currentHealth <= 0){
            Die();
        }
    }

    public void Die(){
        Debug.Log("Player died");
        animator.SetTrigger("Dead");

        GetComponent<PlayerControls>().enabled = false;

        HUD.SetActive(false);

        //Change track
        GameObject.Find("Music").GetComponent<AudioSource>().clip = GameObject.Find("Music").GetComponent<AudioController>().clips[1];
        GameObject.Find("Music").GetComponent<AudioSource>().Play();

        timeAfterDeath = 2.5f;

    }

    public bool PickUpPotion(){
        // Returns whether the potion was taken. At 5 the count stays and false is returned; the
        // display is refreshed either way.
        if(NumOfPotions <5){
            NumOfPotions += 1;
            healing.SetNumber(NumOfPotions);
            return true;
        }
        else{
            healing.SetNumber(NumOfPotions);
            return false;
        }
        
    }

    public void UsePotion(){
        // A use needs a potion and Healing's cooldown off. It heals 30, spends one potion and
        // starts the cooldown.
        if(NumOfPotions > 0 && !healing.IsPotionOnCD()){
            Heal(healPerPotion);
            NumOfPotions --;
            healing.SetNumber(NumOfPotions);
            healing.GoCD();
        }
    }

    public void Heal(int amount){
        // Example: 140 of 150 health plus 30 clamps to 150.
        currentHealth += amount;
        if(currentHealth > maxHealth){
            currentHealth = maxHealth;
        }
        healthBar.SetHealth(currentHealth);
    }

    public void LevelUp(){
        Debug.Log("Lvl up");
        // Spec 0 raises the melee level; any other spec raises the ranged level. The damage bonus
        // is 5% of the already raised max health, rounded by Convert.ToInt32: max health 100 → 120
        // adds 6 melee damage. Health is then refilled.
        if(playerCombat.GetSpec() == 0){
            meleeLevel += 1;
            maxHealth += 20;
            meleeDamage += Convert.ToInt32(0.05f * maxHealth); 
        }   
        else{
            rangedLevel += 1;
            maxHealth += 10;
            rangedDamage += Convert.ToInt32(0.05f * maxHealth);
        }
        healthBar.SetMaxHealth(maxHealth);
        currentHealth = maxHealth;
    }

    private void SetXpImage(){
        XP1.SetActive(false);
        XP2.SetActive(false);
        XP3.SetActive(false);
        XP4.SetActive(false);
        XP5.SetActive(false);  

        // Levels outside 0–4 leave all five icons hidden.
        switch(currentXPLevel){
            case 0:
                XP1.SetActive(true);
                break;
            case 1:
                XP2.SetActive(true);
                break;
            case 2:
                XP3.SetActive(true);
                break;
            case 3:
                XP4.SetActive(true);
                break;
            case 4:
                XP5.SetActive(true);
                break;
        }
                
    }

    public void GainXP(int amount){
        int oldXPLevel = currentXPLevel;

        // At level 4, any further XP is ignored.
        if(currentXPLevel == 4) return;

        currentXP += amount;
        xpbar.SetXP(currentXP);

        // Example: 80 + 50 = 130 gives level 1. That differs from 0, so LevelUp runs and refills
        // health.
        currentXPLevel = currentXP / xpPerLevel;

        if(oldXPLevel != currentXPLevel){
            LevelUp();
        }

        Debug.Log(currentXP);
        SetXpImage();
    }

    public void UsingSkillPoint(){
        currentSkillPointsUsed += 1;
    }

    public void ChangeStatsToRanged(){

        // The level fields double as the stored XP level of the inactive spec, so meleeLevel takes
        // the live level here.
        meleeXP = currentXP;
        currentXP = rangedXP;

        meleeSkillPointsUsed = currentSkillPointsUsed;
        currentSkillPointsUsed = rangedSkillPointsUsed;

        meleeLevel = currentXPLevel;
        currentXPLevel = rangedLevel;

        xpbar.SetXP(currentXP);
        SetXpImage();
    }

    public void ChangeStatsToMelee(){

        rangedXP = currentXP;
        currentXP = meleeXP;

        rangedSkillPointsUsed = currentSkillPointsUsed;
        currentSkillPointsUsed = meleeSkillPointsUsed;

        rangedLevel = currentXPLevel;
        currentXPLevel = meleeLevel;

        xpbar.SetXP(currentXP);
        SetXpImage();
    }

    /// <summary>
    /// Example: level 3 with 2 points used gives 2.
    /// </summary>
    public int GetAvailableSkillPoints(){
        availableSkillPoints = currentXPLevel + 1 - currentSkillPointsUsed;
        return availableSkillPoints;
    }

    public void LearnMPassive(){
        meleePassive = true;
    }

    public void LearnRPassive(){
        rCombat.LearnPassive();
    }
 
    public bool CanMPassive(){
        
        return meleePassive;
    }

    public int GetCurrentHealth(){
        return currentHealth;
    }

    public int GetMeleeDamage(){
        return meleeDamage;
    }

    public int GetRangedDamage(){
        return rangedDamage;
    }

    public int GetMeleeLevel(){
        return meleeLevel;
    }

    public int GetRangedLevel(){
        return rangedLevel;
    }
    
    public float GetMeleeRange(){
        return meleeRange;
    }

    public float GetRangedRange(){
        return rangedRange;
    }
    
    public float GetMeleeCooldown(int skill){
        switch (skill){
            case 1: return melee1Cooldown;
            case 2: return melee2Cooldown;
            case 3: return melee3Cooldown;
            case 4: return melee4Cooldown;
            // Unknown skill numbers get a cooldown of 0.
            default: return 0;
        }
    }

    public float GetRangedCooldown(int skill){
        switch (skill){
            case 1: return ranged1Cooldown;
            case 2: return ranged2Cooldown;
            case 3: return ranged3Cooldown;
            case 4: return ranged4Cooldown;
            default: return 0;
        }
    }

    public float GetMeleeDamageMultiplier(int skill){
        switch (skill){
            case 1: return melee1DamageMultiplier;
            case 2: return melee2DamageMultiplier;
            case 3: return melee3DamageMultiplier;
            case 4: return melee4DamageMultiplier;
            // Unknown skill numbers get a multiplier of 1, which leaves damage unchanged.
            default: return 1;
        }
    }

    public float GetRangedDamageMultiplier(int skill){
        switch (skill){
            case 1: return ranged1DamageMultiplier;
            case 2: return ranged2DamageMultiplier;
            case 3: return ranged3DamageMultiplier;
            case 4: return ranged4DamageMultiplier;
            default: return 1;
        }
    }


}
