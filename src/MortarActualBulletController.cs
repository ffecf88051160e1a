/*
 * When the mortar shell first collides, it shows its explosion, hides its sprite, shakes the
 * camera and freezes. Update then counts down endTime and destroys the object.
 */
using UnityEngine;

public class MortarActualBulletController : MonoBehaviour
{
    public GameObject explosion;
    bool ending;
    public float endTime = 3;
    private void OnCollisionEnter2D(Collision2D other)
    {
        explosion.SetActive(true);
        GetComponent<SpriteRenderer>().enabled = false;
        if (GameController.instance != null)
            GameController.instance.cameraShake(0.8f, transform.position);
        // With the collider off and the body kinematic, no further collisions reach this handler
        // and physics stops moving the shell.
        GetComponent<Collider2D>().enabled = false;
        GetComponent<Rigidbody2D>().isKinematic = true;
        ending = true;
    }
    private void Update()
    {
        if (ending)
        {
            endTime -= Time.deltaTime;
            // endTime counts from impact, 3 seconds by default.
            if (endTime < 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
