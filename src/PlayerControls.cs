/*
 * Polls player input every frame and routes it. It toggles the skill tree panel and the pause
 * menu, and keeps each one closed while the other is open. It forwards ability, skill, potion and
 * stance presses to the PlayerCombat and CharacterStats components on the same object. The paused
 * and skillTree flags are its only state and gate the other inputs.
 */
using UnityEngine;

public class PlayerControls : MonoBehaviour
{

    /// <summary>
    /// A flag only: this script reads it to gate input and changes no other game state through it.
    /// </summary>
    private bool paused = false;
    private bool skillTree = false;
    public GameObject HUD;
    public GameObject InGameMenu;
    public GameObject AreYouSure;
    public GameObject SkillTreeObject;

    public void PauseGame(){
        this.paused = !paused;
    }
    private void SkillTree(){
        this.skillTree = !skillTree;
    }
    void Update()
    {
        if(Input.GetButtonDown("SkillTree"))
        {   
            Debug.Log("SkillTree");
            // Opening or closing the tree is refused while the pause menu is up.
            if(this.paused)
                return;
            if(!this.skillTree){
                SkillTreeObject.SetActive(true);
                this.SkillTree();
            }
            else
            {
                SkillTreeObject.SetActive(false);
                this.SkillTree();
            }
        }
        if(Input.GetButtonDown("Options"))
        {
            if(skillTree)
                return;
            // Closing the pause menu also hides the confirmation panel, in case it was left open,
            // and restores the HUD.
            if(paused){
                HUD.SetActive(true);
                this.InGameMenu.SetActive(false);
                AreYouSure.SetActive(false);
                PauseGame();
            }
            else{
                HUD.SetActive(false);
                this.InGameMenu.SetActive(true);
                PauseGame();
            }
            Debug.Log("Options");
        }

        // Abilities, skills and potions wait while the pause menu or the skill tree is up; the
        // stance changes in the skill tree too, where it switches the tree shown.
        if(Input.GetButtonDown("Primary Ability") && !paused && !skillTree)
        {
            Debug.Log("Primary Ability");
            // GetComponent runs on each press, so PlayerCombat has to sit on this same object.
            this.GetComponent<PlayerCombat>().PrimaryAbility();
        }

        if(Input.GetButtonDown("Secondary Ability") && !paused && !skillTree)
        {
            Debug.Log("Secondary ability");
            this.GetComponent<PlayerCombat>().SecondaryAbility();
        }

        if(Input.GetButtonDown("Skill 1") && !paused && !skillTree)
        {
            Debug.Log("Skill 1");
            this.GetComponent<PlayerCombat>().Skill1();
        }

        if(Input.GetButtonDown("Skill 2") && !paused && !skillTree)
        {
            Debug.Log("Skill 2");
            this.GetComponent<PlayerCombat>().Skill2();
        }

        if(Input.GetButtonDown("Skill 3") && !paused && !skillTree)
        {
            Debug.Log("Skill 3");
            this.GetComponent<PlayerCombat>().Skill3();
        }

        if(Input.GetButtonDown("Skill 4") && !paused && !skillTree)
        {
            Debug.Log("Skill 4");
            this.GetComponent<PlayerCombat>().Skill4();
        }

        if(Input.GetButtonDown("Use potion") && !paused && !skillTree)
        {
            this.GetComponent<CharacterStats>().UsePotion();
            Debug.Log("Use potion");
        }

        if(Input.GetButtonDown("Spec change") && !paused)
        {
            Debug.Log("Spec change keyboard");
            this.GetComponent<PlayerCombat>().ChangeStance();
        }
        // P, O and X are read as fixed keys with no pause or skill-tree check. P grants 10 XP, O
        // adds a potion, and X deals damage equal to the current health.
        if(Input.GetKeyDown(KeyCode.P))
        {
           this.GetComponent<CharacterStats>().GainXP(10);
           Debug.Log("Gained XP");
        }

        if(Input.GetKeyDown(KeyCode.O))
        {
           this.GetComponent<CharacterStats>().PickUpPotion();
           Debug.Log("Picked up potion");
        }

        if(Input.GetKeyDown(KeyCode.X))
        {
           this.GetComponent<CharacterStats>().Damage(this.GetComponent<CharacterStats>().GetCurrentHealth());
           Debug.Log("I died lmao");
        }

    }
}
