using UnityEngine;

public class MultiplayerMachinePicker : MonoBehaviour{

	[SerializeField] private CustomMachine leftMachine;
	[SerializeField] private CustomMachine rightMachine;
	[SerializeField] private Sprite enemyMachineSprite;

	[SerializeField] private Sprite enemyHat, enemyFace, enemyBody;

	public static MultiplayerMachinePicker instance;

	/// <summary>
	/// Editor Reset expects the left machine under child 0 and the right under child 1.
	/// </summary>
	void Reset(){
		leftMachine = transform.GetChild(0).GetComponentInChildren<CustomMachine>();
		rightMachine = transform.GetChild(1).GetComponentInChildren<CustomMachine>();
	}

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Layer 9 and local health authority go to the player's own machine; the other one loses
	/// authority, is recoloured and every ISetEnemy below it is switched to enemy looks.
	/// </summary>
	public void SetMachines(bool playerLeft){
		CustomMachine me = playerLeft ? leftMachine : rightMachine;
		CustomMachine enemy = playerLeft ? rightMachine : leftMachine;

		me.gameObject.layer = 9;
		me.GetComponent<MultiplayerPlayerHealthCounter>().setLocalAuthority(true);
		enemy.GetComponent<MultiplayerPlayerHealthCounter>().setLocalAuthority(false);
		enemy.healthBar.color = Color.red;
		enemy.cloneMachine.sprite = enemyMachineSprite;
		enemy.face.sprite = enemyFace;
		enemy.hat.sprite = enemyHat;
		enemy.body.sprite = enemyBody;
		ISetEnemy[] sEs = enemy.GetComponentsInChildren<ISetEnemy>();
		foreach(ISetEnemy s in sEs){
			s.SetAsEnemy();
		}
	}


}
