/*
 * On Awake, pre-simulates the particle system for initTime seconds, then plays it.
 */
using UnityEngine;

public class CloningMachineStartConfig : MonoBehaviour
{
    public float initTime;
    public ParticleSystem PE;
    private void Awake()
    {
        PE.Simulate(initTime);
        PE.Play();
    }
}
