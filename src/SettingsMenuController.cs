/*
 * Drives the settings screen: on enable it hides the 3D background, the local character and the
 * menu buttons, marks the active language and fills every label from TorchStringTable and the
 * JDGameData settings. Each toggle handler flips one JDGameData value, redraws its label through
 * the matching show method and applies the change to audio or quality. Language buttons act as
 * radio buttons, and a language switch reruns updateUI so all text is read again in the new
 * language. On disable the menu buttons return and settings are flushed.
 */
using UnityEngine;
using System;
using PridaRix;

public class SettingsMenuController : MonoBehaviour
{
	// custom ui component
	public SpriteText _textTitle;
	public UIButton _btnBgSound;
	public UIButton _btnEffectSound;
	public UIButton _btnPushNoti;
	public UIButton _btnGraphics;
	public UIButton _btnServer;
	public UIButton _btnCameraMode;
	public UIButton _btnDebugClear;
	public UIButton _btnSupport;

	public SpriteText _btnBgSoundOnOff;
	public SpriteText _btnEffectSoundOnOff;
	public SpriteText _btnPushNotiOnOff;
	public SpriteText _btnGraphicsQuality;
	public SpriteText _btnServerLoc;
	public SpriteText _textCameraMode;
	public SpriteText _textDebugServerIp;

	[System.Serializable]
	public class LangContext {
		public TorchStringTable.LangID _langId;
		public UIButton _rdoLang;
	}

	public LangContext[] _langList;

	private GameObject _serverSelectDialogPrefab = null;
	private GameObject _serverSelectDialogObj = null;
	
	// Use this for initialization
	void Awake () {
		// OnBtnSelectLanguage later finds the tapped entry by comparing button references against
		// _langList.
		foreach (LangContext lang in _langList)	{
			lang._rdoLang.Data = lang;
			lang._rdoLang.SetInputDelegate(OnBtnSelectLanguage);
		}
	}

	void OnEnable() {
		MenuManager.Instance.Toggle3DBackGround(false);
		MenuManager.Instance.HideLocalPC(null);
		MenuManager.Instance.ShowMenuButtons(false);
		selectDefaultLanguageButton();
		updateUI();
	}

	void OnDisable() {
		// When the whole GameObject is deactivated, active is already false, so this returns
		// without restoring menu buttons or flushing; the rest runs only when the component alone
		// is disabled.
		if (!this.gameObject.active)
			return;

		MenuManager.Instance.ShowMenuButtons(true);
		JDGameData.FlushSettings();
	}

	void OnDestroy() {
		if(null != _serverSelectDialogObj) {
			UnityEngine.Object.Destroy(_serverSelectDialogObj);
		}
	}

