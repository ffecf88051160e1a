/*
 * Tracks ground and elevator contact by counting overlapping triggers on layers 8 and 16, with
 * layer 8 also counted as elevator.
 */
using UnityEngine;

public class isOnGroundManager : MonoBehaviour
{
    public bool isOnGround;
    public bool isOnElevator;
    private int groundCount;
    private int elevatorCount;

    private void OnTriggerEnter2D(Collider2D other)
    {
        count(other, 1);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        count(other, -1);
    }

    private void count(Collider2D other, int change)
    {
        if (other.gameObject.layer != 16 && other.gameObject.layer != 8)
            return;
        // Counting enters and exits keeps the flags true while any of several overlapping
        // colliders remains.
        groundCount += change;
        if (other.gameObject.layer == 8)
            elevatorCount += change;
        isOnGround = groundCount > 0;
        isOnElevator = elevatorCount > 0;
    }
}
