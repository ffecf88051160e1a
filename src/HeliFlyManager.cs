/*
 * Drives a helicopter's vertical motion from flags that callers set through goUp and goDown. It
 * turns the helicopter into a falling wreck when its HealthCounter raises onDie. While alive, each
 * FixedUpdate sets the vertical velocity to flySpeed, -flySpeed or zero and keeps the horizontal
 * velocity unchanged. After death, gravity and rotation are released and the rotation is fed to
 * the UnitPositionTracker every physics step.
 */
using UnityEngine;

public class HeliFlyManager : MonoBehaviour
{
    private SoldierMovement movement;
    public ParticleSystem effect;
    public float flySpeed = 2f;
    private bool goingUp;
    private bool goingDown;
    private bool dead;
    private UnitPositionTracker trcker;

    // Start is called before the first frame update
    void Start()
    {
        trcker = GetComponent<UnitPositionTracker>();
        movement = GetComponent<SoldierMovement>();
        // The subscription is made in Start, so a death before Start runs does not reach deadHeli.
        GetComponent<HealthCounter>().onDie += deadHeli;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (!dead)
        {
            // goingUp takes priority when both flags are set.
            if (goingUp)
            {
                // The camera's top edge is its y plus orthographicSize, and climbing stops two
                // units below it. Example: camera at y 0 with size 5 stops the climb once y passes
                // 3.
                if (transform.position.y + 2 > CameraFollow.instance.gameObject.GetComponent<Camera>().orthographicSize + CameraFollow.instance.gameObject.transform.position.y)
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0);
                }
                else
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, flySpeed);
                }
            }
            else if (goingDown)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -flySpeed);
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0);
            }
        }
        else
        {
            // With constraints removed, the wreck can tumble, so its angles are recorded every
            // step.
            trcker.addRotation(transform.eulerAngles);
        }
    }
    public void deadHeli()
    {
        dead = true;
        // A stronger gravity scale and no constraints let the body fall and spin freely. The
        // engine sound is muted.
        GetComponent<Rigidbody2D>().gravityScale = 3;
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        GetComponent<AudioSource>().mute = true;
    }
    public void goUp(bool on)
    {
        goingUp = on;
    }
    public void goDown(bool on)
    {
        goingDown = on;
    }
}
