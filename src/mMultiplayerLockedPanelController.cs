/*
 * Sells multiplayer access for unlockPrice coins. With enough money it spends them, marks
 * multiplayer unlocked and opens multiplayer play; otherwise it shows a message and plays an error
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class mMultiplayerLockedPanelController : MonoBehaviour {

	[SerializeField]
	private Text unlockText;
	[SerializeField]
	private Text priceText;
	[SerializeField]
	private int unlockPrice = 50;

	void Start () {
		priceText.text = ""+unlockPrice;
	}
	
	public void unlock(){
		// The exact price is enough: 50 coins buys an unlock priced at 50.
		if(CurrencyManager.GetCurrentMoney()>=unlockPrice){
			CurrencyManager.SpendMoney(unlockPrice);
			Singleton<mSfxManager>.Instance.playClip(mSfxClip.COINS_DROP);
			Singleton<mUserProgressManager>.Instance.setMultiplayerUnlocked(true);
			MainMenuNavigator.instance.GoPlayMulti();
			gameObject.SetActive(false);
		}else{
			unlockText.text = "not enough coins";
			Singleton<mSfxManager>.Instance.playClip(mSfxClip.ERROR,0.4f);
		}
	}
}
