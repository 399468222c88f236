/*
 * Drives the HUD potion slot. SetNumber swaps between the full and greyed potion icons and shows
 * the one count label that matches the stock. GoCD fills a cooldown overlay, and Update drains it
 * back to empty over CD seconds. IsPotionOnCD reports whether that drain is still running, so a
 * caller can check it before allowing another potion.
 */
using UnityEngine;
using UnityEngine.UI;

public class Healing : MonoBehaviour
{
    public Image Potion;
    public Image GrayPotion;
    public Image GrayPotionCD;
    public GameObject text1;
    public GameObject text2;
    public GameObject text3;
    public GameObject text4;
    public GameObject text5;
    
    /// <summary>
    /// Cooldown length in seconds. The overlay loses 1/CD of its fill per second, so a full fill of
    /// 1 empties in 5 seconds.
    /// </summary>
    private const float CD = 5;
    private bool IsOnCD;
    // Start is called before the first frame update
    void Start()
    {
        IsOnCD = false;
        GrayPotionCD.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Cooldown();
    }

    public void SetNumber(int numberOfPotions)
    {
        // Zero potions shows only the grey icon; any other count, negative ones included, shows
        // the full icon.
        if(numberOfPotions == 0)
        {
            Potion.enabled = false;
            GrayPotion.enabled = true;
        }
        else
        {
            Potion.enabled = true ;
            GrayPotion.enabled = false ;
        }

        SetTextNumber(numberOfPotions);
    }

    public bool IsPotionOnCD()
    {
        return this.IsOnCD;
    }

    public void GoCD()
    {
        this.IsOnCD = true;
        GrayPotionCD.fillAmount = 1;

    }

    private void Cooldown()
    {
        if(this.IsOnCD)
        {
            // At 60 frames per second deltaTime is about 0.0167, so each frame removes about
            // 0.0033 of the fill.
            GrayPotionCD.fillAmount -= (1 / CD)*Time.deltaTime;
            if(GrayPotionCD.fillAmount <= 0)
            {
                // Reaching zero ends the cooldown, and IsPotionOnCD then returns false.
                GrayPotionCD.fillAmount = 0;
                this.IsOnCD=false;
            }
        }
    }

    private void SetTextNumber(int num)
    {
        // All five labels are hidden first so that only one stays visible. A count of 0 or above 5
        // matches no case and leaves every label hidden.
        this.text1.SetActive(false);
        this.text2.SetActive(false);
        this.text3.SetActive(false);
        this.text4.SetActive(false);
        this.text5.SetActive(false);

        switch(num)
        {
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
}