	/// <summary>
	/// The show methods below must run after these assignments, because the sound ones overwrite
	/// the captions with grey-tagged text when a sound is off.
	/// </summary>
	private void updateUI() {
		_textTitle.Text = TorchStringTable.Instance.GetString("settings");
		_btnBgSound.Text = TorchStringTable.Instance.GetString("bgsound");
		_btnEffectSound.Text = TorchStringTable.Instance.GetString("effectsound");
		_btnPushNoti.Text = TorchStringTable.Instance.GetString("notice");
		_btnGraphics.Text = TorchStringTable.Instance.GetString("graphics");
		_btnServer.Text = TorchStringTable.Instance.GetString("server");
		_btnSupport.Text = TorchStringTable.Instance.GetString("help_contact");
		_btnCameraMode.Text = TorchStringTable.Instance.GetString("cam_mode");

		_textDebugServerIp.Text = string.Empty;

		showBgSoundState();
		showEffectSoundState();
		showPushNotiState();
		showGraphicState();
		showServerState();
		showCameraMode();

		// The server and debug buttons end up hidden on every refresh, after showServerState has
		// already written the server label.
		_btnServer.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		
		_btnDebugClear.gameObject.SetActiveRecursively(false);
		_btnServer.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Changes only the x of the material's texture offset, keeping y, to pick a sprite-sheet
	/// column: selectedOffset when selected, 0 otherwise. Reading material gives this renderer its
	/// own instance, so buttons sharing the sheet are unaffected.
	/// </summary>
	private void changeMaterial(UIButton btn, bool isSelected, float selectedOffset = 0.5f) {
		MeshRenderer mr = btn.GetComponent<MeshRenderer>();
		Vector2 offset = mr.material.mainTextureOffset;
		offset.x = isSelected ? selectedOffset : 0.0f;
		mr.material.mainTextureOffset = offset;
	}

	private void selectDefaultLanguageButton() {
		// The button matching the active language gets x offset 0.666666; every other button gets
		// 0.5.
		foreach (LangContext lang in _langList)	{
			if(lang._langId == TorchStringTable.GetLangId()) {
				changeMaterial(lang._rdoLang, true, 0.666666f);
			} else {
				changeMaterial(lang._rdoLang, false, 0.5f);
			}
		}
	}

	private void OnBtnSelectLanguage(ref POINTER_INFO ptr) {
		if(ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
			return;
		
		UIButton btn = (UIButton)ptr.targetObj;
		foreach (LangContext lang in _langList)	{
			if(lang._rdoLang == btn) {
				// Tapping the current language logs and returns before anything reloads.
				if(lang._langId == TorchStringTable.GetLangId()) {
					TorchLogger.Log("Already selected language");
					return;
				}

				// Switches the language, then refreshes this screen, the menu text and the loading
				// tips; non-matching buttons are reset to 0.5 as the loop goes on.
				changeMaterial(lang._rdoLang, true, 0.6666666f);
				TorchStringTable.SetLangId(lang._langId);
				updateUI();
				MenuManager.Instance.UpdateTextUI();
				TorchLoadingManager.Instance.LoadTips();
			} else {
				changeMaterial(lang._rdoLang, false, 0.5f);
			}
		}
	}

	private void showBgSoundState() {
		if(JDGameData.Settings_BgSound) {
			_btnBgSoundOnOff.Text = TorchStringTable.Instance.GetString("on");
			_btnBgSound.Text = TorchStringTable.Instance.GetString("bgsound");
		}
		else {
			// The [#C8C8C8] colour tag greys both the on/off label and the caption while the
			// setting is off.
			_btnBgSoundOnOff.Text = "[#C8C8C8]" + TorchStringTable.Instance.GetString("off");
			_btnBgSound.Text = "[#C8C8C8]" + TorchStringTable.Instance.GetString("bgsound");
		}
		changeMaterial(_btnBgSound, JDGameData.Settings_BgSound, 0.5f);
	}

	private void showEffectSoundState() {
		if(JDGameData.Settings_EffectSound) {
			_btnEffectSoundOnOff.Text = TorchStringTable.Instance.GetString("on");
			_btnEffectSound.Text = TorchStringTable.Instance.GetString("effectsound");
		}
		else {
			_btnEffectSoundOnOff.Text = "[#C8C8C8]" + TorchStringTable.Instance.GetString("off");	
			_btnEffectSound.Text = "[#C8C8C8]" + TorchStringTable.Instance.GetString("effectsound");
		}

		changeMaterial(_btnEffectSound, JDGameData.Settings_EffectSound, 0.5f);
	}

	private void showPushNotiState() {
		// The notification button and its label are always hidden, so no notification state is
		// shown.
		_btnPushNoti.gameObject.SetActiveRecursively(false);
		_btnPushNotiOnOff.gameObject.SetActiveRecursively(false);
	}

	private void showCameraMode() {
		if(JDGameData.Settings_ActionCamera) {
			_textCameraMode.Text = TorchStringTable.Instance.GetString("cam_mode_action");
		}
		else {
			_textCameraMode.Text = TorchStringTable.Instance.GetString("cam_mode_default");
		}
	}

	private void showGraphicState() {
		changeMaterial(_btnGraphics, true, 0.5f);
		switch(JDGameData.Settings_GraphicQuality) {
			case TorchQualitySetting.Quality.VeryHigh :
				_btnGraphicsQuality.Text = TorchStringTable.Instance.GetString("very_high");
			break;
			case TorchQualitySetting.Quality.High :
				_btnGraphicsQuality.Text = TorchStringTable.Instance.GetString("high");
			break;
			case TorchQualitySetting.Quality.Medium :
				_btnGraphicsQuality.Text = TorchStringTable.Instance.GetString("medium");
			break;
			// A quality value not listed falls through to Low and is labelled "low".
			default :
			case TorchQualitySetting.Quality.Low :
				_btnGraphicsQuality.Text = TorchStringTable.Instance.GetString("low");
			break;
		}
	}

	private void showServerState() {
		changeMaterial(_btnServer, true, 0.5f);
		Network.ServerInfo svrInfo = Network.Instance.GetServerInfo();
		// Without server info the label asks for a selection; otherwise the server name is looked
		// up as a string table key.
		if(null == svrInfo) {
			_btnServerLoc.Text = TorchStringTable.Instance.GetString("select");
		}
		else {
			_btnServerLoc.Text = TorchStringTable.Instance.GetString(svrInfo._serverName);
			_textDebugServerIp.Text = string.Empty;
		}
	}
	
	/************************************************************************/
	/* Button Events                                                        */
	/************************************************************************/
	private void OnBtnBgSound() {
		// The new state is stored before the redraw, and the background audio is muted when it is
		// off.
		bool on = !JDGameData.Settings_BgSound;
		JDGameData.Settings_BgSound = on;
		
		showBgSoundState();
		AudioManager.Instance.MuteBgSound(!on);
	}
	
	private void OnBtnEffectSound() {
		bool on = !JDGameData.Settings_EffectSound;
		JDGameData.Settings_EffectSound = on;
	
		showEffectSoundState();
		AudioManager.Instance.Mute3DSound(!on);
	}

	private void OnBtnPushNoti() {
	}
	
	private void OnBtnGraphics() {
		// Steps to the next quality and wraps: value 3 gives 4, which resets to 0, so the button
		// cycles through four values.
		int grade = (int)JDGameData.Settings_GraphicQuality + 1;
		if(grade >= 4)
			grade = 0;
		
		JDGameData.Settings_GraphicQuality = (TorchQualitySetting.Quality)grade;
		
		showGraphicState();
		TorchQualitySetting.Instance.SetQuality((TorchQualitySetting.Quality)grade);
	}

	private void OnBtnCameraMode() {
		JDGameData.Settings_ActionCamera = !JDGameData.Settings_ActionCamera;
		showCameraMode();
	}

	private void OnBtnCredits() {
	}
	
	private void OnBtnServer() {
	}

	private void OnBtnDebugClear() {
	}

	private void OnBtnSupport() {
		// A new dialog instance is created on every press, parented to the first UI camera two
		// units in front of it, then shown as modal.
		GameObject contactPrefab = Resources.Load("Dialog_Support") as GameObject;
		GameObject contactDialogObj = UnityEngine.Object.Instantiate(contactPrefab) as GameObject;
		contactDialogObj.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
		contactDialogObj.transform.localRotation = Quaternion.identity;
		contactDialogObj.transform.localPosition = Vector3.forward * 2.0f;
		UIRootController.ShowLikeModal(contactDialogObj.transform, true);
	}
}
