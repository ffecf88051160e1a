using UnityEngine;

/// <summary>
/// The root of a playable unit: the unit object, its UI as the second child, and what the units
/// panel shows.
/// </summary>
public class UnitPackController : MonoBehaviour
{
    public static System.Action<int> onCloneCreated;

    public int unitId;
    public string unitName;
    public int price;
    public Sprite selectImage;
    public GameObject unitObject;
    public GameObject allyPrefab;
    public float OptimalCameraSize;

    private void Start()
    {
        if (GameController.instance != null && onCloneCreated != null)
        {
            onCloneCreated(unitId);
        }
    }
}
