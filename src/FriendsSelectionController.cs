/*
 * Friend picker panel. It lists the cached friends as buttons cloned from a template and
 * re-renders whenever AccountManager reports a refresh. It also lets the player search for
 * accounts and add them as friends. Picking a card stores the friend and hides the panel. exit
 * then passes selectedFriend to selectionCallback, or null if no card was picked.
 */
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

public class FriendsSelectionController : mPanelNavigator
{
    public static FriendsSelectionController instance;
    public static System.Action<FriendInfo> selectionCallback;

    [SerializeField]
    private Button friendTemplate;
    [SerializeField]
    private AddPlayerCardController playerTemplate;
    [SerializeField]
    private InputField searchInput;
    [SerializeField]
    private GameObject notFoundText;

    private List<GameObject> renderedFriends = new List<GameObject>();
    private FriendInfo selectedFriend;

    private void Awake()
    {
        instance = this;
    }

    protected override void Start()
    {
        base.Start();

        // Subscribing before the refresh means its callback is caught. Rendering first shows the
        // cached list at once.
        AccountManager.onFriendsActualised += renderFriends;
        renderFriends();
        Singleton<AccountManager>.Instance.actualiseFriends();
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps the static event from calling into a destroyed panel.
        AccountManager.onFriendsActualised -= renderFriends;
    }

    private void renderFriends()
    {
        // Old cards are destroyed before the rebuild, so repeated refreshes do not duplicate them.
        foreach (GameObject go in renderedFriends)
        {
            Destroy(go);
        }
        renderedFriends = new List<GameObject>();
        // The template stays hidden; only its clones are shown.
        friendTemplate.gameObject.SetActive(false);
        foreach (FriendInfo friend in Singleton<AccountManager>.Instance.getFriends())
        {
            Button card = Instantiate(friendTemplate, friendTemplate.transform.parent);
            card.gameObject.SetActive(true);
            card.GetComponentInChildren<Text>().text = friend.TitleDisplayName;
            // Each card's listener captures its own friend.
            FriendInfo cardFriend = friend;
            card.onClick.AddListener(() => select(cardFriend));
            renderedFriends.Add(card.gameObject);
        }
    }

    public void search()
    {
        notFoundText.SetActive(false);
        Singleton<PlayfabManager>.Instance.findPlayers(searchInput.text, playerFound);
    }

    private void playerFound(UserAccountInfo player)
    {
        if (player == null)
        {
            notFoundText.SetActive(true);
            return;
        }
        // Each player found adds another card; earlier search results are not removed here.
        Instantiate(playerTemplate, playerTemplate.transform.parent).initialise(player);
    }

    public void addFriend(string playFabId)
    {
        Singleton<PlayfabManager>.Instance.addFriend(playFabId, added => {
            if (added)
            {
                // A successful add triggers a refresh, which re-renders the list through
                // onFriendsActualised.
                Singleton<AccountManager>.Instance.actualiseFriends();
            }
        });
    }

    private void select(FriendInfo friend)
    {
        selectedFriend = friend;
        hide();
    }

    protected override void exit()
    {
        base.exit();

        if (selectionCallback != null)
            selectionCallback(selectedFriend);
    }
}
