/*
 * Runs the character creation screen, where the player picks a class, previews it as a 3D model
 * and names it. OnEnable resets the state and selects the assassin; the class buttons swap which
 * preview is shown, and the select button toggles the name popup. The name is measured by
 * countBytes, which is checked when the field loses focus and again on create. It must be 4 to 10
 * units. A valid name is saved into the selected slot, and the menu steps back. During the
 * character-create tutorial phase, a flashing button guides the player from select to create.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharCreateMenuController : MonoBehaviour {

	public Transform _createPopup;
	public UITextField _textName;
	public UITextField _textLevel;
	public UIButton	_btnDesc;
	public UIButton _btnAssasin;
	public UIButton _btnArcher;
	public UIButton _btnSelect;
	public SpriteText _textTitle;
	
	public UIButton _btnCreate;
	
	/// <summary>
	/// Currently chosen class; the value All means nothing is chosen yet.
	/// </summary>
	TorchItemDef.CharClass _class;
	/// <summary>
	/// Preview models are built once per enable and cached, then destroyed in OnDisable.
	/// </summary>
	Transform _charAssassin;
	Transform _charArcher;
	
	List<UIButton> _listBtn = new List<UIButton>();
	
	void Awake()
	{
		_listBtn.Add(_btnAssasin);
		_listBtn.Add(_btnArcher);
		
		_textName.SetFocusDelegate(new UITextField.FocusDelegate(OnFocusName));
	}
	void OnEnable () 
	{
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		_btnAssasin.Text = TorchStringTable.Instance.GetString(TorchItemDef.CharClass.Assassin.ToString());
		_btnArcher.Text = TorchStringTable.Instance.GetString(TorchItemDef.CharClass.Archer.ToString());
		_textTitle.Text = TorchStringTable.Instance.GetString("enter_name");
		_btnCreate.Text = TorchStringTable.Instance.GetString("create");
		_btnSelect.Text = TorchStringTable.Instance.GetString("select");
		
		MenuManager.Instance.Toggle3DBackGround(true);
		MenuManager.Instance.HideLocalPC();
		MenuManager.Instance.ShowMenuButtons(false);
		
		_createPopup.gameObject.SetActiveRecursively(false);
		
		// Resetting the class to All and clearing the cached previews lets OnBtnCreateAssassin
		// pass its early return and build a fresh preview. Otherwise the references destroyed in
		// the last OnDisable would be reused.
		_class = TorchItemDef.CharClass.All;
	
		_charArcher = null;
		_charAssassin = null;
		
		OnBtnCreateAssassin();
		
		if (PridaRix.JDGameData.GetTutorialPhase() == PridaRix.JDGameData.TutorialPhase.e_CharCreate ) {
			MenuManager.Instance.ShowMenuBackButton(false);
			// The coroutine is started by name so that the StopCoroutine("Process_Flicker") calls
			// elsewhere can stop it.
			StartCoroutine("Process_Flicker", _btnSelect);
		}
	}
	
	void OnDisable ()
	{
		if (null != _charArcher) Destroy(_charArcher.gameObject);
		if (null != _charAssassin) Destroy(_charAssassin.gameObject);
	}
	
	/// <summary>
	/// Toggles the button between active and normal every 0.3 s until it is stopped by name.
	/// </summary>
	IEnumerator 	Process_Flicker(UIButton btn)
	{
		while (true) {
			btn.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
			yield return new WaitForSeconds(0.3f);
			btn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			yield return new WaitForSeconds(0.3f);
		}
	}

	/// <summary>
	/// Each class button has a child named img_active, which is shown only on the selected button.
	/// </summary>
	void showSelectLamp(UIButton selectBtn)
	{
		foreach (UIButton btn in _listBtn) {
			int nChild = btn.transform.GetChildCount();
			for (int i = 0; i < nChild; ++i) {
				Transform xform = btn.transform.GetChild(i);
				if (xform.name == "img_active")	 {
					xform.gameObject.SetActiveRecursively(btn == selectBtn);
				}
			}
		}
	}
	

	void popup(bool isShow)
	{
		if (isShow) {
			_textName.Text = TorchStringTable.Instance.GetString("char_name");
			_textName.GotFocus();
			_btnSelect.Text = TorchStringTable.Instance.GetString("cancel");
			
			// The level field is set to 1 and then hidden below, so OnBtnPopupCreate normally
			// parses a level of 1.
			_textLevel.Text = "1";
		} else {
			_btnSelect.Text = TorchStringTable.Instance.GetString("select");
		}
				
		_createPopup.gameObject.SetActiveRecursively(isShow);
		_textLevel.gameObject.SetActiveRecursively(false);
	}
	
	Transform 	createAssassin()
	{
		Transform assassin = Instantiate(TorchRaceContext.Instance.GetRacePrefab(TorchRaceContext.eRaceID.e_Assassin).racePrefab_Local, Vector3.zero, Quaternion.identity) as Transform;	
		// The controller and audio listener are turned off so that the preview model neither takes
		// input nor competes with the scene's listener.
		assassin.GetComponent<TorchPCLocalController>().enabled = false;
		assassin.GetComponent<AudioListener>().enabled = false;

		obritia.Game.JDSaveData_v1.PerCharData chardata = PridaRix.JDGameData.GetDefaultCharData(TorchItemDef.CharClass.Assassin);

		MenuManager.EquipAllParts(chardata, assassin);
		
		return assassin;
	}
	
	Transform 	createArcher()
	{
		Transform archer = Instantiate(TorchRaceContext.Instance.GetRacePrefab(TorchRaceContext.eRaceID.e_Vanquisher).racePrefab_Local, Vector3.zero, Quaternion.identity) as Transform;
		archer.GetComponent<TorchPCLocalController>().enabled = false;
		archer.GetComponent<AudioListener>().enabled = false;

		obritia.Game.JDSaveData_v1.PerCharData chardata = PridaRix.JDGameData.GetDefaultCharData(TorchItemDef.CharClass.Archer);

		MenuManager.EquipAllParts(chardata, archer);

		return archer;
	}
	
	public void OnBtnCreateAssassin()
	{
		// Reselecting the current class does nothing, which keeps an existing preview from being
		// rebuilt.
		if (_class == TorchItemDef.CharClass.Assassin) return;
		
		popup(false);
		
		_class = TorchItemDef.CharClass.Assassin;
		if (null != _charArcher) MenuManager.Instance.HideLocalPC(_charArcher);
		
		if (null == _charAssassin) {
			_charAssassin = createAssassin();
		}
		
		MenuManager.PositionLocalPC_MainMenu(_charAssassin);

		
		_btnSelect.gameObject.SetActiveRecursively(true);
		showSelectLamp(_btnAssasin);
		_btnDesc.Text = TorchStringTable.Instance.GetString("assassin_desc");
	}
	
	public void OnBtnCreateArcher()
	{
		if (_class == TorchItemDef.CharClass.Archer) return;
		
		popup(false);
		
		_class = TorchItemDef.CharClass.Archer;
		if (null != _charAssassin) MenuManager.Instance.HideLocalPC(_charAssassin);

		// Unlike the assassin, the archer builds no preview and hides the select button, so the
		// name popup cannot be opened for this class.
		_btnSelect.gameObject.SetActiveRecursively(false);
		showSelectLamp(_btnArcher);
		_btnDesc.Text = Color.yellow + TorchStringTable.Instance.GetString("update_plan") + Color.white + "\r\n" + TorchStringTable.Instance.GetString("archer_desc");
	}

	void OnBtnCharSelect()
	{
		StopCoroutine("Process_Flicker");
		// The popup's active state decides the toggle, and popup swaps the button label between
		// select and cancel.
		if (_createPopup.gameObject.active) {
			popup(false);
		} else {
			popup(true);
		}
	}
	
	/// <summary>
	/// Counts each character as 2, minus 1 for a digit or an ASCII letter. For example, "abc" gives
	/// 6 - 3 = 3, while two non-ASCII letters give 4. Returns -1 as soon as a character that is not
	/// a letter or digit is found.
	/// </summary>
	int 			countBytes(string text)
	{
		int cbStr = text.Length * 2;
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; ++i) {
			char ch = chars[i];
			if (char.IsNumber(ch)) {
				cbStr--;
			} else if (ch >= 'a' && ch <= 'z') {
				cbStr--;
			} else if (ch >= 'A' && ch <= 'Z') {
				cbStr--;
			} 
			
			// This check reads the name field's current text at index i, not the text parameter.
			if (!char.IsLetterOrDigit(_textName.Text, i)) return -1;
		}
		return cbStr;
	}
	
	void 			showCharNameCountError()
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(_createPopup);
		dialog._flag = ModalDialogController.MB_OK;
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("char_name_count_error");
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog.Show(true);
	}
	
	void OnBtnPopupCreate()
	{
		StopCoroutine("Process_Flicker");

		int cbStr = countBytes(_textName.Text);
		if (cbStr == -1) {
			ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 2);
			dialog._flag = ModalDialogController.MB_OK;
			dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
			dialog._textMessage.Text = TorchStringTable.Instance.GetString("char_name_special_char_error");
			dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
			dialog.Show(true);
			return;
		}
		// With the 4 to 10 limit, "abc" (3) is rejected and "abcd" (4) passes, as does a name of
		// five non-ASCII letters (10).
		if (cbStr < 4 || cbStr > 10) {
			showCharNameCountError();
			return;
		}
		
		uint uLevel = 1;
		// Falls back to level 1 when the level text does not parse as an unsigned integer.
		if (!uint.TryParse(_textLevel.Text, out uLevel)) {
			uLevel = 1;
		}
		
		popup(false);
		createCharacter(_textName.Text, uLevel);
		MenuManager.Instance.MenuBack();
	}
	
	void 		createCharacter(string charName, uint level)
	{
		// The new character is written to the slot picked in CharMenuController, selected and
		// flushed before the menu's local character is rebuilt from the chosen class.
		PridaRix.JDGameData.CreateChar(CharMenuController.Instance.SelectedSlotNo, _class, charName);
		PridaRix.JDGameData.SelectChar(CharMenuController.Instance.SelectedSlotNo);
		PridaRix.JDGameData.Flush();

		MenuManager.Instance.DeleteLocalPC();
		MenuManager.CreateLocalPC((uint)_class);
	}
	
	/// <summary>
	/// Gaining focus clears the field. On losing focus, names over 10 units are rejected and
	/// cleared, and during the tutorial the flashing moves from the select button to the create
	/// button.
	/// </summary>
	void 		OnFocusName(UITextField textName, bool gotFocus)
	{
		if (PridaRix.JDGameData.GetTutorialPhase() == PridaRix.JDGameData.TutorialPhase.e_CharCreate ) {
			if (!gotFocus) {
				StopCoroutine("Process_Flicker");
				StartCoroutine("Process_Flicker", _btnCreate);
			}
		}
		if (!gotFocus) {
			int cbStr = countBytes(textName.Text);
			// Only the upper bound is checked here; -1 and names under 4 are caught later in
			// OnBtnPopupCreate.
			if (cbStr > 10) {
				showCharNameCountError();
				textName.Text = "";
			} 
		} else {
			textName.Text = "";
		}
	}
}
