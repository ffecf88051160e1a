/*
 * Circle health bar: the fill scales equally in x and y by the health fraction, so half health
 * shows a half-size circle.
 */
using UnityEngine;

public class mAllyPlayerHealthbar : HealthBar {

    [SerializeField]
    GameObject healthCircle;
    [SerializeField]
    GameObject backgroundCircle;

    public override void scaleBar(float percentage) {
        healthCircle.transform.localScale = new Vector3(percentage, percentage, 0f);
    }

    public override void show(bool on) {
        healthCircle.SetActive(on);
        backgroundCircle.SetActive(on);
    }
}
