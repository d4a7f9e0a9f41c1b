/*
 * Builds the end-of-stage result screen and writes the outcome to save data when the object is
 * enabled. SetSuccess must be called before activation, because OnEnable reads _success for the
 * title and rank. OnEnable shows play time and gold, rates damage taken against max HP, adds a
 * time-attack key item, and creates a panel for each gained item while adding it to the inventory.
 * It then updates the stage's best rank and unlocked stage and flushes. OnBtnNext returns to the
 * stage menu, asking once for a store rating after stage 2 or 5.
 */
using UnityEngine;
using obritia.Game;

public class GameResultMenuController : MonoBehaviour 
{
	public	UIButton		_nextBtn;
	public	SpriteText		_skillUnlockNoti;
	public	SpriteText		_killCount;
	public	SpriteText		_timeCount;
	public	SpriteText		_deathCount;
	public	SpriteText		_dpsCount;
	public	SpriteText		_textItem;
	public	SpriteText		_textTitle;
	public	UIButton		_btnRank;
	
	public	SpriteText		_textClearTimeTitle;

	public	SpriteText		_textGoldTitle;
	public	SpriteText		_textGold;
	
	public	Transform		_itemPos;

	/// <summary>
	/// Set by SetSuccess. It picks the title outside single-player modes and decides whether a rank
	/// is earned.
	/// </summary>
	private bool			_success;
	/// <summary>
	/// Keeps the rating prompt to one showing per instance, so a second press of Next goes on to
	/// the stage menu.
	/// </summary>
	private bool			_starGradeAsked = false;
	
	void Awake ()
	{
		//hide.
		transform.gameObject.SetActiveRecursively(false);

		_skillUnlockNoti.Text = TorchStringTable.Instance.GetString("new_skill_unlocked");
		_nextBtn.Text = TorchStringTable.Instance.GetString("game_next");
		_textClearTimeTitle.Text = TorchStringTable.Instance.GetString("clear_time");
		_textGoldTitle.Text = TorchStringTable.Instance.GetString("get_gold");
	}
	
