/*
 * Shows one found player as a card with their display name and a default picture, and hands their
 * PlayFab id to the friend selection when added.
 */
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

public class AddPlayerCardController : MonoBehaviour {

	private UserAccountInfo player;

	[SerializeField]
	private Text nickname;
	[SerializeField]
	private Image profilePicture;
	[SerializeField]
	private Sprite[] defaultProfilePictures;

	public void initialise(UserAccountInfo player){
		gameObject.SetActive(true);
		this.player = player;
		nickname.text = player.TitleInfo.DisplayName;
		setDefaultPicture();
	}

	private void setDefaultPicture(){
		// Seeding with the id's hash gives the same player the same picture within a run; Next
		// excludes its upper bound, so the index stays in range.
		int index = new System.Random(player.PlayFabId.GetHashCode()).Next(0,defaultProfilePictures.Length);
		profilePicture.sprite = defaultProfilePictures[index];
		profilePicture.enabled = true;
	}

	public void add(){
		FriendsSelectionController.instance.addFriend(player.PlayFabId);
	}

	public void finish(){
		Destroy(gameObject);
	}

}
