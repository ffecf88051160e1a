/*
 * 4.5 seconds after Start, disables the collider and removes the Rigidbody2D.
 */
using UnityEngine;

public class DropItemSleep : MonoBehaviour
{


    private void Start()
    {
        Invoke("sleep", 4.5f);
    }

    private void sleep()
    {
        GetComponent<Collider2D>().enabled = false;
        Destroy(GetComponent<Rigidbody2D>());
    }
}
