/*
 * Runs the mortar aiming mode. While this object exists, the player or showroom soldier is frozen,
 * the camera follows this pointer and a navigation UI replaces the unit UI. The pointer slides
 * left or right from button input, rests on the highest ground below it and stays within
 * maxDistance ahead of its start. shoot spends ammo, spawns a shell 100 units up and starts a
 * reload meter. BulletEnd undoes the changes made in Start, restoring the saved UI and camera, and
 * then destroys the parent object. Each step uses GameController when it exists and
 * ShowRoomController otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MortarBulletController : MonoBehaviour
{
    private bool reloading;
    private bool reloadingNoAmmo;

    public Image shootImage;
    public Button shootButton;
    public GameObject actualBullet;
    public GameObject navUI;
    public GameObject pointerSprite;
    public Text ammoText;

    public float speed=5;
    public float maxDistance = 50;
    /// <summary>
    /// Holds the unit UI replaced in Start so BulletEnd can put it back.
    /// </summary>
    private GameObject unitUI;
    private bool facingRight;
    private float startingX;


    public float shootInterval =4;
    /// <summary>
    /// The starting value of 4 lets BulletEnd finish at once if no shot has been fired; shoot
    /// resets it to 0 and it then counts the reload.
    /// </summary>
    private float lastShootTime= 4;

    private bool goingLeft;
    private bool goingRight;

    private float lastShot;

    void Start()
    {
        if(GameController.instance!=null)
        {
            GameController.instance.player.GetComponent<Animator>().SetBool("mortarShooting", true);
            GameController.instance.player.GetComponent<UnitPositionTracker>().addAction(unitActions.mortarShootingStart);
            GameController.instance.GetComponent<CameraFollow>().followEntity = gameObject;
            GameController.instance.UnitUI.GetComponent<Canvas>().enabled = false;
            // Animator speed 0 freezes the unit's pose, and the same change is also recorded with
            // the UnitPositionTracker.
            GameController.instance.player.GetComponent<Animator>().speed = 0;
            GameController.instance.player.GetComponent<UnitPositionTracker>().addFloat(unitActions.speedChange, 0);

            

            // A y rotation above 90 degrees means the mortar faces left, which decides which side
            // of startingX the pointer may move to.
            if (transform.eulerAngles.y > 90)
            {
                facingRight = false;
            }
            else
            {
                facingRight = true;
            }
            startingX = transform.position.x;
            unitUI = GameController.instance.UnitUI;
            // The pointer's UI takes the UnitUI slot until BulletEnd swaps the saved one back.
            GameController.instance.UnitUI = navUI;

            ammoText.text = "" + GameController.instance.player.GetComponent<AmmoCounter>().currentAmmo;
            // With no ammo the shoot button starts disabled.
            if(GameController.instance.player.GetComponent<AmmoCounter>().currentAmmo==0)
            {
                shootButton.interactable = false;
            }

        }else
        {
            ShowRoomController.instance.soldier.GetComponent<Animator>().SetBool("mortarShooting", true);
            ShowRoomController.instance.soldier.GetComponent<UnitPositionTracker>().addAction(unitActions.mortarShootingStart);
            CameraFollow.instance.followEntity = gameObject;
            ShowRoomController.instance.soldierUI.GetComponent<Canvas>().enabled = false;
            ShowRoomController.instance.soldier.GetComponent<Animator>().speed = 0;
            ShowRoomController.instance.soldier.GetComponent<UnitPositionTracker>().addFloat(unitActions.speedChange, 0);



            if (transform.eulerAngles.y > 90)
            {
                facingRight = false;
            }
            else
            {
                facingRight = true;
            }
            startingX = transform.position.x;
            unitUI = ShowRoomController.instance.soldierUI;
            ShowRoomController.instance.soldierUI = navUI;

            ammoText.text = "" + ShowRoomController.instance.soldier.GetComponent<AmmoCounter>().currentAmmo;
            if (ShowRoomController.instance.soldier.GetComponent<AmmoCounter>().currentAmmo == 0)
            {
                shootButton.interactable = false;
            }
        }
    }

    
    void FixedUpdate()
    {
        if(goingRight)
        {
            // Only the horizontal velocity is driven here; the vertical position is set by the
            // ground snap below.
            GetComponent<Rigidbody2D>().velocity = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);
        }else if(goingLeft)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-speed, GetComponent<Rigidbody2D>().velocity.y);
        }else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
        }

        // Casts straight down from y 999 and keeps the highest non-trigger hit on layers 16 or 8,
        // so the pointer sits on the top surface under it; with no such hit, max stays at -999 and
        // the pointer drops there.
        RaycastHit2D[] allHits = Physics2D.RaycastAll(new Vector2(transform.position.x, 999), new Vector2(0, -1));
        float max = -999;
        foreach (RaycastHit2D hit in allHits)
        {
            if (hit.collider.gameObject.layer == 16 || hit.collider.gameObject.layer == 8)
            {
                if (!hit.collider.isTrigger)
                {
                    if (hit.point.y > max)
                    {
                        max = hit.point.y;

                    }
                }
            }
        }
        transform.position = new Vector2(transform.position.x, max);

        // Keeps x between startingX and startingX plus maxDistance in the facing direction: facing
        // right from x 10 with maxDistance 50 allows 10 to 60, and facing left allows -40 to 10.
        if (facingRight && transform.position.x > startingX + maxDistance)
        {
            transform.position = new Vector2(startingX + maxDistance, transform.position.y);
        }
        else if (!facingRight && transform.position.x < startingX - maxDistance)
        {
            transform.position = new Vector2(startingX - maxDistance, transform.position.y);
        }
        else if (facingRight && transform.position.x < startingX)
        {
            transform.position = new Vector2(startingX, transform.position.y);
        }
        else if (!facingRight && transform.position.x > startingX)
        {
            transform.position = new Vector2(startingX, transform.position.y);
        }



        if (reloading)
        {
            lastShootTime += Time.fixedDeltaTime;
            // The fill goes from 0 to 1 over shootInterval seconds, and once it passes 1 the
            // button and pointer come back.
            shootImage.fillAmount = lastShootTime / shootInterval;
            if (lastShootTime / shootInterval > 1)
            {
                reloading = false;
                shootButton.interactable = true;
                pointerSprite.SetActive(true);
            }
        }else if (reloadingNoAmmo)
        {
            // With no ammo the button stays off, but the timer still runs so the 1.4 second wait
            // in BulletEnd can finish.
            lastShootTime += Time.fixedDeltaTime;
        }
        if (GameController.instance != null)
        {
            if (GameController.instance.playerDead)
            {
                // If the player died, BulletEnd skips the restore steps and, once the 1.4 second
                // wait is over, only removes the mortar.
                BulletEnd();
            }

        } 
    }
    public void BulletEnd()
    {
        // A shot less than 1.4 seconds old delays the exit: at lastShootTime 0.5 the call is
        // repeated after 0.91 seconds, by which point FixedUpdate has pushed the timer past 1.4.
        if (lastShootTime < 1.4f)
        {
            Invoke("BulletEnd", 1.4f + 0.01f - lastShootTime);
        }
        else
        { 
        if (GameController.instance != null)
        {
            if (!GameController.instance.playerDead)
            {
                GameController.instance.player.GetComponent<Animator>().SetBool("mortarShooting", false);
                GameController.instance.player.GetComponent<UnitPositionTracker>().addAction(unitActions.mortarShootingStop);
                GameController.instance.UnitUI = unitUI;
                GameController.instance.GetComponent<CameraFollow>().followEntity = GameController.instance.player;
                GameController.instance.UnitUI.GetComponent<Canvas>().enabled = true;
                GameController.instance.player.GetComponent<Animator>().speed = 1;
                GameController.instance.player.GetComponent<UnitPositionTracker>().addFloat(unitActions.speedChange, 1);
                

                // An empty mortar calls weaponDrop on the way out.
                if (GameController.instance.player.GetComponent<AmmoCounter>().currentAmmo == 0)
                {
                    GameController.instance.player.GetComponent<AmmoCounter>().weaponDrop();
                }
                GameController.instance.player.GetComponent<UnitPositionTracker>().addAction(unitActions.stopShoot);
                GameController.instance.player.GetComponent<Animator>().SetBool("shooting", false);
            }

            }
            else
            {
                ShowRoomController.instance.soldier.GetComponent<Animator>().SetBool("mortarShooting", false);
                ShowRoomController.instance.soldier.GetComponent<UnitPositionTracker>().addAction(unitActions.mortarShootingStop);
                ShowRoomController.instance.soldierUI = unitUI;
                CameraFollow.instance.followEntity = ShowRoomController.instance.soldier;
                ShowRoomController.instance.soldierUI.GetComponent<Canvas>().enabled = true;
                ShowRoomController.instance.soldier.GetComponent<Animator>().speed = 1;
                ShowRoomController.instance.soldier.GetComponent<UnitPositionTracker>().addFloat(unitActions.speedChange, 1);
                if (ShowRoomController.instance.soldier.GetComponent<AmmoCounter>().currentAmmo == 0)
                {
                    ShowRoomController.instance.soldier.GetComponent<AmmoCounter>().weaponDrop();
                }
                ShowRoomController.instance.soldier.GetComponent<UnitPositionTracker>().addAction(unitActions.stopShoot);
                ShowRoomController.instance.soldier.GetComponent<Animator>().SetBool("shooting", false); 
            
            }
            // Destroys the parent object, removing this pointer along with it.
            Destroy(transform.parent.gameObject);
        }
    }
    public void shoot()
    {
        if (GameController.instance != null)
        {
            // In game the shell drops from 100 units above the GameController's position, not
            // above the pointer, and that spawn point is recorded with the tracker.
            GameController.instance.player.GetComponent<UnitPositionTracker>().addPosition(unitActions.changeShootPlace,new Vector3(GameController.instance.transform.position.x, GameController.instance.transform.position.y+100, 0));
            GameController.instance.player.GetComponent<AmmoCounter>().currentAmmo--;
            ammoText.text = "" + GameController.instance.player.GetComponent<AmmoCounter>().currentAmmo;
            // Unfreezes the unit's Animator for the shot; nothing in this class sets the speed
            // back to 0 after a shot.
            GameController.instance.player.GetComponent<Animator>().speed = 1;
            GameController.instance.player.GetComponent<UnitPositionTracker>().addFloat(unitActions.speedChange,1);
            

            pointerSprite.SetActive(false);
            shootButton.interactable = false;

            reloading = true;
            
            lastShootTime = 0;

            GameObject instajtingTarget = Instantiate(actualBullet);
            instajtingTarget.transform.position = new Vector3(GameController.instance.transform.position.x, GameController.instance.transform.position.y + 100, 0);
            // Emptying the ammo here switches to the no-ammo timer, so the shoot button is never
            // enabled again.
            if (GameController.instance.player.GetComponent<AmmoCounter>().currentAmmo == 0)
            {
                reloading = false;
                reloadingNoAmmo = true;
            }
        }else
        {
            ShowRoomController.instance.soldier.GetComponent<AmmoCounter>().currentAmmo--;
            ammoText.text = "" + ShowRoomController.instance.soldier.GetComponent<AmmoCounter>().currentAmmo;
            ShowRoomController.instance.soldier.GetComponent<Animator>().speed = 1;
            ShowRoomController.instance.soldier.GetComponent<UnitPositionTracker>().addFloat(unitActions.speedChange,1);


            pointerSprite.SetActive(false);
            shootButton.interactable = false;

            reloading = true;

            lastShootTime = 0;

            GameObject instajtingTarget = Instantiate(actualBullet);
            // In the showroom the shell spawns 100 units above the pointer itself.
            instajtingTarget.transform.position = new Vector3(transform.position.x, transform.position.y + 100, 0);
            if (ShowRoomController.instance.soldier.GetComponent<AmmoCounter>().currentAmmo == 0)
            {
                reloading = false;
                reloadingNoAmmo = true;
            }
        }
    }
    public void cancel()
    {
        BulletEnd();
    }

    /// <summary>
    /// left and right only store button states; if both are held, right wins in FixedUpdate.
    /// </summary>
    public void left(bool on)
    {
        goingLeft = on;
    }
    public void right(bool on)
    {
        goingRight = on;
    }
}
