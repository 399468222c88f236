/*
 * Player ranged attacks. PrimaryRanged and each SkillNRanged method refresh damage and range from
 * CharacterStats, then spawn arrows through Shoot and clear the movement action flag. Shoot aims
 * from arrowStart toward the last cursor position that PlayerCombat passed in. The range value
 * becomes each arrow's launch speed, and the passive skill flag is passed to every arrow.
 */
using System;
using UnityEngine;

public class RangedCombat : MonoBehaviour
{
    public LayerMask enemyLayers;
    private float range;
    private int damage;
    public Transform arrowStart;
    public Transform arrow;
    private Vector3 mousePos;
    private PlayerMovement movement;
    private CharacterStats stats;
    private bool passiveSkill = false;

    public AudioClip[] clips;
    private AudioSource playeraudio;

    // Start is called before the first frame update
    void Start()
    {
        playeraudio = GetComponent<AudioSource>();
        stats = GetComponent<CharacterStats>();
        movement = GetComponent<PlayerMovement>();
    }

    void UpdateStats()
    {
        damage = stats.GetRangedDamage();
        range = stats.GetRangedRange();
    }

    void Shoot(int skill)
    {
        if (skill == 2)
        {
            // Spread shot: i takes the values 0.3, 0.15, 0, -0.15 and -0.3, giving five arrows.
            // Each one adds its i to the y of the already normalized aim.
            for (float i = 0.3f; i >= -0.3f; i -= 0.15f)
            {
                var a = Instantiate(arrow, arrowStart.position, Quaternion.identity);
                Vector3 dir = (mousePos - Camera.main.WorldToScreenPoint(arrowStart.position)).normalized;
                dir.y += i;
                a.GetComponent<Arrow>().Setup(range, dir, Convert.ToInt32(damage * stats.GetRangedDamageMultiplier(skill)), skill, passiveSkill);
            }
            
        }
        else
        {
            if(skill == 4)
            {
                // Skill 4 arrows fly 1.5 times faster; UpdateStats refreshes range before each
                // shot, so the increase doesn't build up.
                range *= 1.5f;
            }
            var a = Instantiate(arrow, arrowStart.position, Quaternion.identity);
            Vector3 dir = (mousePos - Camera.main.WorldToScreenPoint(arrowStart.position)).normalized;
            a.GetComponent<Arrow>().Setup(range, dir, Convert.ToInt32(damage * stats.GetRangedDamageMultiplier(skill)), skill, passiveSkill);
        }

        playeraudio.clip = clips[0];
        playeraudio.Play();

    }


    //Functions that are called from animations

    public void LearnPassive()
    {
        // From this point on, every arrow is set up with passiveSkill true and so ignores gravity.
        passiveSkill = true;
    }

    public void PrimaryRanged()
    {
        UpdateStats();
        Shoot(0);
        movement.SetAction(false);
    }

    public void Skill1Ranged()
    {
        UpdateStats();
        Shoot(1);
        movement.SetAction(false);
    }

    public void Skill2Ranged()
    {
        UpdateStats();
        Shoot(2);
        movement.SetAction(false);
    }

    public void Skill3Ranged()
    {
        UpdateStats();
        Shoot(3);
        movement.SetAction(false);
    }

    public void Skill4Ranged()
    {
        UpdateStats();
        Shoot(4);
        movement.SetAction(false);
    }
    /// <summary>
    /// PlayerCombat calls this when an ability begins, so the shot aims at where the cursor was at
    /// that moment.
    /// </summary>
    public void SetMousePos(Vector3 mousePos)
    {
        this.mousePos = mousePos;
    }



}
