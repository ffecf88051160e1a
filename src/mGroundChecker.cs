/*
 * Reports the unit as grounded while at least one trigger overlap with a layer 16 collider
 * remains.
 */
using UnityEngine;

public class mGroundChecker : MonoBehaviour {

    [SerializeField]
    private int onGroundCount = 0;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.layer == 16)
        {
            // A counter, not a flag, stays correct when one of two overlapping colliders is left.
            onGroundCount++;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == 16)
        {
            onGroundCount--;
        }
    }

    public bool isOnGround()
    {
        if (onGroundCount > 0)
        {
            return true;
        }else
        {
            return false;
        }
    }
}
