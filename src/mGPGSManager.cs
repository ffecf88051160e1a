/*
 * Signs in to Google Play Games at startup and opens one cloud saved game, handing its metadata to
 * mGameSavingManager. If no local save exists, the cloud data is read and, if large enough, loaded
 * to restore it; otherwise listeners are told right away. onGPGSConnected carries the sign-in
 * result and fires once along the path begun in Start: from checkForSave, after a failed open, or
 * after the read finishes.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SceneManagement;

public class mGPGSManager : Singleton<mGPGSManager>
{


    public static Action<bool> onGPGSConnected;

    private const string SAVE_NAME ="sejftgfwaawfejawfawm";

    

    private bool authenticated =false;

    private bool tryingToAccesLostData = false;

    public void initialise()
    {
        mGameSavingManager.Instance.initialise();
    }

    void Start()
    {
       
        PlayGamesClientConfiguration config= new PlayGamesClientConfiguration.Builder()
       .EnableSavedGames().WithInvitationDelegate(mConnectionManager.OnInvitationReceived).Build(); 
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        // The callback goes on to the save check even when sign-in fails.
        Social.localUser.Authenticate((bool success) =>
        {
            authenticated = success;
            Debug.Log("TVOJEMAMA gpgs authenticated " + success) ;

            //when authenticated
            checkForSave();
        });
    }

    private void checkForSave() {

        //if no save found in the phone then find it on the cloud
        if (!mGameSavingManager.Instance.hasLocalSave())
        {

            // Defers the notification to the open and read callbacks.
            tryingToAccesLostData = true;

        }
        else
        {
        //if save found then let everyone know
            if (onGPGSConnected != null)
                onGPGSConnected(authenticated);    
        }

        //let's try to open the save in the cloud
        OpenSavedGame();

    }

    public string getAuthCode()
    {
        return PlayGamesPlatform.Instance.GetServerAuthCode();
    }

    public void OpenSavedGame()
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        // Conflicting cloud copies are resolved by keeping the one with the longest playtime.
        savedGameClient.OpenWithAutomaticConflictResolution(SAVE_NAME, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpened); 
    }

    // Callback for completion of the operation
    private void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {

       
        if (status == SavedGameRequestStatus.Success)
        {
            mGameSavingManager.Instance.setCurrentSave(game);
         
        }
        else
        {
            // A failed open clears the current save, so mGameSavingManager is left without cloud
            // metadata.
            mGameSavingManager.Instance.setCurrentSave(null);
        }


        if (tryingToAccesLostData)
        {
            if (status == SavedGameRequestStatus.Success)
            {
                // Cleared before reading, so a later OnSavedGameOpened does not read again.
                tryingToAccesLostData = false;
                PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, OnSavedGameDataRead);
            }
            else
            {

              

                if (onGPGSConnected != null)
                    onGPGSConnected(authenticated);
            }
        }
    }




    public void OnSavedGameDataRead(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, byte[] data)
    {
        

  

        // Payloads of 50 bytes or fewer are not loaded, yet listeners are still notified.
        if (status == SavedGameRequestStatus.Success&&data.Length>50)
        {
            mGameSavingManager.Instance.loadSave(data);
        }

        if (onGPGSConnected != null)
            onGPGSConnected(authenticated);
    }

}
