/*
 * Runs the character select screen. OnEnable reads the saved selection from PridaRix.JDGameData,
 * draws the three slot buttons and the stat panel, and wires each slot's add and delete buttons.
 * Tapping a filled slot swaps the preview character and the selection in game data. Tapping an
 * empty slot opens the "charcreate" menu with _selectedSlotNo set, which CharCreateMenuController
 * reads through Instance. The two flags and _rollbackSlotNo let OnDisable reselect the entry
 * character when the player leaves without choosing. Deleting goes through a confirm dialog whose
 * OK callback deletes the slot held in _deleteSlotNo and then re-reads the selection from save
 * data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PerCharData = obritia.Game.JDSaveData_v1.PerCharData;

/// <summary>
/// Character select screen with three save slots numbered 1 to 3; slot 0 means no character is
/// selected.
/// </summary>
public class CharMenuController : MonoBehaviour {

	/// <summary>
	/// List order sets the slot numbers: element 0 is slot 1. Slots 1 to 3 are drawn by index, so
	/// the list needs at least three buttons.
	/// </summary>
	public List<UIButton>	_listSlot;
	
	/// <summary>
	/// Each stat panel is a names column and a values column of four lines joined by \n, so a name
	/// and its value share a row.
	/// </summary>
	public SpriteText 	_textUpperStatNames;
	public SpriteText 	_textUpperStats;
	public SpriteText	_textLowerStatNames;
	public SpriteText	_textLowerStats;
	public SpriteText _textUpperTitle;
	public SpriteText _textLowerTitle;
	public UIButton			_btnFlipStat;
	
	public UIButton			_btnSelect;
	public SpriteText		_textCharName;
	public SpriteText		_textCharClass;
	
	static CharMenuController 			_instance = null;
	
	/// <summary>
	/// Highlighted slot, or 0 for none. CharCreateMenuController reads it through SelectedSlotNo
	/// when it creates a character.
	/// </summary>
	uint								_selectedSlotNo;
	/// <summary>
	/// Slot selected on entry. It is set to 0 once that slot is deleted, which turns off rollback.
	/// </summary>
	uint								_rollbackSlotNo;
	/// <summary>
	/// Slot that OnDeleteChar_OK deletes. It is set when the confirm dialog opens and read only
	/// when OK is pressed.
	/// </summary>
	uint								_deleteSlotNo;
	/// <summary>
	/// Set when the player leaves for the create screen. It and _selectCharacter each stop
	/// OnDisable from rolling back.
	/// </summary>
	bool								_createCharacter;
	bool								_selectCharacter;
	
	/// <summary>
	/// Chooses which of the two stat pages is drawn. It resets to the front page on each enable.
	/// </summary>
	private bool 						_isFrontPage = true;
	
	/// <summary>
	/// Falls back to a search and then to a new GameObject when Awake has not yet run.
	/// </summary>
	public static CharMenuController Instance 
	{
		get {
			if (_instance == null) {	
				_instance = (CharMenuController)FindObjectOfType(typeof(CharMenuController));
				if (_instance == null) {
					GameObject go = new GameObject();
					go.AddComponent("CharMenuController");
					go.name = "CharMenuController";
					// The search runs again after AddComponent so that _instance refers to the
					// component just added.
					_instance = (CharMenuController)FindObjectOfType(typeof(CharMenuController));
				}
			}
			return _instance;
		}
	}
	
	public uint	SelectedSlotNo
	{
		get { return _selectedSlotNo; }
		set { _selectedSlotNo = value; }
	}
	
	void Awake() {
		_instance = this;
	}
	
	void OnEnable () 
	{		
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		
		_isFrontPage = true;
		_btnFlipStat.Text = TorchStringTable.Instance.GetString("more");
		_btnSelect.Text = TorchStringTable.Instance.GetString("select");
		
		// Both flags are cleared on each visit, so a choice made on an earlier visit cannot
		// suppress rollback on this one.
		_createCharacter = _selectCharacter = false;
		
		_selectedSlotNo = PridaRix.JDGameData.GetSelectedSlotNo();
		// If the saved slot holds no character, nothing is selected.
		if (PridaRix.JDGameData.GetSelectedCharData() == null) _selectedSlotNo = 0;
		
		// Stores the slot to return to if the screen closes without a select or create.
		_rollbackSlotNo = _selectedSlotNo;
		
		// Runs after _selectedSlotNo is final, because the stat panel and the lamp both read it.
		refreshCharacterSelectPanel();

		MenuManager.Instance.Toggle3DBackGround(true);
		MenuManager.Instance.PositionLocalPC_CharSelect();
		MenuManager.Instance.ShowMenuButtons(false);
		
		uint iSlotNo = 1;
		foreach (UIButton btnSlot in _listSlot) {
			// Every slot button must have children named Btn_Add and Btn_Delete, each carrying a
			// UIButton.
			Transform child = UnityUtil.FindChild(btnSlot.transform, "Btn_Add");
			UIButton 	btnActionAdd = child.GetComponent<UIButton>();
			// Each slot's add and delete buttons carry their 1-based slot number in Data, which
			// OnBtnAddOrDelete reads back.
			btnActionAdd.Data = iSlotNo;
			btnActionAdd.SetInputDelegate(new EZInputDelegate(OnBtnAddOrDelete));
			
			child = UnityUtil.FindChild(btnSlot.transform, "Btn_Delete");
			UIButton	btnActionDel = child.GetComponent<UIButton>();
			btnActionDel.Data = iSlotNo;
			btnActionDel.SetInputDelegate(new EZInputDelegate(OnBtnAddOrDelete));
			
			iSlotNo++;
		}
		
		if (PridaRix.JDGameData.GetTutorialPhase() == PridaRix.JDGameData.TutorialPhase.e_CharCreate ) {
			MenuManager.Instance.ShowMenuBackButton(false);
			StartCoroutine("Process_Flicker", _btnSelect);
		}
	}
	
	void OnDisable ()
	{
		// Skipped when the whole object is already inactive, for example while it is being torn
		// down.
		if (false == gameObject.active) {
			return;
		}
		if (!_createCharacter && !_selectCharacter) {
			// Leaving without choosing restores the character that was selected on entry.
			if (_rollbackSlotNo > 0) clickCharSlotButton(_rollbackSlotNo);
		}
		
		showSelectedSlotLamp(false);
		MenuManager.Instance.ShowMenuButtons(true);
	}
	
	IEnumerator 	Process_Flicker(UIButton btn)
	{
		while (true) {
			_btnSelect.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
			yield return new WaitForSeconds(0.3f);
			_btnSelect.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			yield return new WaitForSeconds(0.3f);
		}
	}
	
	void 		OnBtnAddOrDelete(ref POINTER_INFO ptr)
	{
		// Only taps act. Other pointer events on these buttons are ignored.
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;
		
		UIButton btn = (UIButton)ptr.targetObj;
		// Data holds the uint boxed in OnEnable, so this cast unboxes it.
		uint slotNo = (uint)btn.Data;
		
		// The create screen reads the selected slot; OnDeleteChar_OK reads the slot to delete.
				
		PerCharData chardata = PridaRix.JDGameData.GetCharData(slotNo);
		
		if (chardata != null) {
			// OnBtnCharDelete stores the selected slot in _deleteSlotNo, and the next line
			// overwrites it with the tapped slot. For example, with slot 1 selected, tapping
			// delete on slot 3 deletes slot 3.
			OnBtnCharDelete();
			_deleteSlotNo = slotNo;
		} else {
			// The empty slot becomes the selection so the create screen writes the new character
			// into it.
			_selectedSlotNo = slotNo;
			_createCharacter = true;
		
			MenuManager.Instance.ChangeMenu("charcreate", true);
		}
	}
	
	void 		printCharDataOnSlotButton(uint slotNo, string slotName)
	{
		// Slot 0 has no button to draw.
		if (slotNo == 0) return;
		
		// slotNo is 1-based and list indices are 0-based, so slot 1 is element 0.
		UIButton btnSlot = _listSlot.ToArray()[slotNo-1];
		
		Transform btnDel = UnityUtil.FindChild(btnSlot.transform, "Btn_Delete");
		Transform btnAdd = UnityUtil.FindChild(btnSlot.transform, "Btn_Add");
		Transform btnLevel = UnityUtil.FindChild(btnSlot.transform, "Text_Lv");
		
		PerCharData chardata = PridaRix.JDGameData.GetCharData(slotNo);
		if (chardata != null) {
			btnSlot.Text = string.Format("{0}", chardata.name);
			btnLevel.GetComponent<SpriteText>().Text = TorchStringTable.Instance.GetString("level") + " " + chardata.level.ToString();
			// A filled slot shows only Delete and an empty slot shows only Add.
			btnAdd.gameObject.SetActiveRecursively(false);
			btnDel.gameObject.SetActiveRecursively(true);
		} else {
			btnSlot.Text = string.Empty;
			btnLevel.GetComponent<SpriteText>().Text = string.Empty;
			btnAdd.gameObject.SetActiveRecursively(true);
			btnDel.gameObject.SetActiveRecursively(false);
		}
	}

	void 		printSelectedCharStatOnStatusWnd()
	{
		// chardata supplies only the name, class and level. Every stat below comes from
		// PridaRix.JDGameData properties, that is, from the character currently selected in game
		// data.
		PerCharData chardata = PridaRix.JDGameData.GetCharData(_selectedSlotNo);
		if (chardata != null) {
			_textCharName.Text = chardata.name;
			_textCharClass.Text = PridaRix.JDGameData.GetClassTypeName(chardata.classType) + " " 
								+ TorchStringTable.Instance.GetString("level") + " " + chardata.level.ToString();
			if (_isFrontPage) {
				_textUpperTitle.Text = TorchStringTable.Instance.GetString("basic_stat");
				_textLowerTitle.Text = TorchStringTable.Instance.GetString("attack_stat");	
		
				_textUpperStatNames.Text = string.Format(
				"{0}\n{1}\n{2}\n{3}",
				TorchStringTable.Instance.GetString("hp"),
				TorchStringTable.Instance.GetString("mp"),
				TorchStringTable.Instance.GetString("attack"),
				TorchStringTable.Instance.GetString("armor")
				);
				
				// Shown attack is average attack scaled by attack speed, e.g. 20 × 1.5 = 30.0.
				float fAttack = PridaRix.JDGameData.TotalAverageAttack * PridaRix.JDGameData.AttackSpeedRate;
				
				_textUpperStats.Text = string.Format(
					"{0}\n{1}\n{2}\n{3}",
					(int)PridaRix.JDGameData.MaxHP,
					(int)PridaRix.JDGameData.MaxMP,
					fAttack.ToString("0.0"),
					PridaRix.JDGameData.TotalArmor.ToString("0.0")
				);

				string textAttrName = string.Empty;
				string textAttrPer = string.Empty;	
				// Only the first element found is shown, in the order fire, poison, ice.
				if (PridaRix.JDGameData.FireAttack != null) {
					textAttrName = "[#bb0000]" + TorchStringTable.Instance.GetString("fire_attack") + "[#FFFFFF]";
					// _applyRate is a fraction shown as a percent, e.g. 0.25 becomes "25.0%".
					textAttrPer = (PridaRix.JDGameData.FireAttack._applyRate * 100.0f).ToString("0.0") + "%";
				} else if (PridaRix.JDGameData.PoisonAttack != null) {
					textAttrName = "[#00bb00]" + TorchStringTable.Instance.GetString("poison_attack") + "[#FFFFFF]";
					textAttrPer = (PridaRix.JDGameData.PoisonAttack._applyRate * 100.0f).ToString("0.0") + "%";
				} else if (PridaRix.JDGameData.IceAttack != null) {
					textAttrName = "[#0000bb]" + TorchStringTable.Instance.GetString("ice_attack") + "[#FFFFFF]";
					textAttrPer = (PridaRix.JDGameData.IceAttack._applyRate * 100.0f).ToString("0.0") + "%";
				}else {
					// With no element, the value row stays empty.
					textAttrName = "[#999999]" + TorchStringTable.Instance.GetString("no_elemental") + "[#FFFFFF]";
				}
				
				_textLowerStatNames.Text = string.Format(
					"{0}\n{1}\n{2}\n{3}",
					TorchStringTable.Instance.GetString("crit_per"),
					TorchStringTable.Instance.GetString("crit_dmg"),
					TorchStringTable.Instance.GetString("attack_speed"),
					textAttrName
				);
				
				// CritPer is printed as is with a % sign, while CritDmg is a fraction times 100.
				// For example, CritPer 12.5 gives "12.5%" and CritDmg 1.5 gives "150.0%".
				_textLowerStats.Text = string.Format(
					"{0}%\n{1}%\n{2}\n{3}",
					PridaRix.JDGameData.CritPer.ToString("0.0"),
					(PridaRix.JDGameData.CritDmg * 100.0f).ToString("0.0"),
					PridaRix.JDGameData.AttackSpeedRate.ToString("0.0"),
					textAttrPer
				);
			} else {
				_textUpperTitle.Text = TorchStringTable.Instance.GetString("defence_stat");
				_textLowerTitle.Text = TorchStringTable.Instance.GetString("add_stat");
				
				_textUpperStatNames.Text = string.Format(
					"{0}\n{1}\n{2}\n{3}",
					TorchStringTable.Instance.GetString("dodge_per"),
					TorchStringTable.Instance.GetString("fire_resist"),
					TorchStringTable.Instance.GetString("poison_resist"),
					TorchStringTable.Instance.GetString("ice_resist")
				);
				
				
				// The resistances use default formatting, with no fixed decimal places.
				_textUpperStats.Text = string.Format("{0}%\n{1}\n{2}\n{3}",
					PridaRix.JDGameData.DodgePer.ToString("0.0"),
					PridaRix.JDGameData.FireResist,
					PridaRix.JDGameData.PoisonResist,
					PridaRix.JDGameData.IceResist
				);
				
				_textLowerStatNames.Text = string.Format(
					"{0}\n{1}\n{2}\n{3}",
					TorchStringTable.Instance.GetString("add_magic_drop"),
					TorchStringTable.Instance.GetString("add_gold_drop"),
					TorchStringTable.Instance.GetString("add_xp"),
					TorchStringTable.Instance.GetString("mp_regen")
				);
				
				
				// Needs a live local PC in the scene; regen is the controller's base rate plus the
				// bonus from data.
				float fRegenRate = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>().manaRegenRate + PridaRix.JDGameData.AddMPRegenRate;
				
				_textLowerStats.Text = string.Format("{0}%\n{1}%\n{2}\n{3}",
					PridaRix.JDGameData.DropMagicItemPer.ToString("0.0"),
					PridaRix.JDGameData.DropGoldQuantityPer.ToString("0.0"),
					PridaRix.JDGameData.AddXP,
					fRegenRate.ToString("0.0")
				);
			}
		} else {
			// The two titles keep their last text. Only the name, class and stat fields are
			// cleared.
			_textCharName.Text = string.Empty;
			_textCharClass.Text = string.Empty;
			_textUpperStatNames.Text = string.Empty;
			_textUpperStats.Text = string.Empty;
			_textLowerStatNames.Text = string.Empty;
			_textLowerStats.Text = string.Empty;
		}
	}
	
	void 		refreshCharacterSelectPanel()
	{
		printCharDataOnSlotButton(1, "Btn_Slot1");
		printCharDataOnSlotButton(2, "Btn_Slot2");
		printCharDataOnSlotButton(3, "Btn_Slot3");

		printSelectedCharStatOnStatusWnd();
		
		showSelectedSlotLamp(true);
	}
	
	void 		showSelectedSlotLamp(bool isShow = true)
	{
		uint iSlot = 1;
		foreach (UIButton slotBtn in _listSlot) {
			int nChild = slotBtn.transform.GetChildCount();
			for (int i = 0; i < nChild; ++i) {
				Transform xform = slotBtn.transform.GetChild(i);
				if (xform.name == "img_active") {
					// Only the selected slot's lamp takes isShow and all others are hidden, so
					// passing false hides every lamp. break stops at the first img_active child.
					if (iSlot == _selectedSlotNo) {
						xform.gameObject.SetActiveRecursively(isShow);
					} else {
						xform.gameObject.SetActiveRecursively(false);
					}
					break;
				}
			}
			iSlot++;
		}
	}
	
	void 		clickCharSlotButton(uint slotNo)
	{
		// Tapping the slot that is already selected does nothing.
		if (_selectedSlotNo == slotNo) {
			return;
		}
		
		// Set before the lookup so that, on an empty slot, the create screen reads this slot.
		_selectedSlotNo = slotNo;
		
		obritia.Game.JDSaveData_v1.PerCharData charData = PridaRix.JDGameData.GetCharData(_selectedSlotNo);
		// An empty slot opens the create screen and flags it so OnDisable does not roll back.
		if (charData == null) {
			_createCharacter = true;
			MenuManager.Instance.ChangeMenu("charcreate", true);
		} else {
			// The old preview is removed first. SelectChar runs before the new preview and the
			// stat print, so both use the new character.
			MenuManager.Instance.DeleteLocalPC();
			PridaRix.JDGameData.SelectChar(_selectedSlotNo);
			MenuManager.CreateLocalPC(charData.classType);
			MenuManager.Instance.PositionLocalPC_CharSelect();
			printSelectedCharStatOnStatusWnd();
			showSelectedSlotLamp();
		}
	}
	
	/// <summary>
	/// Each of the three slot handlers logs and forwards its fixed slot number.
	/// </summary>
	public void 		OnBtnSlot1()
	{
		TorchLogger.Log("OnBtnSlot1");
		clickCharSlotButton(1);
	}
	public void 		OnBtnSlot2()
	{
		TorchLogger.Log("OnBtnSlot2");
		clickCharSlotButton(2);
	}
	public void 		OnBtnSlot3()
	{
		TorchLogger.Log("OnBtnSlot3");
		clickCharSlotButton(3);
	}
	
	void 		OnBtnFlipStat()
	{
		_isFrontPage = !_isFrontPage;		
		// The panel is redrawn at once for the page just chosen.
		printSelectedCharStatOnStatusWnd();
	}
	

	public void 		OnBtnCharSelect()
	{
		TorchLogger.Log("OnBtnCharSelect");
		StopCoroutine("Process_Flicker");
		// Writes the slot only when it differs from the one selected on entry.
		if (_selectedSlotNo != _rollbackSlotNo) {
			PridaRix.JDGameData.SaveSlotNo(_selectedSlotNo);
		}
		
		// Set before MenuBack so that OnDisable skips rollback.
		_selectCharacter = true;

		if (PridaRix.JDGameData.GetTutorialPhase() == PridaRix.JDGameData.TutorialPhase.e_CharCreate ) {
			// The tutorial advances only while it is in the character create phase.
			PridaRix.JDGameData.AdvanceTutorial();
		}


		MenuManager.Instance.MenuBack();
	}
	
	public void 		OnBtnCharDelete()
	{
		// This is replaced by the tapped slot when the call comes from a slot's delete button.
		_deleteSlotNo = _selectedSlotNo;
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform, 2f);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("char_delete_confirm");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes");
		dialog._btnCancel.Text = TorchStringTable.Instance.GetString("no");
		// Only OK has a callback, so answering No deletes nothing.
		dialog._callbackOK = new ModalDialogController.OnOK(OnDeleteChar_OK);
		dialog.Show(true);
	}
	
	void OnDeleteChar_OK(ModalDialogController dialog)
	{
		PridaRix.JDGameData.DeleteChar(_deleteSlotNo);
		
		// The deleted slot can no longer be a rollback target.
		if (_deleteSlotNo == _rollbackSlotNo) {
			_rollbackSlotNo = 0;
		}
		// When no character remains, the preview and both slot numbers are cleared.
		if (!MenuManager.Instance.SelectFirstCharacter()) {
			MenuManager.Instance.DeleteLocalPC();
			_selectedSlotNo = _rollbackSlotNo = 0;
		}
				
		// Reads the slot selected after deletion and saves it, so the stored selection never
		// points at the deleted slot.
		_selectedSlotNo = PridaRix.JDGameData.GetSelectedSlotNo();
		PridaRix.JDGameData.SaveSlotNo(_selectedSlotNo);
		PridaRix.JDGameData.Flush();
		MenuManager.Instance.DeleteLocalPC();
		// With slot 0 no character is left, so no preview is created.
		if (_selectedSlotNo > 0) {
			MenuManager.CreateLocalPC(PridaRix.JDGameData.GetSelCharClassType());
			MenuManager.Instance.PositionLocalPC_CharSelect();
		}
		// Redraws the slot buttons so the deleted slot shows Add again.
		refreshCharacterSelectPanel();
	}
}
