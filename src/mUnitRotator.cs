/*
 * Tracks facing by the y rotation: 0 for right and 180 for left.
 */
using UnityEngine;

public class mUnitRotator : MonoBehaviour {

    private bool facingRight;

    // Use this for initialization
    void Start()
    {
        // Only an angle of exactly 0 counts as right. An angle of 90, for example, becomes left
        // and snaps to 180.
        if (transform.localEulerAngles.y == 0)
        {
            setFacingRight(true);
        }
        else
        {
            setFacingRight(false);
        }
    }


    public bool isFacingRight()
    {
        return facingRight;
    }

    public void setFacingRight(bool on)
    {
        facingRight = on;
        flip();
        
    }
    

    private void flip()
    {
        // Also resets the x and z rotation to 0.
        if (!facingRight)
        {
            transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

}
