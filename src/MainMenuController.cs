/*
 * Runs the main menu screen: on enable it sets localized labels on the mode buttons and asks
 * MenuManager to show the 3D backdrop, place the local character and show the shop, inventory and
 * skill buttons. The single-play, tower, deathmatch and skill handlers first require at least one
 * character and show a notice dialog if there is none. Otherwise they write the mode settings into
 * JDConfig and Network and ask MenuManager to switch menus. Dragging on the rotate button turns
 * the local character in place.
 */
using UnityEngine;
using obritia.Shop;
using PridaRix;
using obritia.Game;

public class MainMenuController : MonoBehaviour
{
	public UIButton	_singleBtn;
	public UIButton	_unlimitedTowerBtn;
	public UIButton	_deathMatchBtn;
	public UIButton	_bossRaidBtn;
	public UIButton _charBtn;
	public UIButton _charRotateBtn;
	public SpriteText _textDebug;
	public UIButton _homepage;
	
	/// <summary>
	/// Static, so the help prefab is loaded from Resources on the first help request and reused by
	/// later requests and later instances.
	/// </summary>
	static GameObject _helpPrefab = null;
	
	void Awake()
	{
		// Without the config singleton the rest of setup is skipped; MenuManager.Awake loads the
		// start scene in that case.
		if (null == JDConfig.Instance) 
		{
			return;
		}
		
		_textDebug.Text = string.Empty;
		
		if (null != _charRotateBtn)
		{
			// Sends raw pointer input from this button to OnDragCharRotate, so dragging on it
			// rotates the character.
			_charRotateBtn.SetInputDelegate(OnDragCharRotate);
		}
	}
	
	void OnDragCharRotate(ref POINTER_INFO ptr)
	{
		if (POINTER_INFO.INPUT_EVENT.DRAG == ptr.evt)
		{
			// Drag events with no movement are ignored, so a finger held still leaves the
			// character where it is.
			if (Mathf.Approximately(ptr.inputDelta.sqrMagnitude, 0.0f))
			{
				return;
			}
			
			Transform pc = ObjectManager.Instance.GetLocalPC();
			if (null != pc)
			{	
				// Only the sign of horizontal motion matters: each moving drag event turns a fixed
				// 0.4 about local up, negative for rightward drags. A purely vertical drag has x
				// equal to 0 and turns +0.4. A faster drag changes how many events arrive, not the
				// step size.
				pc.RotateAroundLocal(Vector3.up, ptr.inputDelta.x > 0.0f ? -0.4f : 0.4f);
			}
		}
	}
	
	void OnEnable()
	{
		// Lets child components lay themselves out for the current screen before their texts are
		// set.
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		
		_singleBtn.Text			= TorchStringTable.Instance.GetString("single_play");
		_unlimitedTowerBtn.Text	= TorchStringTable.Instance.GetString("unlimit_tower");
		_deathMatchBtn.Text		= TorchStringTable.Instance.GetString("stage_deathmatch");	
		_bossRaidBtn.Text		= TorchStringTable.Instance.GetString("boss_raid");
		_charBtn.Text			= TorchStringTable.Instance.GetString("character");
		_homepage.Text			= TorchStringTable.Instance.GetString("official_homepage");
		
		MenuManager.Instance.Toggle3DBackGround(true);
		
		MenuManager.PositionLocalPC_MainMenu();
		MenuManager.Instance.ShowMenuButtons(true);
		MenuManager.Instance.ShowChatButton(false);

		if (PridaRix.JDGameData.DirtySkill)
		{
			// While the flag is set it is recomputed on every enable; once CheckNotLearnedRest
			// returns false, this code leaves the flag cleared.
			PridaRix.JDGameData.DirtySkill = SkillMenuController.CheckNotLearnedRest();
		}	
	}
	
	void Start()
	{
		MenuManager.Instance.RequestCPIReward();
	}
	
	public void OnBtnSinglePlay()
	{
		if (0 == JDGameData.GetCharCount())
		{
			popupNoCharNotice();
			return;
		}

		// Single play runs offline and goes on to stage selection rather than login.
		Network.Instance._offlineMode = true;
		JDConfig.Instance._isNetworkPlay = false;

		MenuManager.Instance.ChangeMenu("stage");
	}

	public void OnBtnUnlimitedTowerPlay()
	{
		if (0 == JDGameData.GetCharCount())
		{
			popupNoCharNotice();
			return;
		}

		// Tower mode sets a fixed room type and level index, then goes through the login menu
		// while staying offline.
		JDConfig.Instance._roomType = RoomType.Tower;
		JDConfig.Instance._levelIndex = 901;
		JDConfig.Instance._isNetworkPlay = false;
		Network.Instance._offlineMode = true;

		MenuManager.Instance.ChangeMenu("login");
	}

	public void OnBtnDeathMatch()
	{
		if (0 == JDGameData.GetCharCount())
		{
			popupNoCharNotice();
			return;
		}

		// Deathmatch is the only mode here that turns network play on and offline mode off before
		// the login menu.
		JDConfig.Instance._roomType = RoomType.DeathMatch;
		JDConfig.Instance._levelIndex = 301;
		JDConfig.Instance._isNetworkPlay = true;
		Network.Instance._offlineMode = false;	

		MenuManager.Instance.ChangeMenu("login");
	}
	
	public void OnBtnSkill()
	{
		if (0 == JDGameData.GetCharCount())
		{
			popupNoCharNotice();
			return;
		}

		MenuManager.Instance.ChangeMenu("skill");
	}

	void OnBtnBossRaid()
	{
		// Boss raid opens no menu; it only shows an OK-only notice dialog.
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog();
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog._flag = ModalDialogController.MB_OK;
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("update_plan");
		dialog.Show();
	}

	public void OnBtnChangeCharacter()
	{
		MenuManager.Instance.ChangeMenu("char");
	}
	
	public void OnBtnRotateCharacter()
	{
		// Opens the same menu as OnBtnChangeCharacter.
		MenuManager.Instance.ChangeMenu("char");		
	}

	void OnBtnOption()
	{
		MenuManager.Instance.ChangeMenu("settings");
	}
	
	void OnBtnHelp()
	{
		if (null == _helpPrefab)
		{
			_helpPrefab = Resources.Load("Dialog_Help") as GameObject;
		}
		
		GameObject dialog = Object.Instantiate(_helpPrefab) as GameObject;
		// Parenting to the first UI camera makes the help dialog render in UI space.
		dialog.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
		dialog.transform.localRotation = Quaternion.identity;
		
		return;
	}

	/// <summary>
	/// Used by the play, tower, deathmatch and skill handlers when the character count is zero.
	/// </summary>
	void popupNoCharNotice()
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog();
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog._flag = ModalDialogController.MB_OK;
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("create_char_first");
		dialog.Show();
	}

	void OnBtnHomepage()
	{
		string url		= "http://www.facebook.com/example.studio";
		
		// When the language is Korean, the default page is replaced by a region-specific one
		// before the browser is opened.
		if (TorchStringTable.LangID.e_Korean == TorchStringTable.GetLangId())
		{
			url = "http://crossevent.studio.example/redirect/index.html?seq=201";
		}
		
		Application.OpenURL(url);
	}
}
