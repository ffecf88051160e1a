/*
 * Locks a button for a given number of seconds and fills an image from 0 to 1 over that time,
 * unlocking it when the countdown in FixedUpdate reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class mButtonCooldownController : MonoBehaviour {

    [SerializeField]
    private Button button;
    [SerializeField]
    protected Image image;

    protected bool isOnCooldown = false;

    protected float cooldownTime;
    protected float currentCooldownTIme;

    public virtual void showCooldown(float time)
    {
        button.interactable = false;

        currentCooldownTIme = time;
        cooldownTime = time;

        isOnCooldown = true;
        image.fillAmount = 0;
    }

    protected virtual void hideCooldown()
    {
        button.interactable = true;

        isOnCooldown = false;
        image.fillAmount = 1;

    }

	void FixedUpdate () {
        if (isOnCooldown)
        {
            // The fill is computed before the decrement. With a time of 2, after 1 second the fill
            // is (2-1)/2 = 0.5.
            image.fillAmount = (cooldownTime - currentCooldownTIme) / cooldownTime;

            currentCooldownTIme -= Time.fixedDeltaTime;

            if(currentCooldownTIme<=0)
            {
                hideCooldown();
            }
        }

	}
}
