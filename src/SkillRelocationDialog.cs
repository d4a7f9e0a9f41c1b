/*
 * Shows a character's skills as groups of buttons and lets the player equip one skill per group.
 * OnEnable links each button to a SkillButtonPair holding its table, save and level data, and
 * shows the first equipped skill of each group on that group's icon. A tap stores the selected
 * button and calls showEquipButtonAndDescription, which fills the text and enables equipping.
 * OnBtnEquipSkill then moves the equipped flag and saves. Skills in relocDirtySkills carry an
 * exclamation mark until viewed, and OnDisable clears any that remain.
 */
using UnityEngine;
using System.Collections.Generic;
using obritia.Game;

public class SkillRelocationDialog : MonoBehaviour {
	/// <summary>
	/// Pairs one skill button with the data OnEnable resolves for it; the button's Data points back
	/// to this pair so input handlers can recover it.
	/// </summary>
	[System.Serializable]
	public class SkillButtonPair	{
		public UIButton _btn;
		public int _skillIndex;

		/// <summary>
		/// Filled by OnEnable at runtime and left null when the index is -1 or the skill table has
		/// no entry for it.
		/// </summary>
		[HideInInspector]
		public TorchPCSkillTable.Skill _skill = null;
		[HideInInspector]
		public JDSaveData_v1.PerSkillInfo _skillInfo = null;
		[HideInInspector]
		public SkillLevelData _skillLevelData = null;
		[HideInInspector]
		public SkillButtonGroup _sbg = null;

		/// <summary>
		/// Clears the runtime data so nothing from a previous opening survives, and records the
		/// owning group so equipping can reach its icon.
		/// </summary>
		public void Init(SkillButtonGroup sbg)	{
			_btn.Text = string.Empty;
			_skill = null;
			_skillInfo = null;
			_skillLevelData = null;
			_sbg = sbg;
		}
	}

	/// <summary>
	/// At most one pair per group ends up equipped; _btnEquipedSkill shows it, and its Data holds
	/// that pair or null.
	/// </summary>
	[System.Serializable]
	public class SkillButtonGroup	{
		public SkillButtonPair[] _btnPairs;
		public UIButton _btnEquipedSkill;
		public int _skillGroup;
	}

	public UIButton _btnEquipSkill;
	public SpriteText _btnSkillTitle;
	public SpriteText _btnDesc;
	public SkillButtonGroup[] _skillButtonGroups;
	UIButton _selectedButton = null;
	Transform _selectCircleAnim;

	void OnEnable()	{
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		_btnEquipSkill.Text = TorchStringTable.Instance.GetString("equip", true);
		_btnSkillTitle.Text = string.Empty;
		_btnDesc.Text = string.Empty;

		foreach( SkillButtonGroup sbg in _skillButtonGroups )	{
			int skillGroup = sbg._skillGroup;
			SkillButtonPair equipedPair = null;
			foreach( SkillButtonPair btnPair in sbg._btnPairs )	{
				btnPair.Init(sbg);

				// Set before the -1 check, so even empty slots carry a pair.
				btnPair._btn.Data = btnPair;
				int skillIdx = btnPair._skillIndex;
				// A -1 index marks an empty slot, which keeps its cleared text and gets no input
				// delegate.
				if( skillIdx == -1 )	continue;

				// The selected character's class value is reused as the race id for both table
				// lookups.
				TorchRaceContext.eRaceID passiveSkillRaceID = (TorchRaceContext.eRaceID)( (int)PridaRix.JDGameData.GetSelCharClassType() );

				// 스킬 패시브 정보
				btnPair._skill = TorchPCSkillTable.Instance.GetSkill(passiveSkillRaceID, skillIdx);

				// When the character lacks the skill, skillLv stays 0 and level data is still
				// fetched for level 0.
				if( btnPair._skill != null )	{
					// 스킬 패시브 레벨 검사
					uint skillLv = 0;

					// 캐릭터 스킬 정보
					btnPair._skillInfo = PridaRix.JDGameData.GetSelCharSkill((uint)skillIdx);
					if( btnPair._skillInfo == null )	{
						// The skill is in the table but the character does not have it, so its
						// button is hidden.
						btnPair._btn.gameObject.SetActiveRecursively(false);
					}					
					else	{
						skillLv = btnPair._skillInfo.skillLevel;
						// 복수의 스킬이 장착된 경우 최초로 검출된 것 이외의 스킬은 장착 설정을 취소한다.
						if( btnPair._skillInfo.equiped )	{
							if( equipedPair == null )
								equipedPair = btnPair;
							else
								btnPair._skillInfo.equiped = false;
						}

						btnPair._btn.gameObject.SetActiveRecursively(true);
						if( PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Contains((uint)btnPair._skillIndex) )
							SkillMenuController.Instance.showExclamationMark(btnPair._btn.gameObject.transform, false, true);
					}

					// 스킬 레벨 정보를 읽어 온다.
					btnPair._skillLevelData = TorchSkillLevelTable.GetSkillLevelData(passiveSkillRaceID, (uint)skillIdx, skillLv);
				}

				btnPair._btn.SetInputDelegate(OnSkillSelected);
			}

			if( equipedPair != null )	{
				// The icon copies the equipped button's material and keeps its pair in Data, which
				// OnBtnEquipSkill later reads as the skill to unequip.
				sbg._btnEquipedSkill.Data = equipedPair;
				sbg._btnEquipedSkill.SetMaterial(equipedPair._btn.gameObject.GetComponent<MeshRenderer>().material);
				sbg._btnEquipedSkill.gameObject.SetActiveRecursively(true);
			}
			else	{
				sbg._btnEquipedSkill.Data = null;
				sbg._btnEquipedSkill.gameObject.SetActiveRecursively(false);
			}
		}

		_selectedButton = null;
		_btnEquipSkill.SetControlState(UIButton.CONTROL_STATE.DISABLED);

		// Looked up under the parent rather than this dialog; OnSkillSelected moves it onto each
		// tapped button.
		_selectCircleAnim = UnityUtil.FindChild(transform.parent, "UI_Emphas_Circle");
	}

