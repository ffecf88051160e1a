/*
 * Clone variant with a separate gun whose local z rotation, in degrees, can be set on replay.
 */
using UnityEngine;

public class mJuggernautCloneController : mCloneController {

    [SerializeField]
    private GameObject juggernautGun;

    public void setJuggernautGunRotation(float rotation)
    {
        juggernautGun.transform.localRotation = Quaternion.Euler(0, 0, rotation);
    }
}
