/*
 * Moves an object up and down between YMin and YMax in a loop, reversing once its position passes
 * a bound. The speed depends on where it is in the range: fastest at the midpoint and slowest near
 * either end. z is reset to 0 on every move.
 */
using UnityEngine;

public class SoldierEnemyFlyManager : MonoBehaviour
{
    public float YMin;
    public float YMax;
    public float YSpeed;

    bool goingUp = true;
    float YTotalDistance;
    // Start is called before the first frame update
    void Start()
    {
        // The range is computed once in Start. YMax must exceed YMin, or the later division
        // breaks.
        YTotalDistance = YMax - YMin;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        MoveY();
    }

    private void MoveY()
    {
        if(goingUp)
        {
            if(transform.position.y > YMax)
            {
                goingUp = false;
            }
            else
            {
                // The fraction of range left is mapped to a divisor: 0.3 × 8 = 2.4 at the middle
                // and 0.8 × 8 = 6.4 at either end. Example: YSpeed 6 gives 2.5 units/s mid-range
                // and about 0.94 units/s near the bounds.
                float distance = YMax - transform.position.y;
                distance /= YTotalDistance;
                distance = Mathf.Abs(distance - 0.5f) + 0.3f;
                distance *= 8;
                distance = YSpeed / distance * Time.fixedDeltaTime;
                transform.position = new Vector3(transform.position.x, transform.position.y + distance, 0);
                
            }
        }
        else
        {
            if (transform.position.y < YMin)
            {
                goingUp = true;
            }
            else
            {
                // Same curve as the upward branch, measured from YMin.
                float distance = transform.position.y - YMin;
                distance /= YTotalDistance;
                distance = Mathf.Abs(distance - 0.5f) + 0.3f;
                distance *= 8;
                distance = YSpeed / distance * Time.fixedDeltaTime;
                transform.position = new Vector3(transform.position.x, transform.position.y - distance, 0);
            }
        }
    }
}