	void OnDisable()	{
		if( null != _selectCircleAnim )	{
			_selectCircleAnim.gameObject.SetActiveRecursively(false);
		}

		// 전체 초기화시 느낌표 제거.
		if( PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Count > 0 )	{
			// Drops marks for skills never viewed and saves; the menu buttons are hidden and shown
			// again so they redraw.
			PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Clear();
			PridaRix.JDGameData.SetDirty();
			PridaRix.JDGameData.Flush();

			SkillMenuController.Instance.updateExclamationMarkOfTabs();
			MenuManager.Instance.ShowMenuButtons(false);
			MenuManager.Instance.ShowMenuButtons(true);
		}
	}

	void OnBtnEquipSkill()	{
		if( null == _selectedButton )	return;

		SkillButtonPair btnPair = (SkillButtonPair)_selectedButton.Data;
		SkillLevelData skLevel = btnPair._skillLevelData;
		if( skLevel == null )	return;

		UIButton equippedIcon = btnPair._sbg._btnEquipedSkill;
		equippedIcon.SetMaterial(btnPair._btn.gameObject.GetComponent<MeshRenderer>().material);
		equippedIcon.gameObject.SetActiveRecursively(true);

		// Read before equippedIcon.Data is replaced at the end, so it is the previously equipped
		// pair.
		SkillButtonPair oldPair = (SkillButtonPair)equippedIcon.Data;
		if( oldPair != null )	{
			oldPair._skillInfo.equiped = false;
		}
		btnPair._skillInfo.equiped = true;
		PridaRix.JDGameData.SetDirty();
		PridaRix.JDGameData.Flush();
		_btnEquipSkill.SetControlState(UIButton.CONTROL_STATE.DISABLED);

		equippedIcon.Data = btnPair;
	}

	void OnSkillSelected(ref POINTER_INFO ptr)
	{
		// Only taps change the selection.
		if( ptr.evt != POINTER_INFO.INPUT_EVENT.TAP )
			return;

		_selectedButton = (UIButton)ptr.targetObj;

		showEquipButtonAndDescription();

		// Subtracting Vector3.forward places the circle one unit toward negative z from the
		// button.
		_selectCircleAnim.position = _selectedButton.transform.position - Vector3.forward;
		_selectCircleAnim.localRotation = Quaternion.identity;
		_selectCircleAnim.gameObject.SetActiveRecursively(true);
	}

	void showEquipButtonAndDescription()
	{
		if( null == _selectedButton )	return;

		SkillButtonPair btnPair = (SkillButtonPair)_selectedButton.Data;
		TorchPCSkillTable.Skill skill = btnPair._skill;
		// Each of the three guards clears the title and description and disables equipping when
		// data is missing.
		if( skill == null )	{
			_btnEquipSkill.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			_btnSkillTitle.Text = string.Empty;
			_btnDesc.Text = string.Empty;

			return;
		}

		TorchRaceContext.eRaceID passiveSkillRaceID = (TorchRaceContext.eRaceID)( (int)PridaRix.JDGameData.GetSelCharClassType() );

		// char skill 캐릭터 스킬 정보
		if( btnPair._skillInfo == null  )	{
			_btnEquipSkill.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			_btnSkillTitle.Text = string.Empty;
			_btnDesc.Text = string.Empty;

			return;
		}

		SkillLevelData skLevel = btnPair._skillLevelData;
		if( skLevel == null )	{
			_btnEquipSkill.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			_btnSkillTitle.Text = string.Empty;
			_btnDesc.Text = string.Empty;

			return;
		}

		// Equipping is offered only for a skill that is not already equipped.
		if( !btnPair._skillInfo.equiped )
			_btnEquipSkill.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		else
			_btnEquipSkill.SetControlState(UIButton.CONTROL_STATE.DISABLED);

		// A level 3 skill shows its localized name followed by " Lv.3".
		_btnSkillTitle.Text = TorchStringTable.Instance.GetString(skLevel.SkillName, true)+" Lv." + skLevel.SkillLevel.ToString();
		_btnDesc.Text = TorchStringTable.Instance.GetString(skLevel.Description, true);

		// Viewing a skill removes it from relocDirtySkills, and only a successful removal marks
		// data dirty and updates the button and tab marks.
		if( PridaRix.JDGameData.GetSelectedCharData().relocDirtySkills.Remove((uint)btnPair._skillIndex) )	{
			PridaRix.JDGameData.SetDirty();

			SkillMenuController.Instance.deleteExclamationMark(_selectedButton.transform);
			SkillMenuController.Instance.updateExclamationMarkOfTabs();
		}
	}
}
