/*
 * Shows its Image only while hasAuthority() holds, then destroys its GameObject in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class TESTHOST : mNetworkBehaviour
{
	private void Update()
	{
		GetComponent<Image>().enabled = hasAuthority();

		Destroy(this.gameObject);
	}

	protected override void receiveNetworkMessage(mNetworkBehaviourMessage message)
	{

	}
}
