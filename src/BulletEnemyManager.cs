/*
 * Flies a projectile straight toward targetPlace and damages the first HealthCounter object it
 * touches. Start fixes the heading once. After that, a trigger contact or the flightTime timeout
 * in FixedUpdate leads to impact, which plays an explode animation if an Animator exists and
 * otherwise destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;


public class BulletEnemyManager : MonoBehaviour
{
    public float speed;

    public int damage;

    public float flightTime;
    private float currentTime;

    public Vector3 targetPlace;

    void Start()
    {

        currentTime = 0;

        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        targetPlace = new Vector3(targetPlace.x, targetPlace.y, 0);
        // From (0,0) toward (3,4), dist normalizes to (0.6,0.8), so speed 10 gives velocity (6,8)
        // and a rotation near 53 degrees; a target equal to the start leaves a zero vector and the
        // bullet stays still.
        Vector3 dist = targetPlace - transform.position;
        
        dist.Normalize();
        
        GetComponent<Rigidbody2D>().velocity = dist*speed;
        

        transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(dist.y, dist.x) * Mathf.Rad2Deg);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        
            if (other.gameObject.GetComponent<HealthCounter>() != null)
            {
                other.gameObject.GetComponent<HealthCounter>().incrementHealth(-damage);
            }
                impact();
        
    }
    void FixedUpdate()
    {
        currentTime += Time.fixedDeltaTime;
        if (currentTime > flightTime)
        {
            impact();
        }

    }

    private void impact()
    {
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        GetComponent<Collider2D>().enabled = false;
        if (GetComponent<Animator>())
        {
            GetComponent<Animator>().SetBool("explode", true);
        }else
        {
            endBullet();
        }
    }
    private void endBullet()
    {
        Destroy(gameObject);
    }
}