	void OnEnable ()
	{
		JDConfig.Instance._menuPhase = true;
		// Joystick off.
		
		TorchPCLocalController joystick = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		if (null != joystick)
		{
			joystick.ResetJoystickState();
			joystick._isJoystickMoveMode = false;
		}
		
		bool isSingleTimeAttack = JDConfig.Instance.IsSingleTimeAttack();
		
		// Single-player stages always get the stage-clear title. Win and lose titles apply only to
		// other modes.
		if (JDConfig.Instance.IsSingleNormal() || isSingleTimeAttack)
		{
			_textTitle.Text = string.Format(TorchStringTable.Instance.GetString("stage_clear_a"), JDConfig.Instance._stageNo);
			_textItem.Text = TorchStringTable.Instance.GetString("get_item") + ":";
		}
		else if(_success)
		{
			_textTitle.Text = TorchStringTable.Instance.GetString("win");
		}
		else
		{
			_textTitle.Text = TorchStringTable.Instance.GetString("lose");
		}
		
		TorchPCLocalController player = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		// 카이 상자를 따거나 한 경우, 데이터 갱신 필요. (한번에 여러개 획득하는 경우 대비해서 그냥 무조건 셋팅.)
		if (player._gameResult.itemList.Count > 0)
		{
			PridaRix.JDGameData.DirtyInven = true;	
		}
		
		// Turn off.
		_killCount.gameObject.SetActiveRecursively(false);
		_deathCount.gameObject.SetActiveRecursively(false);
		_dpsCount.gameObject.SetActiveRecursively(false);
		
		// Splits seconds into minutes and seconds: 135 s gives 2 min and 135 - 120 = 15 s. The
		// cast drops fractional seconds.
		uint playTime = (uint) player._gameResult.playTime;
		uint playTimeInMin = playTime / 60;
		
		playTime -= playTimeInMin * 60;
		
		_timeCount.Text = string.Format(TorchStringTable.Instance.GetString("min_sec"), playTimeInMin, playTime);
		
		// 타임어택 스테이지의 경우, 20%의 추가 골드를 add.
		if (isSingleTimeAttack)
		{
			// The bonus is 20% rounded half up: 38 gold gives 7.6 + 0.5 = 8.1, truncated to 8. The
			// bonus is added straight to saved gold.
			uint add = (uint) (player._gameResult.gold * 0.2f + 0.5f);
			PridaRix.JDGameData.Gold += add;
			_textGold.Text = player._gameResult.gold + " + [#E2FF00]" + add;
		}
		else
		{
			_textGold.Text = player._gameResult.gold + "";
		}
		
		// The unlock notice shows only when the result reports a new skill.
		_skillUnlockNoti.gameObject.SetActiveRecursively(player._gameResult.newSkillUnlock);
		
		JDSaveData_v1.PerStageInfo.Rank rank = JDSaveData_v1.PerStageInfo.Rank.None;
		
		// 승리시에만 순위 적용.
		if (_success)
		{
			// Ratio of total damage taken to max HP: below 2.0 is gold, below 3.2 silver,
			// otherwise bronze. For example, 250 damage on 100 max HP gives 2.5, which is silver.
			float fRank = player._gameResult.totalDamageFrom / player._MaxHP;
			if (fRank < 2.0f)
			{
				rank = JDSaveData_v1.PerStageInfo.Rank.Gold;
			}
			else if (fRank < 3.2f)
			{
				rank = JDSaveData_v1.PerStageInfo.Rank.Silver;
			}
			else
			{
				rank = JDSaveData_v1.PerStageInfo.Rank.Bronze;
			}
		}
		
		// Selects one third of the rank texture by horizontal offset. A rank value of 3 gives
		// offset 0, and a value of 1 gives 2 × 0.3333 = 0.6666.
		int offset = 3 - (int) rank;
		_btnRank.renderer.material.SetTextureOffset("_MainTex", new Vector2(offset * 0.3333f, 0));
		
		// 클리어 타임어택 스테이지의 경우 아이템은 별도. (이벤트로 사용 가능)
		if (isSingleTimeAttack)
		{
			JDSaveData_v1.PerItemInfo keyOfTime = new JDSaveData_v1.PerItemInfo();
			// The key item type depends on the stage band: below 15, 15 to 29, and 30 and up.
			if (JDConfig.Instance._stageNo < 15)
			{
				keyOfTime.itemType = 900020;
			}
			else if (JDConfig.Instance._stageNo < 30)
			{
				keyOfTime.itemType = 900021;
			}
			else
			{
				keyOfTime.itemType = 900022;
			}
			
			keyOfTime.stackCount = 1;
			
			// Appended to the result list so the loop below displays and saves it like any other
			// item.
			player._gameResult.itemList.Add(keyOfTime);
		}
		
		// ItemPanel prefab 로딩...
		Object itemPanel = Resources.Load("GainedItem");
		
		int countItem = 0;
		foreach (JDSaveData_v1.PerItemInfo item in player._gameResult.itemList)
		{
			// Item data 획득...
			TorchItemDef.ItemData itemData = TorchItemManager.Instance.GetItemData((TorchItemDef.ItemType) item.itemType);
			if (null == itemData)
			{
				TorchLogger.LogError(string.Format("GameResultMenuController: cannot find item - {0}", (TorchItemDef.ItemType) item.itemType));
				// An unknown item is skipped; later items, rank and stage saves and Flush still
				// run.
				continue;
			}			
			
			// ItemPanel instance 생성.
			GameObject instance = Instantiate(itemPanel) as GameObject;
			
			// 버튼의 사이즈를 얻어온다.
			UIButton button = instance.GetComponent<UIButton>();
			
			// ItemPanel 을 배치.
			instance.transform.parent =_itemPos;
			// Panels are laid out left to right, one button width plus 10 apart. countItem grows
			// only for known items, so skipped items leave no gap.
			instance.transform.localPosition = 
				new Vector3(countItem++ * (button.width + 10), 0, -0.15f);
			instance.transform.localRotation = Quaternion.identity;
			
			// 아이템 정보 기입.
			UIButton b = instance.GetComponent<UIButton>();
			
			b.Text = TorchColorTag.ColoredItemName(
				itemData.grade,
				itemData.displayName,
				item.stackCount, false);
			
			// ItemIcon Instance 생성.
			GameObject iconInstance = InvenMenuController.CreateItemIconObject(itemData, 1.0f);
			
			if (null != iconInstance)
			{
				// 그리고 ItemPanel 의 하위로 지정한다.
				iconInstance.transform.parent = instance.transform;
				
				// ItemPanel의 중앙에 배치.
				iconInstance.transform.localPosition = Vector3.forward * -0.1f;
				iconInstance.transform.localRotation = Quaternion.identity;
			}
			
			// Save here. (서버와 동기화... 서버도 주었다.)
			PridaRix.JDGameData.AddSelCharItem(item, true);	
		}
		
		// stage clear!!
		JDSaveData_v1.PerStageInfo stageInfo = PridaRix.JDGameData.GetSelCharStage(JDConfig.Instance._stageNo);
		if (JDConfig.Instance.IsSingleTimeAttack())
		{
			// Stores the larger enum value of the new and the stored rank.
			stageInfo.timeAttackRank = (JDSaveData_v1.PerStageInfo.Rank) Mathf.Max((float)rank,(float) stageInfo.timeAttackRank);	
		}
		else if(JDConfig.Instance.IsSingleNormal())
		{
			stageInfo.normalRank = (JDSaveData_v1.PerStageInfo.Rank) Mathf.Max((float)rank, (float)stageInfo.normalRank);	
		}
		
		// Clearing the highest unlocked stage unlocks the next one. Replaying an earlier stage
		// leaves Stage unchanged.
		if (JDConfig.Instance._stageNo == PridaRix.JDGameData.Stage)
			PridaRix.JDGameData.Stage = PridaRix.JDGameData.Stage + 1;
		
		// Saves the gold, items, ranks and stage changes above in one write.
		PridaRix.JDGameData.Flush();
	}
	
