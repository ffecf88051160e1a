// Stand-in for the SoftShadow UI effect: the shadow's offset and blur, kept as state.
using UnityEngine;

public class SoftShadow : MonoBehaviour
{
	public Vector2 effectDistance;
	public float blurSpread;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}
}
