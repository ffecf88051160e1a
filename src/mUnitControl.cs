/*
 * Shows the charge as the bar's fill amount, which Unity clamps to 0..1, and passes cooldown times
 * to the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class mUnitControl : MonoBehaviour {

    [SerializeField]
    private Image chargeBar;
    [SerializeField]
    private mButtonCooldownController cooldown;

    public void showChargeLevel(float level) {
        chargeBar.fillAmount = level;
    }

    public void showCooldown(float time) {
        cooldown.showCooldown(time);
    }
}
