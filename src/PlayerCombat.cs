/*
 * Routes player ability input for two specs, melee and ranged. Each input method checks the spec,
 * that the skill is unlocked in PlayerSkills, and the skill's own cooldown. If all pass, it sets
 * the action flag, fires the matching animator trigger, and starts both the cooldown from
 * CharacterStats and the HUD timer. The attacks themselves run later in MeleeCombat and
 * RangedCombat, most of whose methods clear the action flag again. Start restores the saved spec,
 * and ChangeStance swaps spec, stats, animator value and visible weapons only while no action is
 * running.
 */
using UnityEngine;

public class PlayerCombat : MonoBehaviour
{
    Animator animator;
    [SerializeField]
    private CombatSpec spec = CombatSpec.Melee;
    private PlayerMovement movement;
    private CharacterStats stats;
    /// <summary>
    /// Start replaces this array with every object tagged Melee, so its length follows the scene.
    /// </summary>
    private GameObject[] melee = new GameObject[2];

    /// <summary>
    /// Per-skill cooldowns in seconds; Update lowers each one toward zero, and a skill fires only
    /// at zero or below.
    /// </summary>
    private float melee1Cooldown = 0;
    private float melee2Cooldown = 0;
    private float melee3Cooldown = 0;
    private float melee4Cooldown = 0;
    private float ranged1Cooldown = 0;
    private float ranged2Cooldown = 0;
    private float ranged3Cooldown = 0;
    private float ranged4Cooldown = 0;
    
    public GameObject CdsHUD;
    private Skills CDs;

    private PlayerSkills playerSkills;

    public GameObject SkillTreeObject;
    private SkillTree skillTree;
    private GameObject ranged;

    void Start()
    {
        animator = GetComponent<Animator>();
        movement = GetComponent<PlayerMovement>();
        stats = GetComponent<CharacterStats>();
        CDs = CdsHUD.GetComponent<Skills>();
        ranged = GameObject.FindGameObjectWithTag("Ranged");
        melee = GameObject.FindGameObjectsWithTag("Melee");
        spec = CombatSpec.Melee;
        // A new PlayerSkills is passed to the skill tree, so both work on this same object.
        playerSkills = new PlayerSkills();
        skillTree = SkillTreeObject.GetComponent<SkillTree>();
        skillTree.SetSkills(playerSkills);

        // 0 means melee and any other saved value means ranged, matching what GetSpec returns.
        if(GameObject.FindGameObjectWithTag("ChC").GetComponent<CheckpointController>().currentSpec == 0)
        {
            spec = CombatSpec.Melee;
        }
        else
        {
            spec = CombatSpec.Ranged;
        }
        // Set after the saved spec is read, so the animator and visible weapon match it;
        // CharacterStats is not switched here.
        animator.SetInteger("CurrentSpec", GetSpec());
        ChangeAppearance();
    }

    // Update is called once per frame
    void Update()
    {
        // A cooldown can end slightly below zero, which still counts as ready because the checks
        // use <= 0.
        if (melee1Cooldown > 0) melee1Cooldown -= Time.deltaTime;
        if (melee2Cooldown > 0) melee2Cooldown -= Time.deltaTime;
        if (melee3Cooldown > 0) melee3Cooldown -= Time.deltaTime;
        if (melee4Cooldown > 0) melee4Cooldown -= Time.deltaTime;
        if (ranged1Cooldown > 0) ranged1Cooldown -= Time.deltaTime;
        if (ranged2Cooldown > 0) ranged2Cooldown -= Time.deltaTime;
        if (ranged3Cooldown > 0) ranged3Cooldown -= Time.deltaTime;
        if (ranged4Cooldown > 0) ranged4Cooldown -= Time.deltaTime;
    }


    void RotateIfRear()
    {
        // Screen-space vector from the player to the cursor, of which only the sign of x is used.
        // The cursor is also handed to RangedCombat for aiming. The player turns when the cursor
        // is behind them: rotation false with the cursor on the left, or true with it on the
        // right.
        Vector3 lookVec = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
        GetComponentInChildren<RangedCombat>().SetMousePos(Input.mousePosition);
        //left mouse position
        if ((lookVec.x < 0 && !movement.GetRotation()) || (lookVec.x > 0 && movement.GetRotation()))
            movement.Rotate();
    }

    #region Primary Ability
    /// <summary>
    /// Both specs fire the same trigger; the ranged branch first turns toward the cursor and
    /// records it for the shot.
    /// </summary>
    public void PrimaryAbility()
    {
        if (spec == CombatSpec.Melee)
        {
            movement.SetAction(true);
            animator.SetTrigger("PrimaryAbility");
        }
        else
        {
            RotateIfRear();
            movement.SetAction(true);
            animator.SetTrigger("PrimaryAbility");
        }
    }

    #endregion

    #region Secondary Ability
    public void SecondaryAbility()
    {
        if (spec == CombatSpec.Melee)
        {
            movement.SetAction(true);
            animator.SetTrigger("SecondaryAbility");
        }
        else 
        {
            RotateIfRear();
            movement.SetAction(true);
            animator.SetTrigger("SecondaryAbility");
            // Ranged secondary switches on root motion, so the animation moves the player.
            animator.applyRootMotion = true;
        }
    }
    #endregion

