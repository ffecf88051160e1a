using UnityEngine;

public class MedkitThrowingController : MonoBehaviour
{
    [SerializeField] private GameObject medkitPrefab;
    [SerializeField] private Transform throwPlace;
    [SerializeField] private Vector2 throwVelocity;

    /// <summary>
    /// Throws towards the facing side; the player's throw is recorded for its clone.
    /// </summary>
    public void throwKit()
    {
        GameObject medkit = Instantiate(medkitPrefab, throwPlace.position, Quaternion.identity);
        medkit.GetComponent<Rigidbody2D>().velocity = new Vector2(transform.right.x * throwVelocity.x, throwVelocity.y);
        UnitPositionTracker tracker = GetComponent<UnitPositionTracker>();
        if (tracker != null)
            tracker.addAction(unitActions.throwMedkit);
    }
}
