/*
 * Starting a cooldown disables the joystick and its stick image and empties the fill image; ending
 * it re-enables both and refills the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoystickCooldownController : mButtonCooldownController
{
    [SerializeField] protected Image stickImage;
    
    private CnControls.AimedCooldownJoystick joystick;
    
    private void Awake()
    {
        joystick = gameObject.GetComponent<CnControls.AimedCooldownJoystick>();
    }
    
    public override void showCooldown(float time)
    {
        joystick.enabled = false;
        stickImage.enabled = false;
        // Current and total time start equal, so the countdown begins from the full duration.
        currentCooldownTIme = time;
        cooldownTime = time;
        isOnCooldown = true;
        image.fillAmount = 0;
    }
    
    protected override void hideCooldown()
    {
        isOnCooldown = false;
        joystick.enabled = true;
        stickImage.enabled = true;
        image.fillAmount = 1;
    }
}
