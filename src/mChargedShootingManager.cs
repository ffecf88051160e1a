/*
 * Adds a charge meter between 0 and 1 to unit shooting: discharge() drains it, charge() refills
 * it, and an empty meter stops shooting through shoot(false). The meter updates in FixedUpdate
 * only when hasAuthority() is true, and it is pushed to the unit control UI on each of those
 * steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class mChargedShootingManager : mUnitShootingManager {

    [SerializeField]
    private float chargeCapacity = 3;
    [SerializeField]
    private float rechargeTime = 5;

    private bool discharging = false;

    private float currentCharge = 1;

    private bool charging = true;

  

    public void charge()
    {
        charging = true;
        discharging = false;
    }

    public void discharge()
    {
        charging = false;
        discharging = true;
    }

    private void calculateCharge()
    {
        if (discharging)
        {
            // Drains at 1/chargeCapacity per second, so a full meter lasts chargeCapacity seconds
            // (3 by default).
            currentCharge -= Time.fixedDeltaTime / chargeCapacity;
            if (currentCharge <= 0)
            {
                discharging = false;
                currentCharge = 0;
                shoot(false);
            }
        }
        else
        {
            if (charging)
            {
                currentCharge += Time.fixedDeltaTime / rechargeTime;
                if (currentCharge>1)
                {
                    currentCharge = 1;
                    charging = false;
                }
            }
        }
        mUiManager.instance.getUnitControl().showChargeLevel(currentCharge);
    }

    public override void shoot(bool on)
    {
        base.shoot(on);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        if (hasAuthority())
        {
            calculateCharge();
        }
    }
}
