/*
 * Each test starts a scene with Play.Start, drives it with command lines through Play.Run and
 * Play.Walk, then checks objects, widgets, printed lines or the save file. Time is counted in
 * frames of wait: walking at axis 1 moves the player 0.2 units a frame, so 60 frames take it from
 * x 0 to x 12. The tests share Play's static state and run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One short test for each job the scripts offer, played through the example's scenes.</summary>
public class JobTests
{
    /// <summary>
    /// Quit only raises Application.quitRequested and play goes on, so Play can still load build
    /// index 1 in the same run.
    /// </summary>
    [Fact]
    public void MainMenuPlayLoadsLevelOneAndQuitEnds()
    {
        Play.Start(0);
        Play.Run("click Quit");
        Assert.True(Application.quitRequested);
        Play.Run("click Play", "wait 1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Play.Player);
    }

    /// <summary>
    /// Presses Jump on frame 0, then over 119 more frames presses it again on each listed frame and
    /// waits otherwise, returning the highest y reached.
    /// </summary>
    static float JumpPeak(params int[] airJumpFrames)
    {
        float peak = 0;
        Play.Run("Jump");
        for (int frame = 1; frame < 120; frame++)
        {
            Play.Run(airJumpFrames.Contains(frame) ? "Jump" : "wait 1");
            peak = Math.Max(peak, Play.Player.transform.position.y);
        }
        return peak;
    }

    [Fact]
    public void MovementWalksJumpsTwiceAndTurns()
    {
        Play.Start(1);
        Play.Walk(1, 25);
        // 25 frames at 0.2 units a frame end at x 5, compared to one decimal place.
        Assert.Equal(5, Play.Player.transform.position.x, 1);
        Assert.InRange(JumpPeak(), 4, 5);
        // Jumping again in the air at frames 20 and 40 lifts the peak from the single jump's 4 to
        // 5 up to 6.5 to 7.5.
        Assert.InRange(JumpPeak(20, 40), 6.5f, 7.5f);
        Assert.Equal(0, Play.Player.transform.position.y, 2);
        Play.Walk(-1, 3);
        Assert.True(Play.Player.GetComponent<PlayerMovement>().GetRotation());
    }

    [Fact]
    public void MeleePrimaryHitsTheEnemyWithinReach()
    {
        Play.Start(1);
        Play.MeetTheLight();
        Play.Run("Primary Ability", "wait 30");
        // The Light starts at 100 health, so an unlevelled melee primary hits for 35.
        Assert.Equal(65, Play.Enemy<LightEnemyStats>().getCurrentHealth());
    }

    [Fact]
    public void ArrowsDamageSlowStickAndVanish()
    {
        Play.Start(1);
        // The stub camera puts its own height at screen y 540 with 20 pixels a unit, so y 524 aims
        // 0.8 units below it, far to the right.
        Play.Run("Spec change", "mouse 100000 524");
        Play.Walk(1, 40);
        Play.Run("Primary Ability", "wait 40");
        Assert.Equal(65, Play.Enemy<LightEnemyStats>().getCurrentHealth());
        // The slow halves the agent's usual speed of 3.5.
        Assert.Equal(1.75f, Play.Enemy<LightEnemyStats>().GetComponent<NavMeshAgent>().speed);

        Play.Run("mouse 100000 -100000", "Primary Ability", "wait 30");
        // Aimed into the ground, this arrow sticks; Single also proves the first arrow is no
        // longer active.
        Arrow stuck = Object.FindObjectsOfType<Arrow>(false).Single();
        Assert.Equal(RigidbodyConstraints.FreezeAll, stuck.GetComponent<Rigidbody>().constraints);
        Play.Run("wait 100");
        Assert.Empty(Object.FindObjectsOfType<Arrow>(false));
    }

    [Fact]
    public void StanceChangeSwapsXpWeaponsIconAndBar()
    {
        Play.Start(1);
        // Three key P presses give 30 melee XP; ranged keeps its own XP, so its bar reads 0.
        Play.Run("key P", "key P", "key P", "Spec change", "wait 1");
        Assert.Equal(0, Play.Stats.xpbar.slider.value);
        Spec spec = Object.FindObjectsOfType<Spec>(true)[0];
        Assert.True(spec.ranged.enabled && !spec.melee.enabled && spec.rangedBar.activeSelf && !spec.meleeBar.activeSelf);
        Assert.True(Play.Find<Transform>("Bow").gameObject.activeSelf);
        Assert.False(Play.Find<Transform>("Sword").gameObject.activeSelf);
        Play.Run("Spec change", "wait 1");
        Assert.Equal(30, Play.Stats.xpbar.slider.value);
        Assert.True(spec.melee.enabled && Play.Find<Transform>("Sword").gameObject.activeSelf);
    }

    /// <summary>
    /// Before M1 is unlocked Skill 1 does nothing. Once fired, the overlay is 0.8 to 0.9 full after
    /// 40 frames and 0.6 to 0.7 after 80, a full cooldown of roughly 200 to 270 frames, during
    /// which a second Skill 1 changes nothing.
    /// </summary>
    [Fact]
    public void SkillFiresOnlyUnlockedAndOffCooldownAndItsOverlayDrains()
    {
        Play.Start(1);
        Image overlay = Play.Find<Image>("M1CD");
        Play.MeetTheLight();
        Play.Run("Skill 1", "wait 40");
        Assert.Equal(0, overlay.fillAmount);
        Play.Run("SkillTree", "click M1", "SkillTree", "Skill 1", "wait 40");
        // 100 down to 48 is a 52 hit, one and a half times the primary's 35 with the half dropped.
        Assert.Equal(48, Play.Enemy<LightEnemyStats>().getCurrentHealth());
        Assert.InRange(overlay.fillAmount, 0.8f, 0.9f);
        Play.Run("Skill 1", "wait 40");
        Assert.InRange(overlay.fillAmount, 0.6f, 0.7f);
        Assert.Equal(48, Play.Enemy<LightEnemyStats>().getCurrentHealth());
        // Walking and waiting 200 more frames runs the cooldown out.
        Play.Walk(-1, 100);
        Play.Run("wait 100");
        Assert.Equal(0, overlay.fillAmount);
        Play.Run("Skill 1");
        Assert.InRange(overlay.fillAmount, 0.99f, 1);
    }

    [Fact]
    public void SkillTreeOpensSpendsAPointAndOpensTheNextSkill()
    {
        Play.Start(1);
        Play.Run("SkillTree", "wait 1");
        Assert.True(Play.Panel("SkillTree").activeSelf);
        // Scene 1 starts with one skill point; clicking M1 spends it, as Points0 then shows.
        Assert.True(Play.Panel("Points1").activeSelf);
        SkillTree tree = Object.FindObjectsOfType<SkillTree>(true)[0];
        Assert.False(tree.M2.interactable);
        Play.Run("click M1");
        Assert.True(tree.M1Unlocked.enabled && tree.M2.interactable && !tree.M1SpellBarUnlocked.enabled);
        Assert.True(Play.Panel("Points0").activeSelf);
        Play.Run("SkillTree");
        Assert.False(Play.Panel("SkillTree").activeSelf);
    }

    [Fact]
    public void DeathStopsControlsHidesHudChangesMusicAndShowsGameOverLater()
    {
        Play.Start(1);
        Play.MeetTheLight();
        // Meeting the Light costs health, and the bar's fill moves off the gradient's full-health
        // color.
        Assert.InRange(Play.Stats.healthBar.slider.value, 1, 75);
        Assert.Equal(Play.Stats.GetCurrentHealth(), Play.Stats.healthBar.slider.value);
        Assert.NotEqual(Play.Stats.healthBar.gradient.Evaluate(1), Play.Stats.healthBar.fill.color);
        Play.Run("key X", "wait 100");
        Assert.Equal("Dead", Play.Player.GetComponent<Animator>().current.name);
        Assert.False(Play.Player.GetComponent<PlayerControls>().enabled);
        Assert.False(Play.Panel("HUD").activeSelf);
        Assert.Equal("Game over", GameObject.Find("Music").GetComponent<AudioSource>().playing.name);
        // The GameOver panel appears between 100 and 130 frames after key X; everything checked
        // above is already done at 100.
        Assert.False(Play.Panel("GameOver").activeSelf);
        Play.Run("wait 30");
        Assert.True(Play.Panel("GameOver").activeSelf);
    }

    [Fact]
    public void MedkitIsPickedUpAndAPotionHealsWithACooldown()
    {
        Play.Start(1);
        // Thirty frames right, to x 6, pick up the Medkit.
        Play.Walk(1, 30);
        Assert.Null(GameObject.Find("Medkit"));
        Assert.True(Play.Panel("Potions1").activeSelf);
        Play.Walk(1, 30);
        Play.Run("wait 60");
        Play.Walk(-1, 300);
        int hurt = Play.Stats.GetCurrentHealth();
        Play.Run("Use potion");
        // A potion heals 30, capped at 100.
        Assert.Equal(Math.Min(100, hurt + 30), Play.Stats.GetCurrentHealth());
        Assert.False(Play.Panel("Potions1").activeSelf);
        Image overlay = Play.Find<Image>("GrayPotionCD");
        Play.Run("wait 125");
        // About half full at 125 frames and empty by 255, so the potion cooldown is near 250
        // frames.
        Assert.InRange(overlay.fillAmount, 0.4f, 0.6f);
        Play.Run("wait 130");
        Assert.Equal(0, overlay.fillAmount);
    }

    [Fact]
    public void KillsAndKeyPGiveXpAndLevelsRaiseHealthAndDamage()
    {
        Play.Start(1);
        Play.MeetTheLight();
        for (int i = 0; i < 3; i++)
            Play.Run("Primary Ability", "wait 30");
        // Three swings of 35 kill the 100-health Light and leave 50 XP.
        Assert.Equal(50, Play.Stats.xpbar.slider.value);
        Play.Run("key P", "key P", "key P", "key P", "key P");
        // Five key P presses add 50, reaching 100 XP: level 1, an empty bar, health 100 to 120 and
        // melee damage 35 to 41, with XP2 shown instead of XP1.
        Assert.Equal(1, Play.Stats.GetMeleeLevel());
        Assert.Equal(0, Play.Stats.xpbar.slider.value);
        Assert.Equal(120, Play.Stats.GetCurrentHealth());
        Assert.Equal(41, Play.Stats.GetMeleeDamage());
        Assert.True(Play.Panel("XP2").activeSelf && !Play.Panel("XP1").activeSelf);
    }

    [Fact]
    public void EnemiesChaseFaceAndHitOnceASecond()
    {
        Play.Start(1);
        LightEnemyStats light = Play.Enemy<LightEnemyStats>();
        Assert.Equal((100, 200, 60), (light.getMaxHealth(), Play.Enemy<HeavyEnemyStats>().getMaxHealth(), Play.Enemy<SbsEnemyStats>().getMaxHealth()));
        Play.Run("wait 50");
        // With the player far off, the Light holds its starting x 20.
        Assert.Equal(20, light.transform.position.x);
        Play.Walk(1, 60);
        string hits = Play.Run("wait 150");
        // The Light stops 1.4 to 1.6 units short of the player at x 12.
        Assert.InRange(light.transform.position.x, 13.4f, 13.6f);
        Assert.Equal(-1, (light.transform.rotation * new Vector3(1, 0, 0)).x, 2);
        // Split gives one more piece than there are matches, so this counts two or three hits in
        // the 150 frames.
        Assert.InRange(hits.Split("Player hit for 25 damage").Length - 1, 2, 3);
        Play.Walk(1, 25);
        Play.Run("wait 5");
        // 25 more frames put the player near x 17, past the Light, which turns to face +x.
        Assert.True(light.transform.position.x < Play.Player.transform.position.x);
        Assert.Equal(1, (light.transform.rotation * new Vector3(1, 0, 0)).x, 2);
    }

    [Fact]
    public void BossComesWithinRangeShootsAndItsDeathShowsTheEndScreen()
    {
        Play.Start(2);
        Play.Walk(1, 80);
        Play.Run("wait 900");
        BossStats boss = Play.Enemy<BossStats>();
        float x = boss.transform.position.x;
        // The boss stops 16 to 17 units from the player and shoots from there; 50 frames later it
        // has not moved.
        Assert.InRange(x - Play.Player.transform.position.x, 16, 17);
        Assert.True(Play.Stats.GetCurrentHealth() < 100);
        Play.Run("wait 50");
        Assert.Equal(x, boss.transform.position.x);
        boss.Damage(boss.getCurrentHealth());
        Assert.True(Play.Panel("EndScreen").activeSelf);
    }

    [Fact]
    public void CheckpointSavesAndLoadRestartsThere()
    {
        Play.Start(1);
        // Twenty key P presses on ranged give 200 XP; walking 60 frames passes the checkpoint at x
        // 10.
        Play.Run(new[] { "Spec change" }.Concat(Enumerable.Repeat("key P", 20)).ToArray());
        Play.Walk(1, 60);
        using (var reader = new BinaryReader(File.OpenRead(Path.Combine(Play.SaveFolder, "save.save"))))
            Assert.Equal((10f, 0f, 0f, 2, 0, 1), (reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32()));
        Play.Run("Options", "click Load", "wait 1");
        Assert.Equal(10, Play.Player.transform.position.x);
        Assert.Equal(1, Play.Player.GetComponent<PlayerCombat>().GetSpec());
        // XP3 is one above the level, as XP2 showed level 1, so level 2 came back with the save.
        Assert.True(Play.Panel("XP3").activeSelf);
        Assert.Equal(3, Play.Stats.GetAvailableSkillPoints());
        Play.Run("Primary Ability", "wait 20");
        Assert.NotEmpty(Object.FindObjectsOfType<Arrow>(false));
        Play.Walk(1, 350);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Vector3 spawn = Play.Player.transform.position;
        Assert.True(spawn.x < -52 && spawn.y > 15 && spawn.z == -20);
    }

    [Fact]
    public void PauseMenuOpensClosesAndQuitsBehindAreYouSure()
    {
        Play.Start(1);
        Play.Run("Options");
        Assert.True(Play.Panel("InGameMenu").activeSelf && !Play.Panel("HUD").activeSelf);
        // Options does not open the menu while the skill tree is open.
        Play.Run("click Resume", "SkillTree", "Options");
        Assert.False(Play.Panel("InGameMenu").activeSelf);
        Play.Run("SkillTree", "Options", "Options");
        Assert.False(Play.Panel("InGameMenu").activeSelf);
        Play.Run("Options", "click Quit", "Options");
        // Options also closes the AreYouSure prompt, and Quit alone does not quit until Yes.
        Assert.False(Play.Panel("AreYouSure").activeSelf);
        Play.Run("Options", "click Quit");
        Assert.False(Application.quitRequested);
        Play.Run("click Yes");
        Assert.True(Application.quitRequested);
        Play.Run("click Main menu", "wait 1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void CameraFollowsAndZoomsWithTheSpread()
    {
        Play.Start(1);
        Play.Run("wait 100");
        Camera camera = Camera.main;
        // Alone, the view is narrower than 50; once the player has walked toward the enemies it
        // widens by more than 5.
        float alone = camera.fieldOfView;
        Assert.True(alone < 50);
        Play.Walk(1, 50);
        Play.Run("wait 50");
        Assert.True(camera.fieldOfView > alone + 5);
        Assert.InRange(camera.transform.position.x, 10, 20);
        Assert.Equal(-15, camera.transform.position.z);
    }

    [Fact]
    public void PatchFixesItsObjectsMaterialAndCollider()
    {
        Play.Start(1);
        Play.Walk(1, 160);
        GameObject bridge = GameObject.Find("Bridge");
        // The stub's materials getter returns a copy, so this slot only reads Fixed planks if the
        // whole array was set back.
        Assert.Equal("Fixed planks", bridge.GetComponent<MeshRenderer>().materials[1].name);
        Assert.Equal("Stone", bridge.GetComponent<MeshRenderer>().materials[0].name);
        Assert.True(bridge.GetComponent<Collider>().enabled);
        Assert.Null(GameObject.Find("Patch"));
    }

    [Fact]
    public void MusicTriggerPlaysTheThirdClip()
    {
        Play.Start(2);
        Play.Run("wait 5");
        Assert.Equal("Level theme", GameObject.Find("Music").GetComponent<AudioSource>().playing.name);
        Play.Walk(1, 80);
        Assert.Equal("Boss theme", GameObject.Find("Music").GetComponent<AudioSource>().playing.name);
    }

    [Fact]
    public void ValidatorsKeepDigitsAndFormatAPhoneNumber()
    {
        Play.Start(0);
        // Letters typed into Digits are dropped; ten digits typed into Phone get the brackets,
        // space and dash.
        Assert.Contains("Digits: 123", Play.Run("type Digits 1a2b3"));
        Assert.Contains("Phone: (555) 123-4567", Play.Run("type Phone 5551234567"));
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOrAsksForASelection()
    {
        Play.Start(0);
        TextMeshProUGUI text = Play.Find<TextMeshProUGUI>("Text");
        Play.Run("select Dropdown 1", "click Button");
        // With DropdownWithPlaceholder still unchanged, the button reports the error even though
        // Dropdown is at 1.
        Assert.Equal("Error: Please make a selection", text.text);
        Play.Run("select DropdownWithPlaceholder 2", "click Button");
        Assert.Equal("Selected values:\n1 - 2", text.text);
    }
}
