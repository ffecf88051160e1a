/*
 * Clone controller that can also turn its juggernaut gun, setting its local Z rotation in degrees.
 */
using UnityEngine;

public class JuggernautCloneController : mCloneController
{
    [SerializeField] private GameObject juggernautGun;
    
    public void setJuggernautGunRotation(float rotation)
    {
        juggernautGun.transform.localRotation = Quaternion.Euler(0, 0, rotation);
    }
}
