/*
 * Drives a replayed copy of a unit: the record classes call its methods to set animator
 * parameters, move it, flip it through its mUnitRotator and kill it. The animator and rotator are
 * cached in Awake, so both must be on the same object.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class mCloneController : MonoBehaviour {


    private Animator animator;
    private mUnitRotator rotator;

    private Vector3 position;

    // Use this for initialization
    void Awake() {
        animator = GetComponent<Animator>();
        rotator = GetComponent<mUnitRotator>();
    }
	
    public void setAnimTrigger(string name)
    {
        animator.SetTrigger(name);
    }

    public void setAnimFloat(string name, float value)
    {
        animator.SetFloat(name, value);
    }

    public void setAnimBool(string name, bool value)
    {
        animator.SetBool(name, value);
    }

    public void updatePosition(float x, float y)
    {
        position.x = x;
        position.y = y;
        // z stays 0, since only x and y of this field are ever written.
        transform.position = position;
    }

    public void dieFinal()
    {
        GetComponent<Collider2D>().enabled = false;

    }

    public void die()
    {
        foreach (Collider2D collider in GetComponents<Collider2D>())
        {
            collider.enabled = false;
        }
        foreach (mDieable dieable in GetComponents<mDieable>())
        {
            dieable.die();
        }


    }

    public mUnitRotator getRotator()
    {
        return rotator;
    }
}
