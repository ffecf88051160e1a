/*
 * Counts down a unit's ammunition and, when it runs out, switches the unit to its second weapon.
 * minusAmmo lowers the count and calls weaponDrop once it reaches zero. weaponDrop swaps which
 * weapon and hand objects are visible, reparents the dropped weapon, and repoints the
 * SoldierShooting component at the second shoot place and bullet. It also switches the Animator to
 * its second-weapon state.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmoCounter : MonoBehaviour
{
    public int maxAmmo = 0;
    public int currentAmmo = 0;
    public GameObject disableWeapon;
    public GameObject disableHand;
    public GameObject dropWeapon;
    public GameObject secondWeapon;
    public GameObject secondShootPlace;
    public GameObject secondBullet;
    public GameObject thirdHand;
    public GameObject fireButton;
    public GameObject newFireButton;
    public Text ammoCountText;
    public bool setPoolable = false;

    public void weaponDrop()
    {
        secondWeapon.SetActive(true);
        dropWeapon.SetActive(true);
        disableHand.SetActive(false);
        disableWeapon.SetActive(false);
        thirdHand.SetActive(true);
        // Reparenting puts the dropped weapon next to the player, or next to the showroom soldier
        // when no GameController player exists, instead of under its previous parent.
        if (GameController.instance != null && GameController.instance.player != null)
            dropWeapon.transform.parent = GameController.instance.player.transform.parent;
        else
            dropWeapon.transform.parent = ShowRoomController.instance.soldier.transform.parent;


        SoldierShooting sld = gameObject.GetComponent<SoldierShooting>();
        sld.shootPlace = secondShootPlace;
        sld.animatorFireCondition = false;
        sld.bulletPrefab = secondBullet;
        // Awake is called again after poolable and bulletPrefab are assigned, so that
        // initialisation runs with the new values.
        if (setPoolable)
        {
            sld.poolable = true;
            sld.Awake();
        }
        if (newFireButton != null)
        {
            fireButton.SetActive(false);
            newFireButton.SetActive(true);
            sld.shoot(false);
        }
        sld.showCooldown = false;
        gameObject.GetComponent<Animator>().SetBool("secondWeapon", true);

        // Only player units record the weapon switch, and only when a GameController exists to
        // hold the tracker.
        if (sld.isPlayer)
        {
            if (GameController.instance != null)
                GameController.instance.player.GetComponent<UnitPositionTracker>().addAction(unitActions.setSecondWeapon);
        }
    }
    public void minusAmmo()
    {
        // An empty count returns early, so later calls neither go negative nor trigger weaponDrop
        // again. Example: 1 becomes 0 and drops the weapon; the next call stops here.
        if (currentAmmo == 0)
            return;
        currentAmmo -= 1;
        if(currentAmmo == 0)
        {
            weaponDrop();
        }
        // The text is still refreshed on the call that reaches zero, so it shows "0".
        if(ammoCountText != null)
        {
            ammoCountText.text = string.Empty + currentAmmo;
            GetComponent<Animator>().SetTrigger("showAmmo");
        }
    }
    
}
