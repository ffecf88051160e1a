/*
 * Runs an energy meter that drains while discharging and refills while charging, for either a
 * friendly unit driven by SoldierShooting or an enemy driven by SoldierEnemyShooting and an
 * Animator. Outside code calls discharge and charge. Refilling starts 0.5 s after charge, through
 * an Invoke of setCharging. Each FixedUpdate drains or refills the energy. For friendly units it
 * also sets canShoot and scales the energy bar.
 */
using UnityEngine;

public class AndroidEnergyController : MonoBehaviour
{
    public GameObject scaleTarget;
    private bool isDischarging;
    public float maxEnergy = 3f;
    public float currentEnergy = 3f;
    private bool isCharging;
    public SoldierShooting mgr;
    public SoldierEnemyShooting mgrE;
    public bool friendly = true;
    public GameObject parentScaleTarget;
    public Animator anim;
    private bool turnedOff;

    // Update is called once per frame
    void FixedUpdate()
    {
        if (isDischarging)
        {
            currentEnergy -= Time.fixedDeltaTime;
            // Energy is not clamped, so it can end slightly below zero. The 0.001 threshold treats
            // that as empty.
            if(currentEnergy <= 0.001f)
            {
                if (friendly)
                {
                    mgr.shoot(false);
                }
                else
                {
                    anim.SetBool("shooting", false);
                    turnedOff = true;
                }
            }
        }
        else if(maxEnergy > currentEnergy)
        {
            // Refill runs at a third of real time. Example: with maxEnergy 3, going from empty to
            // full takes 9 s of charging.
            if(isCharging)
                currentEnergy += (Time.fixedDeltaTime/3);
        }
        else if (turnedOff && mgrE.shooting)
        {
            turnedOff = false;
            anim.SetBool("shooting", true);
        }

        if (friendly)
        {
            if (currentEnergy <= 0.001f)
            {
                mgr.canShoot = false;
                parentScaleTarget.transform.localScale = new Vector3(0, parentScaleTarget.transform.localScale.y, parentScaleTarget.transform.localScale.z);
            }
            else
            {
                mgr.canShoot = true;
                // The parent bar shrinks to the energy fraction, and the child gets the inverse
                // scale so their product stays near 1. Example: max 3, current 1.5 gives parent
                // 0.5 and child about 2. The +0.001 avoids division by zero.
                parentScaleTarget.transform.localScale = new Vector3(currentEnergy / maxEnergy, parentScaleTarget.transform.localScale.y, parentScaleTarget.transform.localScale.z);
                scaleTarget.transform.localScale = new Vector3(maxEnergy / (currentEnergy+0.001f), scaleTarget.transform.localScale.y, scaleTarget.transform.localScale.z);
            }
        }
        
    }
    public void discharge()
    {
        isCharging = false;
        // Discharging with no energy left stops a friendly unit's shooting at once.
        if (currentEnergy <= 0.001f)
        {
            if (friendly)
                mgr.shoot(false);
        }
        isDischarging = true;
    }
    public void charge()
    {
        isDischarging = false;
        Invoke("setCharging", 0.5f);
    }
    public void setCharging()
    {
        isCharging = true;
    }
}
