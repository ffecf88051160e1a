/*
 * Clamps the object's x to the range given to setBounds on each physics step. Before setBounds is
 * called the range spans every float, so x is left as it is.
 */
using UnityEngine;

public class BaseMovement : MonoBehaviour, IBaseMovement
{
    private float minX = float.MinValue;
    private float maxX = float.MaxValue;

    public void setBounds(float minX, float maxX)
    {
        this.minX = minX;
        this.maxX = maxX;
    }

    void FixedUpdate()
    {
        Vector3 position = transform.position;
        transform.position = new Vector3(Mathf.Clamp(position.x, minX, maxX), position.y, position.z);
    }
}
