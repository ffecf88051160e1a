/*
 * Moves the player soldier from input calls. left, right and up set flags that FixedUpdate turns
 * into Rigidbody2D velocity and grounded jumps, while jumpOnce is a separate jump whose cooldown
 * is shown on a UI Image. Direction changes, runs, jumps, death and target drops are also recorded
 * to UnitPositionTracker as unitActions values, which SoldierAllyController replays.
 * HealthCounter's onDie runs die, which stops movement and shooting, hides the UI and makes the
 * camera follow the body. dieFinal then reports the death to GameController and removes the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoldierMovement : MonoBehaviour
{
    private bool goingRight;
    private bool goingLeft;
    public bool facingRight = true;
    public float horizontalSpeed = 10f;
    public float jumpSpeed = 25f;
    private bool canMove = true;
    private Rigidbody2D body;
    public bool jumping;
    public isOnGroundManager isOnground;
    private bool alive = true;
    private Animator anim;
    private UnitPositionTracker tracker;
    public GameObject UI;
    public bool jumpAfterAnim;
    public bool isJumpCooldown;
    public float jumpCooldown;
    public Image jumpCooldownGraphics;
    private bool jumpOnCooldown;
    private float currentJumpTime;
    public float stompPower;
    public AudioSource jumpSound;

    private void OnTriggerStay(Collider collider)
    {
    }

    private void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        tracker = GetComponent<UnitPositionTracker>();
    }

    private void Start()
    {
        GetComponent<HealthCounter>().onDie += die;
        // The body starts moving upward at 70% of jumpSpeed, 17.5 with the default 25.
        body.velocity = new Vector2(0f, jumpSpeed * 0.7f);
    }

    public void stopMoving()
    {
        body.velocity = new Vector2(0f, body.velocity.y);
        // While canMove is false, FixedUpdate zeroes x velocity every step until startMoving.
        canMove = false;
    }

    public void startMoving()
    {
        canMove = true;
    }

    public void left(bool on)
    {
        if (!alive)
            return;
        goingLeft = on;
        // facingRight is set before flip, which reads it and records left or right.
        if (on)
            facingRight = false;
        if (on)
        {
            tracker.addAction(unitActions.startRun);
            anim.SetBool("running", true);
            flip();
            return;
        }

        // stopRun is recorded even when the other direction is still held, but the running
        // animation stays on in that case.
        tracker.addAction(unitActions.stopRun);
        if (!goingRight)
            anim.SetBool("running", false);
    }

    public void right(bool on)
    {
        if (!alive)
            return;
        goingRight = on;
        if (on)
            facingRight = true;
        if (on)
        {
            flip();
            tracker.addAction(unitActions.startRun);
            anim.SetBool("running", true);
            return;
        }

        tracker.addAction(unitActions.stopRun);
        if (!goingLeft)
            anim.SetBool("running", false);
    }

    public void up(bool on)
    {
        jumping = on;
    }

    public void jumpOnce()
    {
        if (!isOnground.isOnGround)
            return;
        // A jump needs vertical speed within 1e-6 of zero, or standing on an elevator at any
        // vertical speed.
        if ((-1E-06f < body.velocity.y && body.velocity.y < 1E-06f) || isOnground.isOnElevator)
        {
            anim.SetBool("jumping", true);
            // With jumpAfterAnim, velocity is applied later by performJump rather than here.
            if (!jumpAfterAnim)
                performJump();
            tracker.addAction(unitActions.startJump);
            jumpOnCooldown = true;
            currentJumpTime = 0f;
            // The button is the parent of jumpCooldownGraphics; Update re-enables it when the
            // cooldown ends.
            jumpCooldownGraphics.gameObject.transform.parent.gameObject.GetComponent<Button>().interactable = false;
        }
    }

    public void performStomp()
    {
        if (GameController.instance != null)
            GameController.instance.cameraShake(stompPower, transform.position, 0.12f);
        else if (ShowRoomController.instance != null)
            ShowRoomController.instance.cameraShake(stompPower, transform.position, 0.12f);
    }

    public void performJump()
    {
        body.velocity = new Vector2(body.velocity.x, jumpSpeed);
    }

    private void Update()
    {
        if (jumpOnCooldown)
        {
            currentJumpTime += Time.deltaTime;
            if (currentJumpTime < jumpCooldown)
            {
                // Fill rises from 0 to 1: with jumpCooldown 2, after 0.5 seconds it shows 0.25.
                jumpCooldownGraphics.fillAmount = currentJumpTime / jumpCooldown;
                return;
            }

            jumpOnCooldown = false;
            jumpCooldownGraphics.fillAmount = 1f;
            jumpCooldownGraphics.gameObject.transform.parent.gameObject.GetComponent<Button>().interactable = true;
        }
    }

    private void FixedUpdate()
    {
        if (alive && canMove)
        {
            if (goingRight)
                body.velocity = new Vector2(horizontalSpeed, body.velocity.y);
            else if (goingLeft)
                body.velocity = new Vector2(-horizontalSpeed, body.velocity.y);
            else
                body.velocity = new Vector2(0f, body.velocity.y);
            // Holding up jumps on any step where the body is grounded and its vertical speed is
            // exactly zero, or on an elevator; unlike jumpOnce, this path has no cooldown.
            if (jumping && isOnground.isOnGround &&
                (body.velocity.y == 0f || isOnground.isOnElevator))
            {
                anim.SetBool("jumping", true);
                tracker.addAction(unitActions.startJump);
                body.velocity = new Vector2(body.velocity.x, jumpSpeed);
                if (jumpSound == null) return;
                // The sound isn't restarted while it is already playing.
                if (!jumpSound.isPlaying)
                    jumpSound.Play();
            }

            return;
        }

        // Dead or stopped bodies lose x velocity each step, while y is left to physics.
        body.velocity = new Vector2(0f, body.velocity.y);
    }

    private void flip()
    {
        if (!facingRight)
        {
            tracker.addAction(unitActions.left);
            transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        }
        else
        {
            tracker.addAction(unitActions.right);
            transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
    }

    private void die()
    {
        GameController.instance.GetComponent<CameraFollow>().followEntity = gameObject;
        // Recording speedChange 1 before die makes a clone whose animator speed was recorded as 0
        // run its death animation.
        tracker.addFloat(unitActions.speedChange, 1f);
        tracker.addAction(unitActions.die);
        anim.SetBool("jumping", false);
        anim.SetBool("dead", true);
        anim.speed = 1f;
        if (GetComponent<SoldierShooting>())
        {
            GetComponent<SoldierShooting>().shoot(false);
            // With alive false, later shoot and shootOnce calls do nothing.
            GetComponent<SoldierShooting>().alive = false;
        }

        GetComponent<HealthCounter>().deactivate();
        alive = false;
        body.velocity = new Vector2(0f, body.velocity.y);
        UI.GetComponent<Canvas>().enabled = false;

        gameObject.layer = 22;
        // If the player is carrying the flower target, it is dropped and the drop is recorded for
        // clones.
        if (FlowerController.instance != null)
            if (FlowerController.instance.pickedByPlayer)
            {
                FlowerController.instance.drop(gameObject);
                tracker.addAction(unitActions.dropTarget);
            }
    }

    public void dieFinal()
    {
        // GameController is told first. The ground checker, when set, is destroyed too, and the
        // children are detached so they stay in the scene.
        GameController.instance.playerDeath();
        if (isOnground != null)
            Destroy(isOnground.gameObject);
        transform.DetachChildren();
        Destroy(gameObject);
    }
}
