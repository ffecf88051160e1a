/*
 * Win rule for a machine-destroying match. Destroying the enemy machine marks the game won at
 * once, and win runs 1.5 seconds later. The won flag lets it report to MultiplayerGameController
 * only once.
 */
using UnityEngine;

public class MultiplayerVictoryConditions : VictoryConditions {

	public override void enemyCloningMachineDestroyed(){
		MainGameController.instance.SetAlreadyWon();
		Invoke("win", 1.5f);
	}

	public override void RoundAwake(){

	}

	protected override void OnDestroy(){

	}

	protected override void init(){
		type = mCoopLevelSettings.LevelType.DESTROY_MACHINE;
	}

	protected override void win(){
		if (won){
			return;
		}
		won = true;
		MultiplayerGameController.GetInstance().OnGameWon();
	}

}
