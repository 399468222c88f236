/*
 * Shows XP on a slider as progress within the level: 130 with max 100 shows 30. At 400 or more,
 * the slider shows full.
 */
using UnityEngine;
using UnityEngine.UI;

public class XPbar : MonoBehaviour
{
    public Slider slider;
    private int max;

    public void SetMax(int max){
        this.max = max;
        slider.maxValue = max;
        slider.value = 0;
    }

    public void SetXP(int amount){
        if(amount >= 400) {
             slider.value = max;
             return;
        }
        slider.value = amount % max;
    }
}
