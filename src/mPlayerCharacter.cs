/*
 * Tags a character with its unit id and, on Start, reports that id through onCloneCreated when
 * this side has authority.
 */
using UnityEngine;

public class mPlayerCharacter : mNetworkBehaviour {

    public static System.Action<int> onCloneCreated;

    [SerializeField]
    private int unitId;

    void Start()
    {
        if (hasAuthority() && onCloneCreated != null)
        {
            onCloneCreated(unitId);
        }
    }

    public int getUnitId()
    {
        return unitId;
    }
}
