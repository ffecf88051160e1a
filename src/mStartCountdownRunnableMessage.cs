/*
 * Network message with no data; running it starts the co-op detail screen's countdown.
 */
using UnityEngine;

[System.Serializable]
public class mStartCountdownRunnableMessage : mNetworkRunnableMessage {
	public mStartCountdownRunnableMessage(){
	}
	
	public override void runMessage ()
	{
		mCoopLevelDetailController.instance.startCountdown();
	}
}
