/*
 * Runs the menu scene. It builds a name-to-MenuContext table from the inspector list, creates menu
 * prefabs when they are needed, and keeps a navigation stack. ChangeMenu hides and pushes the
 * current menu; MenuBack destroys the current menu and restores the previous one, or asks to quit
 * when the stack is empty. Start picks the opening menu from JDConfig._menuName and the tutorial
 * state and reports save-data errors. Static helpers spawn, equip and place the local player
 * character and choose which camera draws it, while EnterGameScene, RetryGameScene and
 * BackToMainMenu move between the menu and the gameplay scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using obritia.Shop;
using obritia.Game;
using PridaRix;

public class MenuManager : MonoBehaviour
{
	/// <summary>
	/// Filled in the inspector. Awake indexes these entries by _menuName, so two entries with the
	/// same name make Dictionary.Add throw.
	/// </summary>
	public MenuContext[] _menus;	
	public GameObject _backBoard;
	public GameObject _env3DBackGround;
	public UIButton _btnShop;
	public UIButton _btnInven;
	public UIButton _btnSkill;
	public UIButton _btnChatting;
	public GameObject _chatDialog;
	public GameNoticeDialog _noticeDialog;
	public GameObject _backButton;
	public GoldGemBPController _goldGemBPController;
	public GameObject _popupSel;
	
	ChatController _chatController;
	/// <summary>
	/// The menu shown now; it stays null until the first ChangeMenu call.
	/// </summary>
	MenuContext _curMenu = null;
	Dictionary<string, MenuContext> _menuTable = new Dictionary<string, MenuContext>();
	/// <summary>
	/// Static, so one exit dialog is created and then reused by every later MenuBack at the root.
	/// </summary>
	static ModalDialogController _dialogExitConfirm = null;
	
	/// <summary>
	/// Menus left behind by ChangeMenu are kept alive but inactive; the back button is shown while
	/// this stack has entries.
	/// </summary>
	Stack<MenuContext> _naviStack = new Stack<MenuContext>();
	Vector3 _tempPos = Vector3.zero;
	
	// Instance var
	static MenuManager _instance = null;
	/// <summary>
	/// Lazy lookup: if Awake has not run yet, the scene is searched; the result is null when no
	/// MenuManager exists.
	/// </summary>
	public static MenuManager Instance
    {
        get
		{
            if (null == _instance)
			{
                _instance = (MenuManager)FindObjectOfType(typeof(MenuManager));
				
				if (null == _instance)
				{
					return null;
				}
			}
			
            return _instance;
        }
    }

	void Awake()
	{
		// Assigned before the config check, so Instance resolves even when the scene is about to
		// be replaced.
		_instance = this;

		if (null == JDConfig.Instance) 
		{
			// A missing config singleton means the start scene has not run, so that scene is
			// loaded instead.
			Application.LoadLevel("JawDropper_Start");
			return;
		}
		
		JDConfig.Instance._menuPhase = true;
		TorchItemQuestHelper.UpdateItemQuest_DailyPlay((int)JDGameData.LastRunDate);
		
		MenuContext c;
		for (int i = 0; i < _menus.Length; i++)
		{
			c = _menus[i];
			_menuTable.Add(c._menuName, c);
		}
		
		Transform nms = UnityUtil.FindChild(transform, "UI_NoticeMessage");
		nms.gameObject.SetActiveRecursively(true);
	}

	void DecreaseLightQualityForLowEnd()
	{
		// Only the Low quality setting changes any lights.
		bool isLowQuality = (TorchQualitySetting.Quality.Low == TorchQualitySetting.Instance.GetCurrSetting()) ? true : false;

		if (isLowQuality)
		{
			GameObject[] lights = GameObject.FindGameObjectsWithTag("bg_lightdeco");
			for (int i=0; i<lights.Length; ++i)
			{
				Light light = lights[i].GetComponent<Light>();
				
				// Decorative lights are kept but drawn per-vertex, which is cheaper.
				if (null != light)
					light.renderMode = LightRenderMode.ForceVertex;
			}

			GameObject[] highEnds = GameObject.FindGameObjectsWithTag("highEndDeco");
			for (int i=0; i<highEnds.Length; ++i)
			{
				Light light = highEnds[i].GetComponent<Light>();
				
				// Lights tagged as high-end decoration are switched off completely.
				if (null != light)
					light.enabled = false;
			}
		}
	}
	
	void Start()
	{
		// Runs before the config check, so the light reduction also happens when setup is skipped.
		DecreaseLightQualityForLowEnd();
	
		if (null == JDConfig.Instance) 
		{
			return;
		}

		if (0 < JDGameData.GetCharCount())
		{
			// No saved selection: slots 1 to 3 are scanned and the first occupied one is selected.
			if (0 == JDGameData.GetSelectedSlotNo())
			{
				// Select the first character in the list.
				for (uint i = 1; i <= 3; i++)
				{
					if (null != JDGameData.GetCharData(i))
					{
						JDGameData.SelectChar(i);
						break;
					}
				}
			}
			
			if (JDGameData.GetSelectedSlotNo() > 0)
			{
				// The character is spawned only if a slot ended up selected.
				CreateLocalPC(JDGameData.GetSelCharClassType());
			}
		}
		else if (JDGameData.TutorialPhase.e_CharCreate == JDGameData.GetTutorialPhase())
		{
			// With no characters and the tutorial at character creation, main and char are pushed
			// first, so Back from charcreate returns through them.
			ChangeMenu("main");
			ChangeMenu("char");
			CharMenuController.Instance.SelectedSlotNo = 1;
			ChangeMenu("charcreate");

			return;
		}
		
		string menuName = JDConfig.Instance._menuName;
		// Restoring a menu pushes helper menus beneath it so Back leads somewhere sensible.
		// Example: "lobby" gives main, roomlist, lobby, and two Backs reach main; "shop" gives
		// main, stage, shop. An empty name pushes nothing extra and instantiateMenu shows main.
		if (menuName != string.Empty && menuName != "main")
		{
			ChangeMenu("main");
		}		
		
		if (menuName == "lobby")
		{
			ChangeMenu("roomlist");
		}
		else if (menuName == "shop")
		{
			ChangeMenu("stage");
		}
		ChangeMenu(menuName);
		
		// Frees assets left over from the scene that was just unloaded.
		Resources.UnloadUnusedAssets();

		AudioManager.Instance.ApplySettings();

		// Caps the menu at 20 frames per second.
		Application.targetFrameRate = 20;	
		
		if (JDGameData.GameDataError.e_OK != JDGameData.GetGameDataError())
		{
			ModalDialogController dialogc = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform);
			// The dialog title adds the numeric error code to the localized word.
			dialogc._btnBackground.Text = TorchStringTable.Instance.GetString("error") + " #" + ((int)JDGameData.GetGameDataError()).ToString();
			dialogc._textMessage.Text = TorchStringTable.Instance.GetString("savefile_currupted");
			dialogc._btnOK.Text = TorchStringTable.Instance.GetString("ok");
			dialogc._flag = ModalDialogController.MB_OK;
			dialogc.Show();
			
			// The code is sent to the log first and only then cleared, so each error shows its
			// dialog once.
			ShopClient.Instance.SendLogReq((uint)JDGameData.GetGameDataError());
			
			// Reset error
			JDGameData.SetGameDataError(JDGameData.GameDataError.e_OK);
		}
	}
	
	void OnEnable()
	{
		if (null == JDConfig.Instance) 
		{
			return;
		}

		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		
		UpdateTextUI();
		
		// The chat controller is looked up again on each enable.
		_chatController = _chatDialog.transform.GetComponent<ChatController>();

		// The notice is skipped during the character-creation tutorial step.
		if (JDGameData.TutorialPhase.e_CharCreate != JDGameData.GetTutorialPhase())
		{
			_noticeDialog.ShowNotice();
		}
	}
	
	public void UpdateTextUI()
	{
		_btnShop.Text		= TorchStringTable.Instance.GetString("shop");
		_btnInven.Text		= TorchStringTable.Instance.GetString("inventory");
		
		_btnSkill.Text		= TorchStringTable.Instance.GetString("skill");
		_btnChatting.Text	= TorchStringTable.Instance.GetString("chat");

		// A local variable, despite its underscore name; the text is set only when the back object
		// has a UIButton.
		UIButton _btnBack	= _backButton.GetComponent<UIButton>();
		if (null != _btnBack)
		{
			_btnBack.Text	= TorchStringTable.Instance.GetString("back");
		}
	}
	
	public void Toggle3DBackGround(bool isOn)
	{
		if (null != _env3DBackGround)
		{
			// The 3D environment and the flat backboard are always toggled opposite to each other.
			_env3DBackGround.SetActiveRecursively(isOn);
		}
		
		if (null != _backBoard)
		{
			_backBoard.SetActiveRecursively(!isOn);
		}

		// Main menu only
		if (isOn)
		{
			DecreaseLightQualityForLowEnd();
		}
	}
	
	//----------------------------------------------
	// Util
	//
	public bool SelectFirstCharacter()
	{
		// Returns whether any slot is selected after the scan. If no slot has data, an earlier
		// selection can still make it return true.
		for (uint i = 1; i <= 3; i++)
		{
			if (null != JDGameData.GetCharData(i))
			{
				JDGameData.SelectChar(i);
				break;
			}
		}
		
		if (JDGameData.GetSelectedSlotNo() > 0)
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// An empty name maps to "main"; a name not in the table makes the dictionary throw. The prefab
	/// is cached in the context, and an existing instance is reused, which is how a pushed menu
	/// comes back.
	/// </summary>
	MenuContext instantiateMenu(string menuName)
	{
		MenuContext mc = null;
		if (menuName == string.Empty)
		{
			mc = _menuTable["main"];
		}
		else
		{
			mc = _menuTable[menuName];
		}
		
		if (null == mc._prefab)
		{
			mc._prefab = Resources.Load(mc._prefabName) as GameObject;
		}
		
		if (null == mc._obj)
		{
			mc._obj = Instantiate(mc._prefab) as GameObject;
		}
		
		mc._obj.transform.parent = transform;
		mc._obj.transform.localRotation = Quaternion.identity;
		// Each menu sits 50.1 units ahead along this object's forward axis.
		mc._obj.transform.localPosition = Vector3.forward * 50.1f;
		
		// hopefully call components' PositionOnScreen()
		mc._obj.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		
		return mc;
	}
	
	void OnClickBackButton(Transform topMostCtrl)
	{
		// Back input is handled only when the top-most control is the current menu or none is
		// given; other controls are ignored.
		if (topMostCtrl == _curMenu._obj.transform || null == topMostCtrl)
		{
			MenuBack();
			
			UIManager.instance.RemoveTopMostCtrl(topMostCtrl);
		}
	}
	
	public void ChangeMenu(string menuName, bool pushCurMenu = true)
	{
		// Storing the name in JDConfig lets Start restore this menu after the menu scene is loaded
		// again.
		JDConfig.Instance._menuName = menuName;
		JDConfig.Instance._menuPhase = true;
		
		if (pushCurMenu)
		{
			if (null != _curMenu)
			{
				// The menu is deactivated, not destroyed, so its state survives until MenuBack
				// shows it again.
				_curMenu._obj.SetActiveRecursively(false);
				_naviStack.Push(_curMenu);
				_backButton.SetActiveRecursively(true);
			}
		}
		else
		{
			Object.Destroy(_curMenu._obj);
		}
		
		_curMenu = instantiateMenu(menuName);
		
		// set top most UI controller
		UIManager.instance.SetTopMostCtrl(_curMenu._obj.transform, OnClickBackButton);
	}
	
	public bool IsInMainMenu()
	{
		// The comparison is by reference against the table entry; the table must hold a menu with
		// this name, or the lookup throws.
		if (_menuTable["main"] == _curMenu)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsInRoomListMenu()
	{
		if (_menuTable["roomlist"] == _curMenu)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsInNetworkLobbyMenu()
	{
		if (_menuTable["lobby"] == _curMenu)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsInBossRaidMenu()
	{
		if (_menuTable["bossraid"] == _curMenu)
		{
			return true;
		}
		
		return false;
	}
	
	void OnExitGame(ModalDialogController dialog)
	{
		AudioManager.Instance.Pause();
		Application.Quit();
	}
	
	public void MenuBack()
	{
		// Pressing Back at the root asks to quit. The dialog is created once; later presses set
		// its texts and callback again and flip it with Show(!active), so a second Back hides it.
		if (_naviStack.Count == 0)
		{
			if (null == _dialogExitConfirm)
			{
				_dialogExitConfirm = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform);
				_dialogExitConfirm._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
				_dialogExitConfirm._textMessage.Text = TorchStringTable.Instance.GetString("exit_game_confirm");
				_dialogExitConfirm._btnOK.Text = TorchStringTable.Instance.GetString("yes");
				_dialogExitConfirm._btnCancel.Text = TorchStringTable.Instance.GetString("no");
				_dialogExitConfirm._callbackOK = OnExitGame;
				_dialogExitConfirm.Show();
			}
			else
			{
				_dialogExitConfirm._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
				_dialogExitConfirm._textMessage.Text = TorchStringTable.Instance.GetString("exit_game_confirm");
				_dialogExitConfirm._btnOK.Text = TorchStringTable.Instance.GetString("yes");
				_dialogExitConfirm._btnCancel.Text = TorchStringTable.Instance.GetString("no");
				_dialogExitConfirm._callbackOK = OnExitGame;
				_dialogExitConfirm.Show(!_dialogExitConfirm.gameObject.active);
			}
		}
		else
		{
			
			// The leaving menu gets a chance to react before its object is destroyed.
			_curMenu._obj.BroadcastMessage("OnMenuBack", SendMessageOptions.DontRequireReceiver);
			Object.Destroy(_curMenu._obj);
			
			// Manual Prefab Unload as well as object instance destroy.
			_curMenu._prefab = null;
			Resources.UnloadUnusedAssets();
			
			_curMenu = _naviStack.Pop();
			if (null != _curMenu)
			{
				_curMenu._obj.SetActiveRecursively(true);
			}
			
			// Back to the root, so the back button is hidden.
			if (_naviStack.Count == 0)
			{
				_backButton.SetActiveRecursively(false);
			}
		}
	}
	
	public void ShowMenuBackButton(bool isShow)
	{
		// Changes the object only when its active state differs from the one asked for.
		if (!_backButton.active == isShow)
		{
			_backButton.SetActiveRecursively(isShow);
		}
	}
	
	public void ShowMenuButtons(bool isShow)
	{
		if (isShow != _btnShop.gameObject.active)
		{
			_btnShop.gameObject.SetActiveRecursively(isShow);
		}
		if (isShow != _btnInven.gameObject.active)
		{
			_btnInven.gameObject.SetActiveRecursively(isShow);
		}
		if (isShow != _btnSkill.gameObject.active)
		{
			_btnSkill.gameObject.SetActiveRecursively(isShow);
		}
	}
	
	public void ShowChatButton(bool isShow)
	{
		if (isShow != _btnChatting.gameObject.active)
		{
			_btnChatting.gameObject.SetActiveRecursively(isShow);
		}
	}
	
	public void OnBtnBack()
	{
		TorchLogger.Log("OnBtnBack");
		// Chat is closed before any navigation from the bar buttons.
		_chatDialog.SetActiveRecursively(false);
		MenuBack();
	}
	
	void OnBtnShop()
	{
		_chatDialog.SetActiveRecursively(false);
		ChangeMenu("shop");
	}
	
	void OnBtnInven()
	{
		_chatDialog.SetActiveRecursively(false);
		ChangeMenu("inven");
	}
	
	void OnBtnSkill()
	{
		_chatDialog.SetActiveRecursively(false);
		ChangeMenu("skill");
	}
	
	void OnBtnChatting()
	{
		if (null == _chatDialog)
		{
			return;
		}
		
		_chatDialog.SetActiveRecursively(!_chatDialog.active);
	}
	
	//----------------------------------------------
	//
	void UpdateInput()
	{
	}

	void Update()
	{
		UpdateInput();
	}

	/// <summary>
	/// Applies only items marked as equipped. A null localPc means the current local character;
	/// null charData does nothing.
	/// </summary>
	public static void EquipAllParts(JDSaveData_v1.PerCharData charData, Transform localPc = null)
	{
		if (null == localPc)
		{
			localPc = ObjectManager.Instance.GetLocalPC();
		}

		if (null != charData)
		{
			foreach (JDSaveData_v1.PerItemInfo item in charData.items)
			{
				if (item.equiped == true)
				{
					JDGameData.ChangeParts(item, false, localPc);
				}
			}
		}
	}

	//----------------------------------------------
	public static void CreateLocalPC(uint objectType)
	{
		// Create PC
		if (null != ObjectManager.Instance.GetLocalPC())
		{
			ObjectManager.Instance.DestroyLocalPC();
		}
		// Any existing local character is replaced. The new one is spawned at the origin, placed
		// in the menu pose, kept across scene loads and dressed with the selected character's
		// equipped items.
		Transform localPC = ObjectManager.Instance.SpawnLocalPC(
			objectType,
			ObjectManager.Instance.GetLocalPCObjectId(),
			Vector3.zero,
			Quaternion.identity);

		if (null != localPC.GetComponentInChildren<Light>())
		{
			// Only the first Light found among the children is switched off.
			localPC.GetComponentInChildren<Light>().enabled = false;
		}

		PositionLocalPC_MainMenu();

		// Keeps the character alive through LoadLevel, so the gameplay scene reuses it.
		DontDestroyOnLoad(localPC.gameObject);

		EquipAllParts(JDGameData.GetSelectedCharData());
	}

	public void DeleteLocalPC()
	{
		Transform localPC = ObjectManager.Instance.GetLocalPC();
		if (null != localPC)
		{
			TorchPCLocalController pc = localPC.GetComponent<TorchPCLocalController>();
			
			ObjectManager.Instance.DestroyObject(pc.GetObjectId()); 
		}
	}

	public static void PositionLocalPC_MainMenu(Transform localPc = null)
	{
		if (null == localPc)
		{
			localPc = ObjectManager.Instance.GetLocalPC();
		}

		if (null != localPc)
		{
			// The menu pose allows up to 5 per-pixel lights.
			QualitySettings.pixelLightCount = 5;

			ChangePCDrawingCamera(true);
			
			localPc.position		= new Vector3(0.227876f, 15.51123f, -9.65477f);
			localPc.rotation		= Quaternion.Euler(0.005661011f, 179.9835f, -0.4393311f);
			localPc.localScale		= Vector3.one;

			localPc.GetComponent<TorchCharacterController>().ShowWeaponEffect(false);
		}
	}

	private static void ChangePCDrawingCamera(bool isMainScene)
	{
		// In the main scene the main camera draws the character and weapon layers and the UI
		// camera skips them; otherwise it is reversed, so the inventory view shows the character
		// through the UI camera.
		int combinedMask = TorchCharacterController.charPCLayerMask | TorchCharacterController.weaponLayerMask;
		
		// Set culling mask for main camera & ui camera
		if (isMainScene == true)
		{
			Camera.mainCamera.cullingMask |= combinedMask;
			UIManager.instance.uiCameras[0].camera.cullingMask &= ~combinedMask;
		}
		else
		{
			Camera.mainCamera.cullingMask &= ~combinedMask;
			UIManager.instance.uiCameras[0].camera.cullingMask |= combinedMask;
		}
	}

	public void PositionLocalPC_Inven(Transform posObj)
	{
		Transform localPc = ObjectManager.Instance.GetLocalPC();
		if (null == localPc)
		{
			return;
		}

		if (null == posObj)
		{
			// A null anchor only detaches the character; the camera masks stay as they were.
			localPc.parent = null;
			return;
		}

		// Change drawing camera
		ChangePCDrawingCamera(false);

		localPc.parent = posObj;
		localPc.localPosition = Vector3.zero;
		// A world-space rotation of 180 degrees about y, set after parenting.
		localPc.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
		localPc.localScale = Vector3.one;

		localPc.GetComponent<TorchCharacterController>().ShowWeaponEffect(true);
	}

	public void PositionLocalPC_CharSelect()
	{
		Transform localPc = ObjectManager.Instance.GetLocalPC();
		if (null != localPc)
		{
			localPc.position = new Vector3(0.227876f, 15.51123f, -9.65477f);
			localPc.rotation = Quaternion.Euler(0.005661011f, 179.9835f, -0.4393311f);
		}
	}

	public void HideLocalPC(Transform localPc = null)
	{
		if( null == localPc )
		{
			localPc = ObjectManager.Instance.GetLocalPC();
		}

		if (null != localPc)
		{
			// Hiding moves the character far along -z instead of deactivating it.
			localPc.position = new Vector3(0.0f, 0.0f, -1000.0f);
		}
	}

	void hideCurrentPanel()
	{
		if (null != _curMenu)
		{
			_curMenu._obj.SetActiveRecursively(false);
		}
	}
	
	public bool EnterGameScene(bool useDefaultGameType = true)
	{
		// Returns false and changes nothing when no stage exists for _levelIndex. Passing false
		// keeps the room type a caller already set, such as tower or deathmatch.
		TorchSceneLevelTable.StageContext stageContext = TorchSceneLevelTable.Instance.GetStageContextByStageIndex(JDConfig.Instance._levelIndex);
		
		if (null == stageContext)
		{
			TorchLogger.LogError(string.Format("[EnterGameScene] cannot find stage context - levelIndex = {0}", JDConfig.Instance._levelIndex));
			return false;
		}
		
		// The stage's scene name is only stored here; the common scene loaded below reads it from
		// JDConfig.
		JDConfig.Instance._sceneName	= stageContext._sceneName;
		
		if (true == useDefaultGameType)
		{
			JDConfig.Instance._roomType		= stageContext._levelType;
		}
		
		hideCurrentPanel();
		
		Transform preloadingPage = UnityUtil.FindChild(UIManager.instance.uiCameras[0].camera.transform, "PreLoadingPage");
		if (null != preloadingPage)
		{
			preloadingPage.gameObject.SetActiveRecursively(true);
		}

		// Independent common scene, not every level scene
		Application.LoadLevel("JawDropper_GameCommon");

		return true;
	}
	
	public static void RetryGameScene()
	{
		TorchLogger.Log(string.Format("[RetryGameScene] sceneName = {0}, levelIndex = {1}", 
			JDConfig.Instance._sceneName, JDConfig.Instance._levelIndex));

		if (null != ObjectManager.Instance.GetLocalPC())
		{
			ObjectManager.Instance.DestroyLocalPC();
		}
		
		// Rebuilds the local character the same way CreateLocalPC does, but without switching off
		// its light, then loads the common scene asynchronously behind a loading page.
		Transform localPC = ObjectManager.Instance.SpawnLocalPC(
			JDGameData.GetSelCharClassType(),
			ObjectManager.Instance.GetLocalPCObjectId(),
			Vector3.zero,
			Quaternion.identity);
		PositionLocalPC_MainMenu();
		
		DontDestroyOnLoad(localPC.gameObject);

		// Equip items
		EquipAllParts(JDGameData.GetSelectedCharData());
		
		AsyncOperation async = 
			Application.LoadLevelAsync("JawDropper_GameCommon");

		TorchLoadingManager.Instance.ShowLoadingPage();
	}
	
	public void UpdateUI_Gold()
	{
		_goldGemBPController.UpdateUI();
	}
	
	public void UpdateUI_Gem()
	{
		_goldGemBPController.UpdateUI();
	}
	
	public void UpdateUI_BP()
	{
		_goldGemBPController.UpdateUI();
	}
	
	public void ShowGoldAndGemUI(bool bShow)
	{
		_goldGemBPController.gameObject.SetActiveRecursively(bShow);
	}

	public static void BackToMainMenu(string menuName)
	{
		// An online session is closed unless the return target is lobby or roomlist, which keep
		// the connection.
		if (false == Network.Instance._offlineMode && "lobby" != menuName && "roomlist" != menuName)
		{
			Network.Instance.GracefulClose();
		}
		JDConfig.Instance._menuName = menuName;

		TorchPCLocalController pc = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		// The local controller's coroutines are stopped and the controller disabled before every
		// object is destroyed.
		pc.StopAllCoroutines();
		pc.enabled = false;

		ObjectManager.Instance.DestroyAllObjects(true);

		// Resets the time scale in case gameplay changed it, so the menu runs at normal speed.
		Time.timeScale = 1.0f;
		AsyncOperation async = Application.LoadLevelAsync("JawDropper_Menu");
		
		TorchLoadingManager.Instance.ShowLoadingPage();
		TorchLoadingManager.Instance.StartLoading(async);
		
	}
	
	public void ShowCPIResult(uint giftGem)
	{
		// The gems are added and the counter refreshed before the dialog appears.
		JDGameData.Gem += giftGem;
		UpdateUI_Gem();

		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		// The localized format string receives the gem count as {0}.
		dialog._textMessage.Text = string.Format(TorchStringTable.Instance.GetString("get_free_gem"), giftGem);
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog._flag = ModalDialogController.MB_OK;
		dialog.Show();
	}

	public void RequestCPIReward()
	{
		// The free-gem request flag is cleared before a new gift request is sent.
		InvenMenuController._freeGemRequested = false;
		if (null != RalratiaManager.Instance)
			RalratiaManager.Instance.RequestGift();
	}

	//////////////////////////////////////////////////////////////////////////
	public void ShowOpGiftPopup(OpGiftNoti noti)
	{
		// Gifts are ignored while there are no characters.
		if (0 == JDGameData.GetCharCount())
		{
			TorchLogger.Log("[Gift] cannot recv gift because of no characters");
			return;
		}
		
		// Started by name, so it can also be stopped by name.
		StartCoroutine("Process_OpGiftPopup", noti);
	}
	
	IEnumerator Process_OpGiftPopup(OpGiftNoti noti)
	{
		GameObject dialogPrefabObj	= Resources.Load("Dialog_OpGift") as GameObject;
		
		if (null == dialogPrefabObj)
		{
			TorchLogger.LogError("[Gift][ERROR] cannot find prefab.");
			yield break;
		}
		
		// Shows one dialog per gift, one after another, and checks IsEnded every frame before
		// destroying the dialog and going on. A failed instantiation ends the whole queue.
		foreach (OpGiftNoti.GiftInfo giftInfo in noti.gifts)
		{
			GameObject dialogObj = Object.Instantiate(dialogPrefabObj) as GameObject;
			
			if (null == dialogObj)
			{
				TorchLogger.LogError("[Gift][ERROR] cannot instantiate prefab.");
				yield break;
			}
			
			dialogObj.transform.parent			= UIManager.instance.uiCameras[0].camera.transform;
			dialogObj.transform.localRotation	= Quaternion.identity;
			dialogObj.transform.localPosition	= Vector3.forward * 2.00f;
			
			OpGiftNoticeDialog dialog = dialogObj.GetComponent<OpGiftNoticeDialog>();
			dialog.Show(true, giftInfo);
			
			while(false == dialog.IsEnded())
			{
				yield return null;
			}
			
			Object.Destroy(dialogObj);
		}
		
		// The spinner is hidden only after every gift has been shown.
		TorchSpinner.Instance.ShowSpinner(false);
	}
	//////////////////////////////////////////////////////////////////////////

	[System.Serializable]
	public class MenuContext
	{
		public string _menuName;
		public string _prefabName;
		/// <summary>
		/// Cached by instantiateMenu; MenuBack clears it so the asset can be unloaded.
		/// </summary>
		public GameObject _prefab;
		/// <summary>
		/// The live instance of the menu, set at runtime and hidden from the inspector.
		/// </summary>
		[HideInInspector]
		public GameObject _obj;
	}
}
