/*
 * Applies jetpack thrust while SoldierMovement reports jumping. The upward force starts at
 * maxForce, shrinks as upward speed grows and drops to zero above the camera's top edge. The
 * particle emission rate follows the applied force.
 */
using UnityEngine;

public class SoldierFlyManager : MonoBehaviour
{
    private SoldierMovement movement;
    public ParticleSystem effect;
    public float maxForce = 40;
    public float emission = 40;

    // Start is called before the first frame update
    void Start()
    {
        movement = GetComponent<SoldierMovement>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (movement.jumping)
        {
            float addedForce = maxForce;
            if (GetComponent<Rigidbody2D>().velocity.y > 0)
            {
                // Only upward speed reduces the force. Example: maxForce 40 at vy 4 gives 20; at
                // vy 12 it gives 10.
                addedForce = addedForce / ((GetComponent<Rigidbody2D>().velocity.y / 4) + 1);
            }
            // Above the camera's top edge (its y plus orthographicSize), no thrust is added.
            if (transform.position.y > CameraFollow.instance.gameObject.GetComponent<Camera>().orthographicSize + CameraFollow.instance.gameObject.transform.position.y)
            {
                addedForce = 0;
            }
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0, addedForce));
            var em = effect.emission;
            // The rate scales with force. Example: with emission 40 and full force 40 the rate is
            // 600, and at force 20 it is 300.
            em.rate = new ParticleSystem.MinMaxCurve { constantMax = (emission / maxForce) * addedForce * 15  };
        }
        else
        {
            var em = effect.emission;
            // When not jumping, the rate goes back to the plain emission value.
            em.rate = new ParticleSystem.MinMaxCurve { constantMax = emission };
        }
    }
}
