using UnityEngine;

/// <summary>
/// The juggling target: the live player picks it up by touching it, clones by replaying the pickup,
/// and the carrier holds it at carryOffset until it is dropped.
/// </summary>
public class FlowerController : MonoBehaviour
{
    public static FlowerController instance;
    public bool pickedByPlayer;
    [SerializeField] private Vector3 carryOffset;
    private GameObject carrier;

    private void Awake()
    {
        instance = this;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (carrier == null && GameController.instance != null && other.gameObject == GameController.instance.player && other.GetComponent<HealthCounter>().health > 0)
        {
            pickUp(other.gameObject);
            pickedByPlayer = true;
            other.GetComponent<UnitPositionTracker>().addAction(unitActions.pickUpJugglingTarget);
        }
    }

    public void PickedByClone(GameObject clone)
    {
        pickUp(clone);
    }

    private void pickUp(GameObject unit)
    {
        carrier = unit;
        transform.SetParent(unit.transform, false);
        transform.localPosition = carryOffset;
    }

    public void drop(GameObject unit)
    {
        if (carrier != unit)
            return;
        carrier = null;
        pickedByPlayer = false;
        transform.SetParent(null, true);
    }
}
