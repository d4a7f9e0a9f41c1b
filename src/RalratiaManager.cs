/*
 * Persistent singleton that forwards game requests to RalratiaBinding: banners shown by fixed ids,
 * local push registration, login, UUID and language queries. Awake publishes the static instance
 * and keeps the object across scene loads. Init must be called separately to send profile and CPI
 * connect data, and SetInitOK sets the flag that IsInited reports. Unity's pause events are routed
 * to OnPauseGame and OnResumeGame, and game data is flushed on pause and on quit.
 */
using UnityEngine;
using PridaRix;

public class RalratiaManager : MonoBehaviour {
	
	GameObject m_GVListener;

	/// <summary>
	/// Set only in Awake, so Instance is null before this component wakes, and each later Awake
	/// overwrites it.
	/// </summary>
	private static RalratiaManager _instance = null;
	public static RalratiaManager Instance
	{
		get
		{
			return _instance;
		}
	}
	
	private const int _fullBannerId1 = 2150;
	private const int _fullBannerId2 = 2151;
	private const int _smallBannerId = 2152;
	
	public string text;
	
	private void Awake()
	{
		_instance = this;
		GameObject.DontDestroyOnLoad(this.transform.gameObject);
		GameObject.DontDestroyOnLoad(this);
	}

	public void Init()
	{
		RalratiaBinding.sendProfileData(RalratiaBinding.GVCHostType.AWC_Host);
		RalratiaBinding.sendCPIConnect();
	}
	
	private bool _inited = false;
	public bool IsInited() {
		return _inited;
	}
	public void SetInitOK() {
		_inited = true;
	}
	
	public void ShowLiveButton(bool isShow)
	{
	}
	public void ShowOfferButton(bool isShow)
	{
	}

	/// <summary>
	/// Passing false does nothing here; only the partial banner tracks shown state and frees its
	/// id.
	/// </summary>
	public void ShowFullBanner_1(bool isShow)
	{
		if( isShow )
		{
            RalratiaBinding.loadBannerID(_fullBannerId1.ToString());
            RalratiaBinding.showBannerID(_fullBannerId1.ToString());
		}
    }

    public void ShowFullBanner_2(bool isShow)
    {
		if( isShow )
		{
            RalratiaBinding.loadBannerID(_fullBannerId2.ToString());
            RalratiaBinding.showBannerID(_fullBannerId2.ToString());
		}
    }
	
	/// <summary>
	/// Lets hiding call freeBannerID only after a show, so hiding twice in a row frees once.
	/// </summary>
	bool _isSmallBannderId1Showed = false;
	public void ShowPartialBanner(bool isShow)
	{
		if( isShow )
		{
			RalratiaBinding.loadBannerID(_smallBannerId.ToString());
			RalratiaBinding.showBannerID(_smallBannerId.ToString());
			_isSmallBannderId1Showed = true;
		}
		else
		{
			if( _isSmallBannderId1Showed )
			{
				RalratiaBinding.freeBannerID(_smallBannerId.ToString());
			}
			_isSmallBannderId1Showed = false;
		}
	}

	public bool IsSetPushNotification()
	{
		return false;
	}

	public void SetPushNotification(bool isSet)
	{
	}

	public void SetLocalPushNotification(int pushId, string title, string sender, string message, string callbackURL = " ", int seconds = 10)
	{
		// Negative seconds are clamped before the uint cast, so -5 becomes 0; title, sender and
		// callbackURL are not passed to the binding.
		RalratiaBinding.registerLocalPush(message, (uint)((seconds >= 0)?seconds:0), pushId.ToString());
	}
	
	public enum LoginCode
	{
		LIVE_EVENT_LOGIN_START,
		LIVE_EVENT_LOGIN_SUCCESS,
		LIVE_PHONEBOOK_PROCESS_END,
		LIVE_EVENT_LOGIN_FAIL,
		LIVE_EVENT_LOGIN_CANCEL
	}

	public delegate void OnLoginAns(LoginCode code);
	/// <summary>
	/// Each RequestLiveLogin call replaces any earlier callback.
	/// </summary>
	public OnLoginAns _loginCallback;

	public bool IsLiveLogined()
	{
		return RalratiaBinding.IsLogined();
	}

	public void RequestLiveLogin(OnLoginAns callback)
	{
		_loginCallback = callback;
		RalratiaBinding.RequestLogin();
	}
	
	/// <summary>
	/// Returns an empty string, never null, when not logged in or when the binding has no id.
	/// </summary>
	public string GetLoginId()
	{
		if(IsLiveLogined() == true)
		{
			string liveId = RalratiaBinding.GetLiveID();
			if(liveId == null)
				return string.Empty;
			return liveId;
		}
		
		return string.Empty;
	}
	
	public void RequestGift()
	{
	}
	
	public void SendGiftCheckToServer(string jsonData)
	{
		ShopClient.Instance.SendCheckGiftReq(jsonData);
	}

	public string GetUUID()
	{
		// A null from the binding becomes "0", so callers always get a non-null string.
		string uuid = RalratiaBinding.getUUID();
		if(uuid == null)
			return "0";
		return uuid;
	}

	public string GetUDID()
	{
		return "0";
	}

	public string GetMAC()
	{
		return "0";
	}

	public string GetPhoneNumber()
	{
		return "0";
	}

	public bool IsCPIOfferWallEnabled()
	{
		return false;
	}

	public void ShowCPIOfferScreen()
	{
	}
	
	public string GetDeviceLanguage()
	{
        string lang = RalratiaBinding.getCurrentLanguage();
        return lang;
	}

	/// <summary>
	/// Outside the menu phase, flushes data and opens the pause menu only if the local player and
	/// its controller exist; the audio pause and the prefab unload run in every case.
	/// </summary>
	public void OnPauseGame() {
		if (!JDConfig.Instance._menuPhase) {
			Transform local = ObjectManager.Instance.GetLocalPC();
			if (null != local) {
				TorchPCLocalController pc = local.GetComponent<TorchPCLocalController>();
				if (null != pc) {
					JDGameData.Flush();
					pc.PopupPauseMenu();
				}
			}
		}
		AudioManager.Instance.Pause();
		TorchRaceContext.Instance.UnloadAllPrefab();

		
		TorchLogger.Log("[onPause]");
	}
	public void OnResumeGame() {
		TorchLogger.Log("[onResume]");
		AudioManager.Instance.Resume();
	}
	/// <summary>
	/// Unity passes true when the app is paused and false when it resumes.
	/// </summary>
	void OnApplicationPause(bool flag) {
		TorchLogger.LogWarning("[OnApplicationPause] " + flag);
		if(flag)
			OnPauseGame();
		else
			OnResumeGame();
	}

	void OnApplicationQuit() {
		TorchLogger.LogWarning("[OnApplicationQuit]");
		
		// Flushes game data on quit, as OnPauseGame does during play.
		JDGameData.Flush();
	}
}
