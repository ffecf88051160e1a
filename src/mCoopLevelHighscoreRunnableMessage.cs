/*
 * Network message carrying the co-player's stars and clone record; running it shows them on the
 * co-op detail screen through its static instance.
 */
using UnityEngine;

[System.Serializable]
public class mCoopLevelHighscoreRunnableMessage : mNetworkRunnableMessage {
	private int stars, clonesUsed;
	
	public mCoopLevelHighscoreRunnableMessage(int stars, int clonesUsed){
		this.stars = stars;
		this.clonesUsed = clonesUsed;
	}
	
	public override void runMessage ()
	{
		mCoopLevelDetailController.instance.showCoplayerStars(stars);
		mCoopLevelDetailController.instance.showCoplayerCloneRecord(clonesUsed);
	}
}
