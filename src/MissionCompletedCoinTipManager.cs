/*
 * Button handler that opens the coin mission info tip.
 */
using UnityEngine;


public class MissionCompletedCoinTipManager : MonoBehaviour {

	public void clicked (){
		TipsManager.instance.showCoinsMissionInfo ();
	}
}
