/*
 * Shows co-op star progress once at Start, truncated, so 0.456 becomes 45%.
 */
using UnityEngine;
using UnityEngine.UI;

public class mCoopProgressPercentageTextController : MonoBehaviour {
	
	void Start () {
		GetComponent<Text>().text = ""+(int)(mCoopLevelsProgressManager.getCoopLevelsPercentageProgress()*100)+"%";
	}
}
