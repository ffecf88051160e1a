/*
 * Network message carrying which side's ready flag changed and its new value, applied through the
 * co-op detail screen's readyChanged.
 */
using UnityEngine;

[System.Serializable]
public class mPlayerReadyRunnableMessage : mNetworkRunnableMessage {
	private bool host;
	private bool ready;
	
	public mPlayerReadyRunnableMessage(bool host,bool ready){
		this.host = host;
		this.ready = ready;
	}
	
	public override void runMessage ()
	{
		mCoopLevelDetailController.instance.readyChanged(host,ready);
	}
}
