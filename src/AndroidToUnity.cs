/*
 * Handles single-string callbacks from native code and passes them on to RalratiaManager or the
 * log. Gift data goes to the server check, live-login event names are turned into a LoginCode for
 * the manager's login callback, and pause and resume go to the manager's game-state methods.
 */
using UnityEngine;

public class AndroidToUnity : MonoBehaviour
{
    private void Awake()
    {
        // Keeps this object alive across scene loads, so callbacks aimed at it still have a
        // receiver after the first scene is unloaded.
        DontDestroyOnLoad(base.gameObject);
    }
    public void onGetGift(string arg)
    {
        TorchLogger.Log("onGetGift JSON Data : \"" + arg);
        RalratiaManager.Instance.SendGiftCheckToServer(arg);
    }
    public void onGetGiftFailed(string arg)
    {
        TorchLogger.Log("onGetGiftFailed arg : \"" + arg);
    }
    private void RalratiaLiveOnEvent(string arg)
    {
        TorchLogger.Log("RalratiaLiveOnEvent arg : \"" + arg);

        // Starts at LIVE_EVENT_LOGIN_FAIL, so any string not matched below, including an empty or
        // unknown one, is reported as a failure.
        RalratiaManager.LoginCode code = RalratiaManager.LoginCode.LIVE_EVENT_LOGIN_FAIL;
        if (arg == "LIVE_EVENT_LOGIN_START")
        {
            code = RalratiaManager.LoginCode.LIVE_EVENT_LOGIN_START;
        }
        else if (arg == "LIVE_EVENT_LOGIN_SUCCESS")
        {
            code = RalratiaManager.LoginCode.LIVE_EVENT_LOGIN_SUCCESS;
        }
        else if (arg == "LIVE_PHONEBOOK_PROCESS_END")
        {
            code = RalratiaManager.LoginCode.LIVE_PHONEBOOK_PROCESS_END;
        }
        else if (arg == "LIVE_EVENT_LOGIN_FAIL")
        {
            code = RalratiaManager.LoginCode.LIVE_EVENT_LOGIN_FAIL;
        }
        else if (arg == "LIVE_EVENT_LOGIN_CANCEL")
        {
            code = RalratiaManager.LoginCode.LIVE_EVENT_LOGIN_CANCEL;
        }

        // Throws if RalratiaManager has no login callback set when a native event arrives.
        RalratiaManager.Instance._loginCallback.Invoke(code);
    }
    private void onPause(string arg)
    {
        RalratiaManager.Instance.OnPauseGame();
    }
    /// <summary>
    /// Unlike onResume, this only logs and does not call RalratiaManager.
    /// </summary>
    private void onGameResume(string arg)
    {
        TorchLogger.Log("[onGameResume] arg : \"" + arg);
    }
    private void onResume(string arg)
    {
        RalratiaManager.Instance.OnResumeGame();
    }
}
