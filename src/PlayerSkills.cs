/*
 * Records which skills the player has unlocked as a list of SkillType values. UnlockSkill adds a
 * skill only if it is absent, so repeats are ignored and IsUnlocked is a plain membership test.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSkills
{
    public enum SkillType
    {
        MSkill1,
        MSkill2,
        MSkill3,
        MSkill4,
        MPassive,
        RSkill1,
        RSkill2,
        RSkill3,
        RSkill4,
        RPassive
    }

    private List<SkillType> unlocked;

    public PlayerSkills()
    {
        unlocked = new List<SkillType>();
    }

    public void UnlockSkill(SkillType skill)
    {
        if(!this.IsUnlocked(skill))
        {
            unlocked.Add(skill);
        }
    }

    public bool IsUnlocked(SkillType skill)
    {
        return unlocked.Contains(skill);
    }
}
