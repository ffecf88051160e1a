/*
 * Lists current co-op invitations as cloned cards and rebuilds the list on each new-invitation
 * event while shown. show shrinks the hideObjects to zero scale and subscribes; hide, also reached
 * with Escape, restores their scale and unsubscribes.
 */
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;

public class mInvitationsPanelController : MonoBehaviour {

	public static mInvitationsPanelController instance;

	[SerializeField]
	private GameObject[] hideObjects;
	[SerializeField]
	private mInvitationCardController invitationTemplate;
	[SerializeField]
	private GameObject noInvitationsPanel;

	private List<GameObject> renderedInvitations = new List<GameObject>();

	public void show(){
		instance = this;
		gameObject.SetActive(true);
		mLobbyNavigator.instance.setBackButtonLocked(true);
		foreach(GameObject go in hideObjects){
			go.transform.localScale = new Vector3(0,0,0);
		}
		// Subscribes on each show, paired with the unsubscribe in hide; a second show without a
		// hide would render twice per event.
		mInvitationsManager.onNewInvitation += renderInvitations;
		renderInvitations();
	}

	private void renderInvitations(){
		// Old cards are destroyed first; the null check skips cards already destroyed elsewhere.
		foreach(GameObject go in renderedInvitations){
			if(go!=null){
				Destroy(go);
			}
		}
		renderedInvitations = new List<GameObject>();
		// The template stays hidden; only the clones show, each one activating itself in setup.
		invitationTemplate.gameObject.SetActive(false);
		foreach(Invitation invite in Singleton<mInvitationsManager>.Instance.getCurrentInvitations()){
			GameObject cha = Instantiate(invitationTemplate.gameObject);
			cha.transform.SetParent(invitationTemplate.transform.parent,false);
			cha.GetComponent<mInvitationCardController>().setup(invite);
			renderedInvitations.Add(cha);
		}
		if(renderedInvitations.Count>0){
			noInvitationsPanel.SetActive(false);
		}else{
			noInvitationsPanel.SetActive(true);
		}
	}

	public void hide(){
		gameObject.SetActive(false);
		mLobbyNavigator.instance.setBackButtonLocked(false);
		foreach(GameObject go in hideObjects){
			go.transform.localScale = new Vector3(1,1,1);
		}
		mInvitationsManager.onNewInvitation -= renderInvitations;
	}

	private void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			hide();
		}
	}
}
