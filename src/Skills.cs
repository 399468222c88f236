/*
 * Animates the cooldown overlays on eight skill icons, four melee and four ranged. Each GoCD
 * method fills an overlay to 1 and flags it. Update drains every flagged overlay by 1/cooldown per
 * second until it reaches 0 and the flag clears. Cooldown lengths are read once from
 * CharacterStats on the first Update and kept from then on, so later changes in CharacterStats are
 * not picked up here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Skills : MonoBehaviour
{
    public GameObject Player;
    CharacterStats stats;

    /// <summary>
    /// Set once GetCDs has run; nothing here clears it.
    /// </summary>
    bool gotCDs;
    public Image m1Image;    
    float m1CD;
    private bool isM1OnCD;
    public Image m2Image; 
    float m2CD;
    private bool isM2OnCD;
    public Image m3Image;    
    float m3CD;
    private bool isM3OnCD;
    public Image m4Image; 
    float m4CD;
    private bool isM4OnCD;

    public Image r1Image;    
    float r1CD;
    private bool isR1OnCD;
    public Image r2Image; 
    float r2CD;
    private bool isR2OnCD;
    public Image r3Image;    
    float r3CD;        
    private bool isR3OnCD;
    public Image r4Image; 
    float r4CD;    
    private bool isR4OnCD;

    // Start is called before the first frame update
    void Start()
    {
        this.stats = Player.GetComponent<CharacterStats>();

        // Overlays start empty, so no skill looks as if it is on cooldown at the start.
        m1Image.fillAmount = 0;
        m2Image.fillAmount = 0;
        m3Image.fillAmount = 0;
        m4Image.fillAmount = 0;

        r1Image.fillAmount = 0;
        r2Image.fillAmount = 0;
        r3Image.fillAmount = 0;
        r4Image.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs on the first Update, after the Start of the objects present at load.
        if(!gotCDs)
            GetCDs();

        // All eight drains are checked every frame; an idle one does nothing.
        MeleeSkill1();
        MeleeSkill2();
        MeleeSkill3();
        MeleeSkill4();

        RangedSkill1();
        RangedSkill2();
        RangedSkill3();
        RangedSkill4();
    }

    private void GetCDs()
    {
        m1CD = this.stats.GetMeleeCooldown(1);
        m2CD = this.stats.GetMeleeCooldown(2);        
        m3CD = this.stats.GetMeleeCooldown(3);        
        m4CD = this.stats.GetMeleeCooldown(4);        

        r1CD = this.stats.GetRangedCooldown(1);        
        r2CD = this.stats.GetRangedCooldown(2);        
        r3CD = this.stats.GetRangedCooldown(3);        
        r4CD = this.stats.GetRangedCooldown(4);        

        this.gotCDs = true;
    }

    /// <summary>
    /// Calling this while the skill is already cooling resets the fill to 1, which gives a full
    /// cooldown again.
    /// </summary>
    public void MeleeSkill1GoCD()
    {
        this.isM1OnCD = true;
        m1Image.fillAmount = 1;
    }

    public void MeleeSkill2GoCD()
    {
        this.isM2OnCD = true;
        m2Image.fillAmount = 1;
    }

    public void MeleeSkill3GoCD()
    {
        this.isM3OnCD = true;
        m3Image.fillAmount = 1;
    }

    public void MeleeSkill4GoCD()
    {
        this.isM4OnCD = true;
        m4Image.fillAmount = 1;
    }

    private void MeleeSkill1()
    {
        if (isM1OnCD)
        {
            // With an 8-second cooldown the fill falls by 0.125 per second, so it goes from 1 to 0
            // in 8 seconds.
            m1Image.fillAmount -= 1 / m1CD * Time.deltaTime;

            if (m1Image.fillAmount <= 0)
            {
                // Reaching zero ends the cooldown and stops further draining until the next GoCD
                // call.
                m1Image.fillAmount = 0;
                isM1OnCD = false;
            }
        }
    }
    private void MeleeSkill2()
    {
         if (isM2OnCD)
        {
            m2Image.fillAmount -= 1 / m2CD * Time.deltaTime;

            if (m2Image.fillAmount <= 0)
            {
                m2Image.fillAmount = 0;
                isM2OnCD = false;
            }
        }
    }
    private void MeleeSkill3()
    {
        if (isM3OnCD)
        {
            m3Image.fillAmount -= 1 / m3CD * Time.deltaTime;

            if (m3Image.fillAmount <= 0)
            {
                m3Image.fillAmount = 0;
                isM3OnCD = false;
            }
        }
    }

    private void MeleeSkill4()
    {
        if (isM4OnCD)
        {
            m4Image.fillAmount -= 1 / m4CD * Time.deltaTime;

            if (m4Image.fillAmount <= 0)
            {
                m4Image.fillAmount = 0;
                isM4OnCD = false;
            }
        }
    }

    /// <summary>
    /// The ranged GoCD methods work like the melee ones, on the r images.
    /// </summary>
    public void RangedSkill1GoCD()
    {
        this.isR1OnCD = true;
        r1Image.fillAmount = 1;
    }

    public void RangedSkill2GoCD()
    {
        this.isR2OnCD = true;
        r2Image.fillAmount = 1;
    }

    public void RangedSkill3GoCD()
    {
        this.isR3OnCD = true;
        r3Image.fillAmount = 1;
    }

    public void RangedSkill4GoCD()
    {
        this.isR4OnCD = true;
        r4Image.fillAmount = 1;
    }

    private void RangedSkill1()
    {
        if (isR1OnCD)
        {
            // Same drain as the melee skills, using the ranged cooldown read in GetCDs.
            r1Image.fillAmount -= 1 / r1CD * Time.deltaTime;

            if (r1Image.fillAmount <= 0)
            {
                r1Image.fillAmount = 0;
                isR1OnCD = false;
            }
        }
    }
    private void RangedSkill2()
    {
         if (isR2OnCD)
        {
            r2Image.fillAmount -= 1 / r2CD * Time.deltaTime;

            if (r2Image.fillAmount <= 0)
            {
                r2Image.fillAmount = 0;
                isR2OnCD = false;
            }
        }
    }
    private void RangedSkill3()
    {
        if (isR3OnCD)
        {
            r3Image.fillAmount -= 1 / r3CD * Time.deltaTime;

            if (r3Image.fillAmount <= 0)
            {
                r3Image.fillAmount = 0;
                isR3OnCD = false;
            }
        }
    }

    private void RangedSkill4()
    {
        if (isR4OnCD)
        {
            r4Image.fillAmount -= 1 / r4CD * Time.deltaTime;

            if (r4Image.fillAmount <= 0)
            {
                r4Image.fillAmount = 0;
                isR4OnCD = false;
            }
        }
    }
}
