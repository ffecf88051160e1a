/*
 * Holds a vertical offset for a unit, set in the inspector.
 */
using UnityEngine;

public class UnitHeightOffset : MonoBehaviour
{
    public float yOffset;
}
