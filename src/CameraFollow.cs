/*
 * Follows a target's x in LateUpdate and pins y to the starting height plus the shake offset,
 * which GameController drives. With no target the camera keeps its own x.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public static CameraFollow instance;

	public GameObject followEntity;
	public float shake;

	private float startY;

	private void Awake()
	{
		instance = this;
		startY = transform.position.y;
	}

	public void setSize(float size)
	{
		GetComponent<Camera>().orthographicSize = size;
	}

	private void LateUpdate()
	{
		float x = followEntity != null ? followEntity.transform.position.x : transform.position.x;
		transform.position = new Vector3(x, startY + shake, transform.position.z);
	}
}
