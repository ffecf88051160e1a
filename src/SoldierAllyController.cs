/*
 * Replays recorded actions onto an ally clone soldier. On Awake it subscribes doAction to the
 * allyAction delegate of the CloneUnitPackController on the same object. Each Move it receives is
 * mapped by its type onto animator parameters, facing, rotation or calls into SoldierShooting and
 * other components on the object. The unitActions values it handles are the ones SoldierMovement
 * and SoldierShooting record through UnitPositionTracker. doAction never changes the clone's
 * position.
 */
using UnityEngine;

public class SoldierAllyController : MonoBehaviour
{
    private Animator anim;

    private SoldierShooting soldierShooting;

    public bool facingRight = true;

    [SerializeField] private Transform rotationObject;

    // Use this for initialization
    private void Awake()
    {
        anim = GetComponent<Animator>();
        // Subscribes doAction so each Move the pack controller raises is replayed here; anim and
        // soldierShooting, which the handler uses, are both fetched in this same Awake.
        GetComponent<CloneUnitPackController>().allyAction += doAction;
        soldierShooting = GetComponent<SoldierShooting>();
    }

    /// <summary>
    /// Only some types read the payload: mv.position for changeShootPlace and setRotation (as Euler
    /// angles), and mv.flt for speedChange, setAimingAngle and setShootPlaceRotation. Types not
    /// listed do nothing.
    /// </summary>
    public void doAction(Move mv)
    {
        switch (mv.type)
        {
            case unitActions.right:
                // facingRight is stored first because flip reads it to pick the yaw.
                facingRight = true;
                flip();
                break;
            case unitActions.left:
                facingRight = false;
                flip();
                break;
            case unitActions.startShoot:
                soldierShooting.shoot(true);
                break;
            case unitActions.stopShoot:
                soldierShooting.shoot(false);
                break;
            case unitActions.startRun:
                anim.SetBool("running", true);
                break;
            case unitActions.stopRun:
                anim.SetBool("running", false);
                break;
            case unitActions.startJump:
                anim.SetBool("jumping", true);
                break;
            case unitActions.stopJump:
                anim.SetBool("jumping", false);
                break;
            case unitActions.die:
                // Death clears jumping and running as well. SoldierShooting ignores the
                // shoot(false) call when its alive is false or animatorFireCondition is set.
                anim.SetBool("dead", true);
                anim.SetBool("jumping", false);
                anim.SetBool("running", false);
                soldierShooting.shoot(false);
                break;
            case unitActions.changeShootPlace:
                soldierShooting.shootPlace.transform.position = mv.position;
                break;
            case unitActions.speedChange:
                // Sets the whole animator speed: SoldierShooting.performShoot records 0 here to
                // freeze it, and SoldierMovement.die records 1.
                anim.speed = mv.flt;
                break;
            case unitActions.mortarShootingStart:
                anim.SetBool("mortarShooting", true);
                break;
            case unitActions.mortarShootingStop:
                anim.SetBool("mortarShooting", false);
                break;
            case unitActions.shootOnce:
                anim.SetTrigger("shooting");
                break;
            case unitActions.goOnground:
                anim.SetBool("onground", true);
                break;
            case unitActions.goOffground:
                anim.SetBool("onground", false);
                break;
            case unitActions.setSecondWeapon:
                anim.SetBool("secondWeapon", true);
                GetComponent<AmmoCounter>().weaponDrop();
                break;
            case unitActions.pickUpJugglingTarget:
                FlowerController.instance.PickedByClone(gameObject);
                break;
            case unitActions.dropTarget:
                FlowerController.instance.drop(gameObject);
                break;
            case unitActions.setRotation:
                transform.eulerAngles = mv.position;
                break;
            case unitActions.setAimingAngle:
                anim.SetFloat("aimingAngle", mv.flt);
                break;
            case unitActions.setShootPlaceRotation:
                // Only the local z angle is taken from mv.flt; x and y are reset to zero.
                rotationObject.localRotation = Quaternion.Euler(0f, 0f, mv.flt);
                break;
            case unitActions.startShoot2:
                anim.SetBool("shooting2", true);
                break;
            case unitActions.stopShoot2:
                anim.SetBool("shooting2", false);
                break;
            case unitActions.throwMedkit:
                GetComponent<MedkitThrowingController>().throwKit();
                break;
        }
    }

    public void startMoving()
    {
    }

    public void stopMoving()
    {
    }

    public void charge()
    {
    }

    public void discharge()
    {
    }

    public void performStomp()
    {
    }

    public void performJump()
    {
    }

    /// <summary>
    /// Mirrors by yaw, 180 for left and 0 for right, overwriting the whole local rotation, so any
    /// angles set by setRotation are replaced.
    /// </summary>
    private void flip()
    {
        if (!facingRight)
            transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        else
            transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }

    public void dieFinal()
    {
        // Detaching first keeps the children in the scene after this object is destroyed.
        transform.DetachChildren();
        Destroy(gameObject);
    }
}