    #region Skill1
    public void Skill1()
    {
        // The melee branch needs the melee spec, MSkill1 unlocked and an expired cooldown.
        // Otherwise the ranged branch is tried with its own checks, and if neither passes nothing
        // happens.
        if(spec == CombatSpec.Melee && playerSkills.IsUnlocked(PlayerSkills.SkillType.MSkill1) && melee1Cooldown <=0)
        {
            movement.SetAction(true);
            animator.SetTrigger("Skill1");
            // The cooldown length is read from stats at use time, so a stat change only affects
            // later uses.
            melee1Cooldown = stats.GetMeleeCooldown(1);
            CDs.MeleeSkill1GoCD();
        }
        else if(spec == CombatSpec.Ranged && playerSkills.IsUnlocked(PlayerSkills.SkillType.RSkill1) && ranged1Cooldown <= 0)
        {
            RotateIfRear();
            movement.SetAction(true);
            CDs.RangedSkill1GoCD();
            animator.SetTrigger("Skill1");
            ranged1Cooldown = stats.GetRangedCooldown(1);
        }
    }
    #endregion

    #region Skill2
    public void Skill2()
    {
        if (spec == CombatSpec.Melee  && playerSkills.IsUnlocked(PlayerSkills.SkillType.MSkill2) && melee2Cooldown <= 0)
        {
            movement.SetAction(true);
            animator.SetTrigger("Skill2");
            melee2Cooldown = stats.GetMeleeCooldown(2);
            CDs.MeleeSkill2GoCD();
            animator.applyRootMotion = true;
        }
        else if (spec == CombatSpec.Ranged && playerSkills.IsUnlocked(PlayerSkills.SkillType.RSkill2) && ranged2Cooldown <= 0)
        {
            RotateIfRear();
            movement.SetAction(true);
            CDs.RangedSkill2GoCD();
            animator.SetTrigger("Skill2");
            ranged2Cooldown = stats.GetRangedCooldown(2);
        }
    }
    #endregion

    #region Skill3
    public void Skill3()
    {
        if (spec == CombatSpec.Melee  && playerSkills.IsUnlocked(PlayerSkills.SkillType.MSkill3) && melee3Cooldown <= 0)
        {
            movement.SetAction(true);
            animator.SetTrigger("Skill3");
            melee3Cooldown = stats.GetMeleeCooldown(3);
            CDs.MeleeSkill3GoCD();
        }
        else if (spec == CombatSpec.Ranged && playerSkills.IsUnlocked(PlayerSkills.SkillType.RSkill3) && ranged3Cooldown <= 0)
        {
            RotateIfRear();
            movement.SetAction(true);
            CDs.RangedSkill3GoCD();
            animator.SetTrigger("Skill3");
            ranged3Cooldown = stats.GetRangedCooldown(3);
        }
    }
    #endregion

    #region Skill4
    public void Skill4()
    {
        if (spec == CombatSpec.Melee &&   playerSkills.IsUnlocked(PlayerSkills.SkillType.MSkill4) && melee4Cooldown <= 0)
        {
            movement.SetAction(true);
            animator.SetTrigger("Skill4");
            melee4Cooldown = stats.GetMeleeCooldown(4);
            CDs.MeleeSkill4GoCD();
        }
        else if (spec == CombatSpec.Ranged && playerSkills.IsUnlocked(PlayerSkills.SkillType.RSkill4) && ranged4Cooldown <= 0)
        {
            RotateIfRear();
            movement.SetAction(true);
            CDs.RangedSkill4GoCD();
            animator.SetTrigger("Skill4");
            ranged4Cooldown = stats.GetRangedCooldown(4);
        }
    }
    #endregion
    /// <summary>
    /// Ignored while an action is in progress, so a stance swap cannot start during an attack
    /// animation.
    /// </summary>
    public void ChangeStance()
    {
        if (!movement.GetAction())
        {
            if (spec == CombatSpec.Melee)
            {
                spec = CombatSpec.Ranged;
                stats.ChangeStatsToRanged();
                animator.SetInteger("CurrentSpec", 1);
            }
            else
            {
                spec = CombatSpec.Melee;
                stats.ChangeStatsToMelee();
                animator.SetInteger("CurrentSpec", 0);

            }

            ChangeAppearance();
        }
    }
    /// <summary>
    /// Shows the ranged weapon object and hides every Melee-tagged object, or does the reverse.
    /// </summary>
    void ChangeAppearance()
    {

        if (spec == CombatSpec.Melee)
        {
            ranged.SetActive(false);
            foreach (GameObject g in melee)
                g.SetActive(true);
        }
        else
        {
            ranged.SetActive(true );
            foreach (GameObject g in melee)
                g.SetActive(false);
        }
    }
    /// <summary>
    /// Melee maps to 0 and ranged to 1, the value Checkpoint saves and Start reads back.
    /// </summary>
    public int GetSpec()
    {
        if (spec == CombatSpec.Melee) return 0;
        else return 1;
    }
}
