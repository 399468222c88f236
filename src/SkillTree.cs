/*
 * Runs the skill tree panel. Every frame it shows the label for the player's unspent skill points,
 * and shows the melee or ranged tree by PlayerCombat's spec, where 0 means melee. Button handlers
 * unlock skills in a chain: each of the four active skills, once bought, makes the next button
 * interactable, and the fourth opens the passive, which then disables its own button. A purchase
 * needs at least one point and spends it only the first time. Each purchase is recorded in the
 * PlayerSkills instance that SetSkills supplies.
 */
using UnityEngine;
using UnityEngine.UI; 


public class SkillTree : MonoBehaviour
{
    public GameObject meleeTree;
    public GameObject rangedTree;

    public GameObject player;

    public Button M1;
    public Button M2;
    public Button M3;
    public Button M4;
    public Button M5;
    public Image M1Unlocked;
    public Image M2Unlocked;
    public Image M3Unlocked;
    public Image M4Unlocked;
    public Image MPassiveUnlocked;
    public Image M1SpellBarUnlocked;
    public Image M2SpellBarUnlocked;
    public Image M3SpellBarUnlocked;
    public Image M4SpellBarUnlocked;

    public Button R1;
    public Button R2;
    public Button R3;
    public Button R4;
    public Button R5;
    public Image R1Unlocked;
    public Image R2Unlocked;
    public Image R3Unlocked;
    public Image R4Unlocked;
    public Image RPassiveUnlocked;
    public Image R1SpellBarUnlocked;
    public Image R2SpellBarUnlocked;
    public Image R3SpellBarUnlocked;
    public Image R4SpellBarUnlocked;

    public GameObject text0;
    public GameObject text1;
    public GameObject text2;
    public GameObject text3;
    public GameObject text4;
    public GameObject text5;

    /// <summary>
    /// Supplied from outside through SetSkills. Every unlock handler dereferences it, so it has to
    /// be set before a button is pressed.
    /// </summary>
    private PlayerSkills skills;

    /// <summary>
    /// Fetched in Start from the player object, together with playerCombat.
    /// </summary>
    CharacterStats stats;

    PlayerCombat playerCombat;

    void Start()
    {
        this.stats = player.GetComponent<CharacterStats>();
        this.playerCombat = player.GetComponent<PlayerCombat>();
    }
    void Update(){


        // The label is refreshed every frame, so a spent point shows at once.
        this.SetAvailableSkillPoints(this.stats.GetAvailableSkillPoints());

        // Any spec other than 0 shows the ranged tree.
        if(playerCombat.GetSpec() == 0)
        {
            meleeTree.SetActive(true);
            rangedTree.SetActive(false);
        }
        else
        {
            meleeTree.SetActive(false);
            rangedTree.SetActive(true);
        }
    }

    /// <summary>
    /// Labels exist for 0 to 5 points; any higher or negative count hides all six.
    /// </summary>
    private void SetAvailableSkillPoints(int num)
    {
        this.text0.SetActive(false);
        this.text1.SetActive(false);
        this.text2.SetActive(false);
        this.text3.SetActive(false);
        this.text4.SetActive(false);
        this.text5.SetActive(false);
        switch(num)
        {
            case 0:
                this.text0.SetActive(true);
                break;
            case 1:
                this.text1.SetActive(true);
                break;
            case 2:
                this.text2.SetActive(true);
                break;
            case 3:
                this.text3.SetActive(true);
                break;
            case 4:
                this.text4.SetActive(true);
                break;
            case 5:
                this.text5.SetActive(true);
                break;
        }
    }

    public void SetSkills(PlayerSkills skills)
    {
        this.skills = skills;
    }

