/*
 * Scales a SoftShadow's offset and blur once at Start by screen height divided by 720.
 */
using UnityEngine;
using UnityEngine.UI;
using OPS.Obfuscator.Attribute;

[RemoveOnCompile]
public class ScalenUIShadow : SoftShadow {

	[SerializeField]
	private float blur;
	[SerializeField]
	private float X;
	[SerializeField]
	private float Y;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();

		// Example: a 1440-pixel-tall screen gives s = 2, doubling X, Y and blur.
		float s = Screen.height / 720f;
		effectDistance = new Vector2(X * s, Y * s);
		blurSpread = (blur * s);
	}

}
