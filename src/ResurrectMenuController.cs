/*
 * Runs the resurrect prompt for the local character. Each time the prompt is enabled it sets the
 * menu phase, hides the pause menu and pause button, and shows a gold price in multiplayer time
 * attack or a gem price otherwise. It also stops a time-attack timer and lays out buttons for the
 * equipable items picked up this run. Disabling clears the phase, restores the pause button and
 * destroys those buttons. The player either pays to resurrect, or gives up and returns to the main
 * menu, confirming first when items would be lost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using obritia.Game;

public class ResurrectMenuController : MonoBehaviour 
{
	public SpriteText _resurrectQuestion;
	public UIButton _resurrectNow;
	public UIButton _giveUp;
	public UIButton _dropItem;
	public SpriteText _textGiveUpWarning;
	public SpriteText _textAddBonusTime;
	public SpriteText _textTips;
	public PriceController _price;

	private GameObject _pauseBtn;
	/// <summary>
	/// Item buttons cloned by showDroppedItems; clearTempObjs destroys them on disable, so each
	/// opening starts empty.
	/// </summary>
	private List<GameObject> _tempObjs = new List<GameObject>();
	/// <summary>
	/// Set once this run's item list is non-empty; OnGiveUp then asks for confirmation before
	/// leaving.
	/// </summary>
	private bool pickUpItem;
	
	void Awake()
	{
		transform.gameObject.SetActiveRecursively(false);
		_resurrectQuestion.Text = TorchStringTable.Instance.GetString("resurrect_question");
		_giveUp.Text = TorchStringTable.Instance.GetString("give_up");
		_textGiveUpWarning.Text = TorchStringTable.Instance.GetString("give_up_warning");
		_textAddBonusTime.Text = string.Empty;
		_textTips.Text = string.Empty;
	}

	void OnEnable()
	{
		JDConfig.Instance._menuPhase = true;
		pickUpItem = false;

		GameObject pauseUIObj = GameObject.Find("UI_PauseMenu");
		if (null != pauseUIObj)
		{
			PauseMenuController pauseUI = pauseUIObj.GetComponent<PauseMenuController>();
			pauseUI.Hide();
		}

		_pauseBtn = GameObject.Find("UI_PauseBtn");
		if (null != _pauseBtn)
		{
			_pauseBtn.SetActiveRecursively(false);
		}

		if (JDConfig.Instance.IsMultiTimeAttack())
		{
			_resurrectNow.Text = TorchStringTable.Instance.GetString("resurrect_now");
			_price.SetPrice_Gold((uint) TimeAttackContext.Instance.ResurrectGold);
		}
		else
		{
			_resurrectNow.Text = TorchStringTable.Instance.GetString("resurrect_now");
			_price.SetPrice_Gem(JDConfig.ResurrectGemPrice);
			if (JDConfig.Instance.IsUnlimitTower())
			{
				// Unlimited tower offers 30 bonus time, the same amount OnResurrectNow adds when
				// offline.
				_textAddBonusTime.Text = string.Format(TorchStringTable.Instance.GetString("add_bonus_time_a"), 30);
			}
			else
			{
				_textAddBonusTime.Text = string.Empty;
			}
		}

		if (JDConfig.Instance.IsTimeAttack())
			TimeAttackContext.Instance.StopTimer();
		
		_textTips.Text = TorchLoadingManager.Instance.GetRandomResurrectTip();

		showDroppedItems();
	}
	
	void OnDisable()
	{
		JDConfig.Instance._menuPhase = false;

		if (null != _pauseBtn)
		{
			_pauseBtn.SetActiveRecursively(true);
		}

		clearTempObjs();
	}

	void clearTempObjs()
	{
		foreach (GameObject obj in _tempObjs)
		{
			if (null != obj)
				GameObject.Destroy(obj);
		}
		_tempObjs.Clear();
	}

	void showDroppedItems()
	{
		_dropItem.gameObject.SetActiveRecursively(false);

		Transform pcLocalTff = ObjectManager.Instance.GetLocalPC();
		TorchPCLocalController pcLocal = pcLocalTff.GetComponent<TorchPCLocalController>();
		// With nothing picked up there is nothing to lose, so the warning stays hidden and
		// pickUpItem stays false.
		if (pcLocal._gameResult.itemList.Count == 0)
		{
			_textGiveUpWarning.gameObject.SetActiveRecursively(false);
			_dropItem.gameObject.SetActiveRecursively(false);
			return;
		}

		pickUpItem = true;
		_textGiveUpWarning.gameObject.SetActiveRecursively(true);
		
		Vector3 pos = _dropItem.transform.localPosition;
		pos.z = 0.0f;
		int dropItemCount = 0;
		foreach (JDSaveData_v1.PerItemInfo itemInfo in pcLocal._gameResult.itemList)
		{
			TorchItemDef.ItemData itemData = PridaRix.JDItemTable.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
			if (itemData == null)
			{
				TorchLogger.LogError("[ERROR] cannot find item data - " + itemInfo.itemType);
				continue;
			}

			if (itemData.IsEquipable() == false)
				continue;
			
			// Each clone sits one button width plus 20 further right. Entries without a
			// definition, or that cannot be equipped, get no button and leave no gap.
			pos.x = (_dropItem.width + 20.0f) * dropItemCount;
			pos.z = -0.1f;

			GameObject clonedButton = Instantiate(_dropItem.gameObject) as GameObject;
			clonedButton.transform.parent = transform;
			clonedButton.transform.localRotation = Quaternion.identity;
			clonedButton.transform.localPosition = pos;

			UIButton button = clonedButton.GetComponent<UIButton>();
			button.Text = TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName, 1);

			GameObject itemIconObj = InvenMenuController.CreateItemIconObject(itemData, 1.0f);
			if (null != itemIconObj)
			{
				itemIconObj.transform.parent = clonedButton.transform;
				itemIconObj.transform.localPosition = Vector3.forward * -0.1f;
				itemIconObj.transform.localRotation = Quaternion.identity;
			}
			
			_tempObjs.Add(clonedButton);
			dropItemCount++;
		}

		// reset center holizontally
		float centerX = (dropItemCount-1) * (_dropItem.width + 20.0f) / 2.0f;
		// Shifting every clone left by half the row span centres the row on x 0 and keeps the
		// template's y. With width 100 and three buttons, x starts at 0, 120 and 240, centerX is
		// 120, and the final x values are -120, 0 and 120.
		foreach (GameObject obj in _tempObjs)
		{
			pos = obj.transform.localPosition;
			pos.x -= centerX;
			obj.transform.localPosition = pos;
		}
	}

	void OnResurrectNow()
	{
		TorchLogger.Log("OnResurrectNow");

		// Lacking gold in multiplayer time attack only logs a warning and returns, leaving the
		// menu open. Lacking gems instead opens a buy-gem dialog under the first UI camera.
		if (JDConfig.Instance.IsMultiTimeAttack())
		{
			ulong haveGold = PridaRix.JDGameData.Gold;
			if ((long) haveGold < TimeAttackContext.Instance.ResurrectGold)
			{
				TorchLogger.LogWarning("Not enough gold");
				return;
			}
		}
		else
		{
			if (PridaRix.JDGameData.Gem < JDConfig.ResurrectGemPrice)
			{
				GameObject prefBuyGem = Resources.Load("Dialog_BuyGem") as GameObject;
				GameObject dlgBuyGem = Instantiate(prefBuyGem) as GameObject;
				dlgBuyGem.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
				dlgBuyGem.transform.localRotation = Quaternion.identity;
				dlgBuyGem.transform.localPosition = Vector3.forward * 1f;
				return;
			}
			
			// For offline tracking.
			PridaRix.JDGameData.AddOfflinePurchaseRecord_Resurrect();
		}

		// Hiding the menu runs OnDisable, which restores the pause button and destroys the item
		// clones. If the character or its controller is then missing, the method returns with the
		// menu closed and nothing charged.
		gameObject.SetActiveRecursively(false);
		
		Transform pcLocalTff = ObjectManager.Instance.GetLocalPC();
		if (null == pcLocalTff)
			return;
		
		TorchPCLocalController pcLocal = pcLocalTff.GetComponent<TorchPCLocalController>();
		if (null == pcLocal)
			return;

		if (JDConfig.Instance.IsMultiTimeAttack())
		{
			pcLocal.UpdateGold(-TimeAttackContext.Instance.ResurrectGold);
		}
		else
		{
			pcLocal.UpdateGem(-(int)JDConfig.ResurrectGemPrice);
			TorchItemQuestHelper.UpdateItemQuest(TorchItemQuestHelper._resurrectExecuter);
		}

		pcLocal.StopResurrectUI();

		PridaRix.JDGameData.Flush();

		// Offline, the client resurrects the character at full health and mana itself, after
		// adding 30 bonus time in unlimited tower or resuming a stopped time-attack timer. Online,
		// it only sends the request with the local character's id.
		if (Network.Instance._offlineMode)
		{
			if (JDConfig.Instance.IsUnlimitTower())
				TimeAttackContext.Instance.AddBonusTime(30);
			else if (JDConfig.Instance.IsTimeAttack())
				TimeAttackContext.Instance.ResumeTimer();
			pcLocal.Resurrect((int) (pcLocal._MaxHP), (int) (pcLocal._MaxMana));
		}
		else
		{
			Network.Instance.SendResurrectReq(ObjectManager.Instance.GetLocalPCObjectId());
		}
	}

	void OnBtnRetry()
	{
		MenuManager.RetryGameScene();
	}

	void OnGiveUp()
	{
		if (pickUpItem == true)
		{
			ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 1.0f);
			dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
			dialog._textMessage.Text = TorchStringTable.Instance.GetString("warn_item_loss");
			dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes");
			dialog._btnCancel.Text = TorchStringTable.Instance.GetString("no");
			dialog._callbackOK = OnReallyGiveUp;
			dialog.Show(true);
		}
		else
		{
			OnReallyGiveUp(null);
		}
	}

	void OnReallyGiveUp(ModalDialogController dialog)
	{
		TorchLogger.Log("OnGiveUp");
		// The coroutine is started by name, so this string must match the method name exactly; a
		// rename breaks it without a compile error.
		StartCoroutine("Process_GiveUp");
	}

	/// <summary>
	/// Hides the menu's children and its own button, shows the fail title for 2.5 seconds, then
	/// returns to the main menu with unlimited tower or shop as the target.
	/// </summary>
	IEnumerator Process_GiveUp()
	{
		UnityUtil.ShowChildren(transform, false);
		GetComponent<UIButton>().Hide(true);

		TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("fail"), TorchTitleMessage.BackColor.e_Red);
		yield return new WaitForSeconds(2.5f);

		if (JDConfig.Instance.IsUnlimitTower())
		{
			MenuManager.BackToMainMenu("unlimitedtower");
		}
		else
		{
			MenuManager.BackToMainMenu("shop");
		}
	}
}
