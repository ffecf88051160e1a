using UnityEngine;

public class mLocalPlayerHealthbar : HealthBar {

	[SerializeField]
	GameObject healthTriangle;
	[SerializeField]
	GameObject backgroundTriangle;
	
	public override void scaleBar(float percentage) {
		// Scales only the height of the triangle.
		healthTriangle.transform.localScale = new Vector3(1f, percentage, 0f);
	}

	public override void show(bool on){
		healthTriangle.SetActive(on);
		backgroundTriangle.SetActive(on);
	}
}
