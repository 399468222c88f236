/*
 * Each frame, reads the player's spec from PlayerCombat. Spec 0 shows the melee icon and skill
 * bar, and any other value shows the ranged ones; the other pair is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spec : MonoBehaviour
{
    public Image melee;
    public Image ranged;

    public GameObject player;

    public GameObject meleeBar;
    public GameObject rangedBar;

    void Update()
    {
        if(this.player.GetComponent<PlayerCombat>().GetSpec() == 0)
        {
            melee.enabled = true;
            ranged.enabled = false;
            this.meleeBar.SetActive(true);
            this.rangedBar.SetActive(false);
        }
        else
        {
            melee.enabled = false;
            ranged.enabled = true;
            this.meleeBar.SetActive(false);
            this.rangedBar.SetActive(true);
        }
    }
}
