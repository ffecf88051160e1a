/*
 * Gates entry to multiplayer on a version check started in Start. The outcome becomes an animator
 * state for a stopped, offline or outdated build. Otherwise the code makes sure an account exists
 * and a connection is open before showing the nickname panel. checkOnlineVersion ends by yielding
 * its result: -1 when the response contains the stopped marker, 0 on an error, timeout or
 * unparsable text, or else the parsed version code. getLatestVersioncode drives it and passes that
 * value on.
 */
using System;
using System.Collections;
using UnityEngine;

public class mMultiplayerVersionChecker : MonoBehaviour
{
    private const string VERSION_URL = "http://versions.example/api/clonearmies/mpversion";
    private const string STOPPED_CODE = "mpstopped";
    /// <summary>
    /// Seconds of real time allowed for the download before it counts as a timeout.
    /// </summary>
    private const float TIMEOUT = 4;

    [SerializeField]
    private mNicknamePanelController nicknamePanel;
    [SerializeField]
    private LoginDialogController loginDialog;
    
    private void Start()
    {
        StartCoroutine(getLatestVersioncode(processVersionResult));
    }

    private void processVersionResult(int latestVersion)
    {
        // The branches follow checkOnlineVersion's result codes. A server version above this
        // build's configured code marks the build as outdated.
        if (latestVersion == -1)
        {
            GetComponent<Animator>().SetBool("stopped", true);
        }
        else if (latestVersion == 0)
        {
            GetComponent<Animator>().SetBool("notconnected", true);
        }
        else if (latestVersion > mMultiplayerVersionSettings.getSettings().versionCode)
        {
            GetComponent<Animator>().SetBool("outdated", true);
        }
        else if (!Singleton<AccountManager>.Instance.isUserLoggedIn())
        {
            // Without a logged-in account, an account is created and the same result is processed
            // again, which then reaches proceed.
            StartCoroutine(createAccount(latestVersion));
        }
        else
        {
            StartCoroutine(proceed());
        }
    }

    private IEnumerator createAccount(int latestVersion)
    {
        yield return loginDialog.createAccount();
        // Polls every half second of unscaled time until the manager reports that it is ready.
        while (!Singleton<PlayfabManager>.Instance.isLoggedInAndReady())
        {
            yield return new WaitForSecondsRealtime(0.5f);
        }
        processVersionResult(latestVersion);
    }

    private IEnumerator proceed()
    {
        if (!ConnectionController.getInstance().isConnected())
        {
            bool connected = false;
            // The callback only sets a local flag that the loop checks every 0.2 seconds, and
            // there is no timeout on this wait.
            ConnectionController.getInstance().connect(()=>connected = true);
            while (!connected)
            {
                yield return new WaitForSecondsRealtime(0.2f);
            }
        }
        
        GetComponent<Animator>().SetBool("out", true);
        nicknamePanel.initialise();
    }
    
    private IEnumerator getLatestVersioncode(Action<int> resultReceived)
    {
        IEnumerator downloadRoutine = checkOnlineVersion();
        while (downloadRoutine.MoveNext())
        {
            yield return downloadRoutine;
        }
        
        // The last value the routine yielded is read from Current and used as the result code.
        resultReceived((int) downloadRoutine.Current);
    }

    //Do not use - it blocks main thread
    public int getLatestVersionInfo()
    {
        IEnumerator downloadRoutine = checkOnlineVersion();
        while (downloadRoutine.MoveNext())
        {
            //Blocking thread
        }
        
        return (int) downloadRoutine.Current;
    }

    public static IEnumerator checkOnlineVersion()
    {
        // A configured URL takes precedence, and the built-in constant is used only when that
        // setting is null.
        WWW w = new WWW(mMultiplayerVersionSettings.getSettings().versionUrl ?? VERSION_URL);

        bool timedOut = false;
        float startTime = Time.realtimeSinceStartup;
        while (!w.isDone)
        {
            if (Time.realtimeSinceStartup > startTime + TIMEOUT)
            {
                timedOut = true;
                break;
            }
            // Yields null once per frame while waiting, before any result code is yielded.
            yield return null;
        }

        if (w.error != null || timedOut)
        {
            yield return 0;
        }
        else
        {
            int version = 0;

            // The stopped marker is checked before parsing, so a response that contains it gives
            // -1 even if it also holds digits.
            if (w.text.Contains(STOPPED_CODE))
            {
                yield return -1;
            }
            else
            {
                try
                {
                    // Surrounding whitespace is trimmed first. Text that fails to parse leaves
                    // version at 0, the same code as a failed request.
                    version = int.Parse(w.text.Trim());
                }
                catch (Exception)
                {
                    Debug.Log("unable to parse version code");
                }

                yield return version;
            }
        }
    }

    public void hidePanel()
    {
        gameObject.SetActive(false);
    }
}
