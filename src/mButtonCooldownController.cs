using UnityEngine;
using UnityEngine.UI;

public class mButtonCooldownController : MonoBehaviour {

    [SerializeField]
    private Button button;
    [SerializeField]
    private Image image;

    private bool isOnCooldown = false;

    private float cooldownTime;
    private float currentCooldownTIme;

    /// <summary>
    /// Disables the button for time seconds while the image fills from 0 to 1.
    /// </summary>
    public void showCooldown(float time)
    {
        button.interactable = false;

        currentCooldownTIme = time;
        cooldownTime = time;

        isOnCooldown = true;
        image.fillAmount = 0;
    }

    private void hideCooldown()
    {
        button.interactable = true;

        isOnCooldown = false;
        image.fillAmount = 1;

    }

	void FixedUpdate () {
        if (isOnCooldown)
        {
            // Fill is computed before the decrement: with time 2, fill reads 0.5 after one second.
            // time must be above 0, or the division gives NaN.
            image.fillAmount = (cooldownTime - currentCooldownTIme) / cooldownTime;

            currentCooldownTIme -= Time.fixedDeltaTime;

            if(currentCooldownTIme<=0)
            {
                hideCooldown();
            }
        }

	}
}
