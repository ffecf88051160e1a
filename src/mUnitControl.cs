using UnityEngine;
using UnityEngine.UI;

public class mUnitControl : MonoBehaviour {

    [SerializeField]
    private Image chargeBar;

    public void showChargeLevel(float level) {
        chargeBar.fillAmount = level;
    }
}
