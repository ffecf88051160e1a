/*
 * Starts the game's service singletons. If a PlayfabManager already exists nothing runs again.
 * Otherwise each manager is initialised and a device-id login is made, with its result ignored.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{
	void Awake()
	{
		if (FindObjectOfType<PlayfabManager>() != null)
			return;

		Singleton<AdsManager>.Instance.initialise();
		Singleton<AnticheatingManager>.Instance.initialise();
		Singleton<PlayfabManager>.Instance.initialise();
		Singleton<PlayfabManager>.Instance.loginWithDevice(SystemInfo.deviceUniqueIdentifier, (success, error) => { });
		Singleton<mQuestsManager>.Instance.initialise();
		Singleton<ABTestingManager>.Instance.initialise();
		Singleton<mGPGSManager>.Instance.initialise();
		Singleton<GameCenterManager>.Instance.initialise();
		Singleton<ChartboostManager>.Instance.initialise();
		Singleton<mUserProgressManager>.Instance.init();
	}
}