    public void UnlockM1()
    {
        // Without a point nothing changes, not even the PlayerSkills record.
        if (this.stats.GetAvailableSkillPoints() < 1)
            return;

        // Only a first unlock updates the buttons and spends a point. A later press finds the
        // skill already recorded and goes straight to UnlockSkill, which ignores the duplicate.
        if(!this.skills.IsUnlocked(PlayerSkills.SkillType.MSkill1))
		{
			// M1 is set interactable and marked, M2 opens as the next link, and the
			// M1SpellBarUnlocked image is hidden.
			M1.interactable = true;
			M1Unlocked.enabled = true;
			M2.interactable = true;
			M1SpellBarUnlocked.enabled = false;
            this.stats.UsingSkillPoint();
		}

        this.skills.UnlockSkill(PlayerSkills.SkillType.MSkill1);
    }
    public void UnlockM2()
    {
        if (this.stats.GetAvailableSkillPoints() < 1)
            return;

        // Same pattern as UnlockM1, one step along: M2 is marked and M3 opens.
        if(!this.skills.IsUnlocked(PlayerSkills.SkillType.MSkill2))
		{
			M2.interactable = true;
			M2Unlocked.enabled = true;
			M3.interactable = true;
			M2SpellBarUnlocked.enabled = false;
            this.stats.UsingSkillPoint();
		}		
        this.skills.UnlockSkill(PlayerSkills.SkillType.MSkill2);
    }
    public void UnlockM3()
    {
        if (this.stats.GetAvailableSkillPoints() < 1)
            return;

        if(!this.skills.IsUnlocked(PlayerSkills.SkillType.MSkill3))
		{
			M3.interactable = true;
			M3Unlocked.enabled = true;
			M4.interactable = true;
			M3SpellBarUnlocked.enabled = false;
            this.stats.UsingSkillPoint();
		}
        this.skills.UnlockSkill(PlayerSkills.SkillType.MSkill3);
    }
    public void UnlockM4()
    {
        if (this.stats.GetAvailableSkillPoints() < 1)
            return;

        // The fourth melee unlock opens M5, the passive's button.
        if(!this.skills.IsUnlocked(PlayerSkills.SkillType.MSkill4))
		{
			M4.interactable = true;
			M4Unlocked.enabled = true;
			M5.interactable = true;
			M4SpellBarUnlocked.enabled = false;
            this.stats.UsingSkillPoint();
		}
        this.skills.UnlockSkill(PlayerSkills.SkillType.MSkill4);
    }
    public void UnlockMPassive()
    {
        if (this.stats.GetAvailableSkillPoints() < 1)
            return;

        // The passive's effect goes through CharacterStats.LearnMPassive. M5 is then made
        // non-interactable, since the passive has no next link to open.
        if(!this.skills.IsUnlocked(PlayerSkills.SkillType.MPassive))
		{
            this.stats.LearnMPassive(); 
			M5.interactable = false;
			MPassiveUnlocked.enabled = true;
            this.stats.UsingSkillPoint();
		}
        this.skills.UnlockSkill(PlayerSkills.SkillType.MPassive);
    }

    public void UnlockR1()
    {
        if (this.stats.GetAvailableSkillPoints() < 1)
            return;

        // The ranged handlers mirror the melee ones with the R buttons and images, and spend from
        // the same point pool.
        if(!this.skills.IsUnlocked(PlayerSkills.SkillType.RSkill1))
		{
			R1.interactable = true;
			R1Unlocked.enabled = true;
			R2.interactable = true;
			R1SpellBarUnlocked.enabled = false;
            this.stats.UsingSkillPoint();
		}
        this.skills.UnlockSkill(PlayerSkills.SkillType.RSkill1);
    }
    public void UnlockR2()
    {
        if (this.stats.GetAvailableSkillPoints() < 1)
            return;

        if(!this.skills.IsUnlocked(PlayerSkills.SkillType.RSkill2))
		{
			R2.interactable = true;
			R2Unlocked.enabled = true;
			R3.interactable = true;
			R2SpellBarUnlocked.enabled = false;
            this.stats.UsingSkillPoint();
		}
        this.skills.UnlockSkill(PlayerSkills.SkillType.RSkill2);
    }
    public void UnlockR3()
    {
        if (this.stats.GetAvailableSkillPoints() < 1)
            return;

        if(!this.skills.IsUnlocked(PlayerSkills.SkillType.RSkill3))
		{
			R3.interactable = true;
			R3Unlocked.enabled = true;
			R4.interactable = true;
			R3SpellBarUnlocked.enabled = false;
            this.stats.UsingSkillPoint();
		}
        this.skills.UnlockSkill(PlayerSkills.SkillType.RSkill3);
    }
    public void UnlockR4()
    {
        if (this.stats.GetAvailableSkillPoints() < 1)
            return;

        if(!this.skills.IsUnlocked(PlayerSkills.SkillType.RSkill4))
		{
			R4.interactable = true;
			R4Unlocked.enabled = true;
			R5.interactable = true;
			R4SpellBarUnlocked.enabled = false;
            this.stats.UsingSkillPoint();
		}
        this.skills.UnlockSkill(PlayerSkills.SkillType.RSkill4);
    }
    public void UnlockRPassive()
    {
        if (this.stats.GetAvailableSkillPoints() < 1)
            return;

        // LearnRPassive applies the ranged passive; R5 is then made non-interactable.
        if(!this.skills.IsUnlocked(PlayerSkills.SkillType.RPassive))
		{
            this.stats.LearnRPassive();
			R5.interactable = false;
			RPassiveUnlocked.enabled = true;
            this.stats.UsingSkillPoint();
		}
        this.skills.UnlockSkill(PlayerSkills.SkillType.RPassive);
    }
}
