/*
 * Links a Toggle to its Animator. If marked active, it switches on and fires "selected" before the
 * listener is added, so that first change isn't handled twice. After that, each change fires
 * "selected" or "notselected".
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopSideButtonController : MonoBehaviour {

	[SerializeField]
	private bool active;

	[SerializeField]
	private Material grayScaleMaterial;

	// Use this for initialization
	private void Start () {
		if(active) {
			GetComponent<Toggle>().isOn = true;
			selected(true);
		}
		GetComponent<Toggle>().onValueChanged.AddListener(selected);
	}
	
	private void selected(bool on) {
		GetComponent<Animator>().SetTrigger(on ? "selected" : "notselected");
	}

}
