using UnityEngine;

/// <summary>
/// The defended machine's hitbox stays off until the clones start.
/// </summary>
public class DefenderMachineHitboxController : MonoBehaviour
{
    public static DefenderMachineHitboxController instance;

    private void Awake()
    {
        instance = this;
    }

    public void Starting()
    {
        GetComponent<Collider2D>().enabled = true;
    }
}
