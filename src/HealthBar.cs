/*
 * Maps an integer health value onto a UI slider and tints its fill from a gradient by the fraction
 * left; 25 of 100 health samples the gradient at 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider slider;
    public Gradient gradient;
    public Image fill;

    public void SetMaxHealth(int health)
    {
        this.slider.maxValue = health;
        this.slider.value = health;
        // Full health always takes the gradient colour at 1.
        this.fill.color = gradient.Evaluate(1f);
    }
    public void SetHealth(int health)
    {
        this.slider.value = health;
        this.fill.color = gradient.Evaluate(this.slider.normalizedValue);
    }
}
