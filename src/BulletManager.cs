/*
 * Moves a projectile along its right axis and ends it by distance, by time or on a trigger hit,
 * with optional explosion damage. Poolable instances skip the init call in Start and are reset
 * through InitiableB.InitB instead, so all per-flight state is set in init. Once impact sets
 * ended, FixedUpdate only counts explosion steps. Bullets without an Animator are hidden and count
 * endTime down to endBullet, which deactivates poolable objects and destroys the rest.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class BulletManager : MonoBehaviour,InitiableB
{
    public float speed;

    public int damage;

    public float travelDistance;
    public bool aimedTravelDistance;
    public bool isPack;

    public bool explodes;
    public Collider2D explosionCollider;


    private bool isExploding;
    private int explosionIterations;
    private float startPlace;
    private float startPlaceY;
    private bool ended;

    public int explosionDamage;
    public bool timed;
    public bool poolable;
    private bool ending;
    private float endTime=3;
    private Animator animator;
    private Renderer renderer;
    private float currentDistance;
    void Start()
    {
        renderer = GetComponent<Renderer>();
        animator = GetComponent<Animator>();
        if (!poolable)
        {
            init();
        }
        
    }
    /// <summary>
    /// Resets every flag, the timed counter and the colliders so a reused bullet starts like a new
    /// one; the position recorded at the end is the origin for the range checks in FixedUpdate.
    /// </summary>
    private void init()
    {
        endTime = 3;
        currentDistance = travelDistance;
        ending = false;
        isExploding = false;
        ended = false;
        explosionIterations = 0;
        GetComponent<Collider2D>().enabled = true;
        GetComponent<Rigidbody2D>().isKinematic = false;
        if (explodes)
        {
            explosionCollider.enabled = false;
        }
        if (animator)
        {
            animator.Play("Restart");
        }
        if (renderer)
        {
            renderer.enabled = true;
        }
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        if (!ended)
        {
            // The launch direction is the object's local right axis, so the heading comes entirely
            // from the rotation the object has when init runs.
            Vector2 posit = new Vector2(transform.right.x,transform.right.y);
            posit *= speed;
            GetComponent<Rigidbody2D>().velocity = posit;
        }
        startPlace = transform.position.x;
        startPlaceY = transform.position.y;
    }
    void InitiableB.InitB()
    {
        init();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Timed bullets ignore trigger contacts and end only when their countdown runs out.
        if (!timed)
        {
            // While exploding, contacts deal explosionDamage and do not call impact again.
            if (isExploding)
            {
                if (other.gameObject.GetComponent<HealthCounter>() != null)
                {
                    other.gameObject.GetComponent<HealthCounter>().incrementHealth(-explosionDamage);
                }
            }
            else
            {
                if (other.gameObject.GetComponent<HealthCounter>() != null)
                {
                    other.gameObject.GetComponent<HealthCounter>().incrementHealth(-damage);
                }
                impact();
            }
        }
    }
    void OnCollisionStay2D(Collision2D col)
    {
        if (timed)
        {
            // Each physics step in contact keeps 70% of the horizontal speed, so a timed bullet
            // sliding on a surface slows quickly: 10 becomes 7, then 4.9.
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x * 0.7f, GetComponent<Rigidbody2D>().velocity.y);
        }
    }
    void FixedUpdate()
    {
        if (ended)
        {
            if (explodes)
            {
                // The explosion collider stays on for two steps after impact: explosionIterations
                // 0 and 1 pass, and at 2 the collider is switched off.
                if (!isExploding || explosionIterations > 1)
                {
                    explosionCollider.enabled = false;
                }
                explosionIterations++;
            }
        }
        else
        {
            if (!timed)
            {
                // Non-aimed range counts only horizontal travel, so vertical drift never ends the
                // flight.
                if (!aimedTravelDistance)
                {
                    if (Mathf.Abs(transform.position.x - startPlace) > travelDistance)
                    {
                        impact();
                    }
                }
                if (aimedTravelDistance)
                {
                    float real = Mathf.Sqrt(Mathf.Pow(transform.position.x - startPlace, 2) + Mathf.Pow(transform.position.y - startPlaceY, 2));
                    if (real > travelDistance)
                    {
                        impact();
                    }
                }
            }if (timed)
            {
                // For timed bullets travelDistance is spent as seconds: a value of 2 ends the
                // bullet after about 2 seconds of fixed steps.
                currentDistance -= Time.fixedDeltaTime;
                if(currentDistance<0)
                {
                    impact();
                }
            }
        }
        if (ending)
        {
            endTime -= Time.fixedDeltaTime;
            if (endTime < 0)
            {
                endBullet();
            }
        }
    }
    private void impact()
    {
        // A kinematic body is no longer moved by gravity or forces, so the bullet stays where it
        // ended.
        GetComponent<Rigidbody2D>().isKinematic = true;
        if (explodes)
        {
            ended = true;
            isExploding = true;
            GetComponent<Collider2D>().enabled = false;
            explosionCollider.enabled = true;
            if (animator)
            {
                animator.SetBool("explode", true);
            }
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
        else
        {
            ended = true;
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            GetComponent<Collider2D>().enabled = false;
            if (animator)
            {
                animator.SetBool("explode", true);
            }
            else
            {
                // With no animation to play, the bullet is hidden at once and removed by the
                // endTime countdown in FixedUpdate after 3 seconds.
                GetComponent<Renderer>().enabled = false;
                ending = true;
            }
        }
    }
    private void endBullet()
    {
        if (poolable)
        {
            gameObject.SetActive(false);
            
        }else
        {
            Destroy(gameObject);
        }
    }
}
