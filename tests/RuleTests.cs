/*
 * Pushes the game's rules to their edges through the Play helpers: levels capped by repeated key
 * P, whole skill branches unlocked, hand-written save files, and a field set directly with
 * Scenes.Serialize. Repeat, Unlock and Hits shorten the command runs, and LoadSave writes into the
 * folder Play.Start just made, so it must come after Start.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules, branches and error paths that the jobs rest on, related cases grouped.</summary>
public class RuleTests
{
    static void Repeat(string line, int times) => Play.Run(Enumerable.Repeat(line, times).ToArray());

    /// <summary>
    /// Opens the skill tree, clicks each named button in order, then toggles the tree shut.
    /// </summary>
    static void Unlock(params string[] buttons) =>
        Play.Run(new[] { "SkillTree" }.Concat(buttons.Select(b => "click " + b)).Append("SkillTree").ToArray());

    /// <summary>
    /// Split yields one more piece than there are matches: two hits for 72 split the output in
    /// three, so Hits returns 2.
    /// </summary>
    static int Hits(string output, int damage) => output.Split("Enemy hit for " + damage + " damage").Length - 1;

    [Fact]
    public void BlockStopsHitsFromTheFacedSideAndFromBothWithThePassive()
    {
        Play.Start(1);
        MeleeCombat melee = Play.Player.GetComponent<MeleeCombat>();
        float x = Play.Player.transform.position.x;
        Assert.False(melee.IsBlocking(x + 1));
        Play.Run("Secondary Ability", "wait 10");
        Assert.True(melee.IsBlocking(x + 1));
        Assert.False(melee.IsBlocking(x - 1));
        // 400 XP is enough for all five melee skills, M5 letting the block cover both sides.
        Repeat("key P", 40);
        Unlock("M1", "M2", "M3", "M4", "M5");
        Play.Run("Secondary Ability", "wait 10");
        Assert.True(melee.IsBlocking(x - 1));
    }

    [Fact]
    public void MeleeSkillsStunSpinAllAroundAndBuffTheNextHit()
    {
        Play.Start(1);
        Repeat("key P", 30);
        Unlock("M1", "M2", "M3", "M4");
        // With 300 XP and four skills the primary hits for 56; Skill 3's 28 is half of it, Skill
        // 2's 67 is 1.2 times it, and the buffed primary's 84 is 1.5 times it.
        Assert.Equal(56, Play.Stats.GetMeleeDamage());
        Play.Walk(1, 60);
        Play.Run("wait 57");
        LightEnemyStats light = Play.Enemy<LightEnemyStats>();
        Assert.Equal(1, Hits(Play.Run("Skill 3", "wait 20"), 28));
        // Stunned while still walking up, short of its stopping distance at 13.5.
        float stunnedAt = light.transform.position.x;
        Assert.True(stunnedAt > 13.6f);
        Play.Run("wait 20");
        Play.Walk(-1, 20);
        Play.Run("wait 45");
        // The stunned Light has not moved 85 frames later.
        Assert.Equal(stunnedAt, light.transform.position.x);
        Play.Run("wait 150");
        // The Light is now on the player's right while GetRotation is true, as after walking left,
        // and Skill 2 still hits it.
        Assert.True(light.transform.position.x > Play.Player.transform.position.x);
        Assert.True(Play.Player.GetComponent<PlayerMovement>().GetRotation());
        Assert.Equal(1, Hits(Play.Run("Skill 2", "wait 50"), 67));
        Play.Run("Skill 4", "wait 30");
        Play.Walk(1, 1);
        Assert.Equal(1, Hits(Play.Run("Primary Ability", "wait 30"), 84));
    }

    [Fact]
    public void RangedSkillsPierceFanFiveShootFourFasterAndTheDodgeEnds()
    {
        Play.Start(1);
        Play.Run("Spec change");
        Repeat("key P", 40);
        Unlock("R1", "R2", "R3", "R4", "R5");
        Play.Run("mouse 0 100000", "Skill 2", "wait 30");
        // Aimed up, Skill 2 fans out five arrows; Skill 4 adds four more, the last flying at speed
        // 45 without gravity.
        Assert.Equal(5, Object.FindObjectsOfType<Arrow>(false).Length);
        Play.Run("Skill 4", "wait 70");
        Arrow[] arrows = Object.FindObjectsOfType<Arrow>(false);
        Assert.Equal(9, arrows.Length);
        Assert.Equal(45, Vector3.Distance(arrows.Last().GetComponent<Rigidbody>().velocity, Vector3.zero), 1);
        Assert.False(arrows.Last().GetComponent<Rigidbody>().useGravity);
        string output = Play.Run("mouse 100000 524", "Skill 1", "wait 100");
        Assert.Equal(2, Hits(output, 72));
        Animator animator = Play.Player.GetComponent<Animator>();
        Play.Run("Secondary Ability");
        // The dodge turns on root motion and the action flag, and 30 frames later both are off
        // again.
        Assert.True(animator.applyRootMotion && Play.Player.GetComponent<PlayerMovement>().GetAction());
        Play.Run("wait 30");
        Assert.False(animator.applyRootMotion || Play.Player.GetComponent<PlayerMovement>().GetAction());
    }

    [Fact]
    public void SkillTreeSpendsNoPointWithoutOneAndLockedButtonsDoNothing()
    {
        Play.Start(1);
        SkillTree tree = Object.FindObjectsOfType<SkillTree>(true)[0];
        // Clicking the locked M2 unlocks nothing, and a second M1 click costs nothing beyond the
        // single starting point.
        Play.Run("SkillTree", "click M2");
        Assert.False(tree.M2Unlocked.enabled);
        Play.Run("click M1", "click M1");
        Assert.Equal(0, Play.Stats.GetAvailableSkillPoints());
        Play.Run("click M2");
        Assert.False(tree.M2Unlocked.enabled);
        // Ten key P presses give 100 XP, a level and with it a point for M2.
        Repeat("key P", 10);
        Play.Run("click M2");
        Assert.True(tree.M2Unlocked.enabled && tree.M3.interactable);
        Assert.Equal(0, Play.Stats.GetAvailableSkillPoints());
    }

    [Fact]
    public void XpStopsAtLevelFourPotionsAtFiveAndAPotionWaitsForItsCooldown()
    {
        Play.Start(1);
        Repeat("key P", 50);
        // 500 XP stop at level 4, health 180 being 100 plus 20 a level.
        Assert.Equal(4, Play.Stats.GetMeleeLevel());
        Assert.Equal(180, Play.Stats.GetCurrentHealth());
        Assert.True(Play.Panel("XP5").activeSelf);
        Repeat("key O", 6);
        Assert.True(Play.Panel("Potions5").activeSelf);
        Play.Walk(1, 30);
        // Holding five potions, the player walks past the Medkit without picking it up.
        Assert.NotNull(GameObject.Find("Medkit"));
        Play.Run("Use potion", "Use potion");
        // The second potion, pressed inside the first one's cooldown, is not used.
        Assert.True(Play.Panel("Potions4").activeSelf);
    }

    static void LoadSave(params byte[][] fields)
    {
        File.WriteAllBytes(Path.Combine(Play.SaveFolder, "save.save"), fields.SelectMany(f => f).ToArray());
        Play.Run("Options", "click Load", "wait 1");
    }

    [Fact]
    public void LoadPinsZToTheSceneKeepsTheSavedXpAndATruncatedSaveChangesNothing()
    {
        Play.Start(1);
        LoadSave(System.BitConverter.GetBytes(25f), System.BitConverter.GetBytes(0f), System.BitConverter.GetBytes(5f),
            System.BitConverter.GetBytes(0), System.BitConverter.GetBytes(3), System.BitConverter.GetBytes(0));
        // z 5 was saved but the player loads at z 0; melee level 3 gives health 160.
        Assert.Equal((25f, 0f), (Play.Player.transform.position.x, Play.Player.transform.position.z));
        Assert.Equal(160, Play.Stats.GetCurrentHealth());
        // One key P after the load does not level up, and XP4 shows level 3.
        Assert.DoesNotContain("Lvl up", Play.Run("key P"));
        Assert.True(Play.Panel("XP4").activeSelf);
        // A four-byte file holding only one float leaves position and health as they were.
        LoadSave(System.BitConverter.GetBytes(40f));
        Assert.Equal(25, Play.Player.transform.position.x);
        Assert.Equal(160, Play.Stats.GetCurrentHealth());
    }

    [Fact]
    public void EnemyRescaleKeepsTheHealthFractionAndSlowsWearOff()
    {
        Play.Start(1);
        LightEnemyStats light = Play.Enemy<LightEnemyStats>();
        NavMeshAgent agent = light.GetComponent<NavMeshAgent>();
        Play.Run("Spec change", "mouse 100000 524");
        Play.Walk(1, 40);
        Play.Run("Primary Ability", "wait 50", "Primary Ability", "wait 40");
        // Each arrow slows the agent to 1.75, and 200 frames later its speed is back to 3.5.
        Assert.Equal(1.75f, agent.speed);
        Play.Run("wait 200");
        Assert.Equal(3.5f, agent.speed);
        Assert.Equal(30, light.getCurrentHealth());
        Scenes.Serialize(light, "playerLevel", 3);
        Play.Run("wait 1");
        // Raising playerLevel to 3 keeps the fraction: 30 of 100 becomes 33 of 110.
        Assert.Equal((33, 110), (light.getCurrentHealth(), light.getMaxHealth()));
    }

    [Fact]
    public void PhoneValidatorAddsItsSeparatorsAndRefusesNonDigits()
    {
        Play.Start(0);
        Assert.Contains("Phone: (555) ", Play.Run("type Phone 555"));
        // The field keeps its text between commands, so 123 follows (555) and gets a dash; x and -
        // then change nothing.
        Assert.Contains("Phone: (555) 123-\n", Play.Run("type Phone 123"));
        Assert.Contains("Phone: (555) 123-\n", Play.Run("type Phone x-"));
    }

    [Fact]
    public void PatchCanDestroyItsObjectInstead()
    {
        Play.Start(1);
        // With disableObject set, reaching the patch leaves no Bridge for GameObject.Find.
        Play.Find<PatchUnlockScript>("Patch").disableObject = true;
        Play.Walk(1, 160);
        Assert.Null(GameObject.Find("Bridge"));
    }
}