	void OnDisable ()
	{
		TorchPCLocalController joystick = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		if (null != joystick)
		{
			joystick._isJoystickMoveMode = true;
		}
	}

	void OnBtnNext ()
	{
		if (PridaRix.JDGameData.StarGrade == false && _starGradeAsked == false)
		{
			// The prompt appears only after stages 2 and 5, until the player accepts. Returning
			// early skips the menu change, so the next press of Next leaves.
			if (JDConfig.Instance._stageNo == 2 || JDConfig.Instance._stageNo == 5)
			{
				_starGradeAsked = true;
				
				ModalDialogController dialog = UIRootController.CreateSimpleModalDialog();
				dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
				dialog._textMessage.Text = TorchStringTable.Instance.GetString("request_star_grade");
				dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes");
				dialog._btnCancel.Text = TorchStringTable.Instance.GetString("no");
				dialog._callbackOK = OnStarGradeYes;
				dialog.Show(true);
				
				return;
			}
		}
		
		MenuManager.BackToMainMenu("stage");
	}

	void OnStarGradeYes (ModalDialogController dialog)
	{
		// go to app store.
		Application.OpenURL("https://itunes.apple.com/app/dark-avenger/idYOUR_APP_ID?ls=1&mt=8");
		
		// Marks the rating as done and saves, so the prompt check in OnBtnNext stays off
		// afterwards.
		PridaRix.JDGameData.StarGrade = true;
		PridaRix.JDGameData.Flush();
	}

	public void SetSuccess(bool success)
	{
		_success = success;	
	}
}
