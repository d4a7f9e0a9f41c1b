/*
 * A modal dialog that either upgrades one inventory item with enchant stones or turns a stack of
 * it into another item, paid with gold or gem. The mode comes from IsCompositable and is read in
 * every later step. Show checks the item, creates the stone icon and fills the panel through
 * updateEnchantUI. A buy button checks local balances, plays the effect in Process_Anim and then
 * sends a shop request. The answer callback shows an error or applies the result locally and
 * switches to the result panel; OK there rebuilds the panel or closes it. The item, stone and
 * table fields set by Show, createStoneImageObject and updateEnchantUI are shared by all later
 * steps, so those must run before any button.
 */
using System.Collections;
using UnityEngine;

public class EnchantItemDialog : MonoBehaviour
{
	public UIButton _btnTitle;
	public SpriteText _textGem;
	public SpriteText _textGold;
	public UIButton _btnEnchantByGem;
	public UIButton _btnEnchantByGold;
	public SpriteText _textEnchantByGemDesc;
	public SpriteText _textEnchantByGoldDesc;
	public SpriteAnimHandler _animEnchantEffect;
	public UIButton _btnItem;
	public UIButton _btnStone;
	public SpriteText _textItemCount;
	public SpriteText _textStoneCount;
	public SpriteText _textItemMinMax;
	public SpriteText _textAddMinMax;
	public SpriteText _textEnchantLevel;
	public SpriteText _textBeforeItemMinMax;
	public SpriteText _textAfterItemMinMax;
	public UIButton _btnArrow;
	public UIButton _btnMoru;
	public UIButton _btnPlus1;
	public UIButton _btnPlus2;
	public UIButton _btnOK;
	public Transform _enchantUIGroup;
	public Transform _resultUIGroup;

	private obritia.Game.JDSaveData_v1.PerItemInfo _itemInfo;
	/// <summary>
	/// Slot index of the item in the selected character's item list; -1 means not found, and Show
	/// stops on it.
	/// </summary>
	private int _itemIndex = -1;
	private TorchItemDef.ItemData _itemData;
	private GameObject _itemImgObj;

	/// <summary>
	/// In upgrade mode this is the player's stack of stones. After a successful composition it is
	/// the stack of the produced item.
	/// </summary>
	private obritia.Game.JDSaveData_v1.PerItemInfo _stoneItemInfo;
	/// <summary>
	/// In composition mode this holds the produced item, not a stone, since createStoneImageObject
	/// loads it from _dstItemType.
	/// </summary>
	private TorchItemDef.ItemData _stoneItemData;
	private GameObject _stoneImgObj;

	private TorchItemDef.ItemEnchantData _enchantData;
	private bool _composition;
	private TorchItemDef.ItemCompositionData _compositionData;
	/// <summary>
	/// Layout positions captured in OnEnable. showResultUI moves both buttons to x = 0 for the
	/// result view and puts these back afterwards.
	/// </summary>
	private Vector3 _itemImgPos;
	private Vector3 _stoneImgPos;
	/// <summary>
	/// Maps a shop error code to a message, reading it as a compose or an enchant error by
	/// _composition. A gem shortage goes to the shop prompt instead and returns early. Otherwise
	/// the dialog is hidden first, then a single-button error box is shown.
	/// </summary>
	private void showErrorUI(uint errorCode)
	{
		string errorMessage = string.Empty;
		if (_composition)
		{
			obritia.Shop.ComposeItemAns.Error type = (obritia.Shop.ComposeItemAns.Error)errorCode;
			switch (type)
			{
				case obritia.Shop.ComposeItemAns.Error.E_INVALID_ITEM:
					errorMessage = TorchStringTable.Instance.GetString("not_compositable_item");
					break;
				case obritia.Shop.ComposeItemAns.Error.E_NOT_ENOUGH_GEM:
					showNotEnoughErrorPopup(TorchStringTable.Instance.GetString("not_enough_gem"));
					return;
				case obritia.Shop.ComposeItemAns.Error.E_SYSTEM:
					errorMessage = string.Format(TorchStringTable.Instance.GetString("system_error_n"), errorCode);
					break;
			}
		}
		else
		{
			obritia.Shop.EnchantItemAns.Error type = (obritia.Shop.EnchantItemAns.Error)errorCode;
			switch (type)
			{
				case obritia.Shop.EnchantItemAns.Error.E_INVALID_ITEM:
					errorMessage = TorchStringTable.Instance.GetString("not_enchantable_item");
					break;
				case obritia.Shop.EnchantItemAns.Error.E_MAX_LEVEL:
					errorMessage = TorchStringTable.Instance.GetString("already_enchant_max_level");
					break;
				case obritia.Shop.EnchantItemAns.Error.E_NOT_ENOUGH_GEM:
					showNotEnoughErrorPopup(TorchStringTable.Instance.GetString("not_enough_gem"));
					return;
				case obritia.Shop.EnchantItemAns.Error.E_SYSTEM:
					errorMessage = string.Format(TorchStringTable.Instance.GetString("system_error_n"), errorCode);
					break;
			}
		}
		Hide();

		ModalDialogController mdc = UIRootController.CreateSimpleModalDialog(transform);
		mdc._flag = ModalDialogController.MB_OK;
		mdc._textMessage.Text = errorMessage;
		mdc._btnBackground.Text = TorchStringTable.Instance.GetString("error");
		mdc._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		mdc.Show();
	}

	/// <summary>
	/// isShow true switches to the result panel and false returns to the enchant panel. The three
	/// decoration buttons are turned back on first because the composition result hides them.
	/// </summary>
	private void showResultUI(bool isShow, bool isSuccess = true)
	{
		_enchantUIGroup.gameObject.SetActiveRecursively(!isShow);
		_resultUIGroup.gameObject.SetActiveRecursively(isShow);
		_btnMoru.gameObject.SetActiveRecursively(true);
		_btnPlus1.gameObject.SetActiveRecursively(true);
		_btnPlus2.gameObject.SetActiveRecursively(true);
		if(isShow)
		{
			_btnOK.Text = TorchStringTable.Instance.GetString("ok");

			// The composition result centres the produced item (x = 0) with its count and hides
			// the source item, arrow and level. The upgrade result centres the item instead, and
			// the arrow only appears on success.
			if (_composition)
			{
				Vector3 startPos = _stoneImgPos;
				startPos.x = 0f;
				_btnStone.transform.localPosition = startPos;
				
				_textStoneCount.Text = "x" + _compositionData._dstCount;
				_textBeforeItemMinMax.Text = string.Empty;
				_textAfterItemMinMax.Text = string.Empty;
				_textEnchantLevel.gameObject.SetActiveRecursively(false);

				_btnItem.gameObject.SetActiveRecursively(false);
				_btnArrow.gameObject.SetActiveRecursively(false);
				_btnMoru.gameObject.SetActiveRecursively(false);
				_btnPlus1.gameObject.SetActiveRecursively(false);
				_btnPlus2.gameObject.SetActiveRecursively(false);
			}
			else
			{
				Vector3 startPos = _itemImgPos;
				startPos.x = 0f;
				_btnItem.transform.localPosition = startPos;
				
				_btnStone.gameObject.SetActiveRecursively(false);
				_btnArrow.gameObject.SetActiveRecursively(isSuccess);
			}
		}
		else
		{
			// Returning from a result makes both icons visible again and puts the one centred
			// button back where OnEnable recorded it.
			_btnItem.gameObject.SetActiveRecursively(true);
			_btnStone.gameObject.SetActiveRecursively(true);

			if (_composition)
			{
				_btnStone.transform.localPosition = _stoneImgPos;
				_textEnchantLevel.gameObject.SetActiveRecursively(false);
			}
			else
			{
				_btnItem.transform.localPosition = _itemImgPos;
			}
		}
	}
	
	void OnEnable()
	{
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);

		// Captured after the PositionOnScreen broadcast, so they include any layout it applies.
		_itemImgPos = _btnItem.transform.localPosition;
		_stoneImgPos = _btnStone.transform.localPosition;
	}

	void OnDisable()
	{
		// The two icons are owned by this dialog once Show has parented them, so they are
		// destroyed whenever it is disabled.
		if (null != _itemImgObj)
			Destroy(_itemImgObj);
		if (null != _stoneImgObj)
			Destroy(_stoneImgObj);
	}

	/// <summary>
	/// Closes the dialog and asks whether to go to the shop. Cancel reopens the enchant screen
	/// through the inventory controller rather than reshowing this instance.
	/// </summary>
	private void showNotEnoughErrorPopup(string message)
	{
		Hide();

		ModalDialogController mdc = UIRootController.CreateSimpleModalDialog(transform);
		mdc._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		mdc._textMessage.Text = message + "\n" + TorchStringTable.Instance.GetString("q_goto_shop");
		mdc._btnOK.Text = TorchStringTable.Instance.GetString("goto_shop");
		mdc._btnCancel.Text = TorchStringTable.Instance.GetString("cancel");
		mdc._callbackOK = OnGotoShop;
		mdc._callbackCancel = OnReturnToEnchant;
		mdc.Show();
	}

	private void OnGotoShop(ModalDialogController dialog)
	{
		InvenMenuController.Instance.OnBtnShop();
	}

	private void OnReturnToEnchant(ModalDialogController dialog)
	{
		InvenMenuController.Instance.OnInvenEnchantItem();
	}

	/// <summary>
	/// Checks local balances before any request. Gold is compared with the composition price, or
	/// with the enchant price for the item's level. Then the count is checked: composition needs
	/// the item's own stack to reach _srcCount, while an upgrade needs the stone stack to reach
	/// _stone.
	/// </summary>
	private void OnBtnEnchantByGold()
	{
		if (_composition)
		{
			if (PridaRix.JDGameData.Gold < _compositionData._gold)
			{
				showNotEnoughErrorPopup(TorchStringTable.Instance.GetString("not_enough_gold"));
				return;
			}
			if ((null == _itemInfo) || (_itemInfo.stackCount < _compositionData._srcCount))
			{
				showNotEnoughErrorPopup(TorchStringTable.Instance.GetString("not_enough_stone"));
				return;
			}
		}
		else
		{
			if (PridaRix.JDGameData.Gold < _enchantData.CalcGold(_itemData.level))
			{
				showNotEnoughErrorPopup(TorchStringTable.Instance.GetString("not_enough_gold"));
				return;
			}
			if ((null == _stoneItemInfo) || (_stoneItemInfo.stackCount < _enchantData._stone))
			{
				showNotEnoughErrorPopup(TorchStringTable.Instance.GetString("not_enough_stone"));
				return;
			}
		}

		// The coroutine is started by name with useGem = false; the actual request is sent only
		// after the animation.
		StartCoroutine("Process_Anim", false);
	}

	/// <summary>
	/// Same checks as the gold path, but against the gem balance and the gem price, and starts the
	/// sequence with useGem = true.
	/// </summary>
	private void OnBtnEnchantByGem()
	{
		if (_composition)
		{
			if (PridaRix.JDGameData.Gem < _compositionData._gem)
			{
				showNotEnoughErrorPopup(TorchStringTable.Instance.GetString("not_enough_gem"));
				return;
			}
			if ((null == _itemInfo) || (_itemInfo.stackCount < _compositionData._srcCount))
			{
				showNotEnoughErrorPopup(TorchStringTable.Instance.GetString("not_enough_stone"));
				return;
			}
		}
		else
		{
			if (PridaRix.JDGameData.Gem < _enchantData.CalcGem(_itemData.level))
			{
				showNotEnoughErrorPopup(TorchStringTable.Instance.GetString("not_enough_gem"));
				return;
			}
			if ((null == _stoneItemInfo) || (_stoneItemInfo.stackCount < _enchantData._stone))
			{
				showNotEnoughErrorPopup(TorchStringTable.Instance.GetString("not_enough_stone"));
				return;
			}
		}
		
		StartCoroutine("Process_Anim", true);
	}
	
	/// <summary>
	/// Hides the enchant panel while the effect plays. It waits a fixed 0.5 s, then polls each
	/// frame until the animation ends, and only then sends the shop request. The result arrives
	/// later through the answer callbacks.
	/// </summary>
	private IEnumerator Process_Anim(bool useGem)
	{
		_animEnchantEffect.gameObject.SetActiveRecursively(true);
		_enchantUIGroup.gameObject.SetActiveRecursively(false);
		
		_animEnchantEffect.StartAnim(0.5f, false);
		
		yield return new WaitForSeconds(0.5f);
		
		while (_animEnchantEffect.IsPlaying())
			yield return null;
		
		_animEnchantEffect.gameObject.SetActiveRecursively(false);
		
		if (_composition)
			doComposeSelectedItem(useGem);
		else
			doEnchantSelectedItem(useGem);
	}
	
	private void doEnchantSelectedItem(bool useGem)
	{
		// The answer is delivered to OnMessage_EnchantItemAns. If sending returns false, only a
		// log entry is written.
		if (!ShopClient.Instance.SendEnchantReq(OnMessage_EnchantItemAns, _itemInfo, (uint)_itemIndex, useGem))
		{
			TorchLogger.LogError("[ERROR] Shop server is not connected -> cannot send enchant packet");
			return;
		}
	}
	
	private void doComposeSelectedItem(bool useGem)
	{
		// The answer is delivered to OnMessage_ComposeItemAns. If sending returns false, only a
		// log entry is written.
		if (!ShopClient.Instance.SendComposeItemReq(OnMessage_ComposeItemAns, _itemInfo, (uint)_itemIndex, useGem))
		{
			TorchLogger.LogError("[ERROR] Shop server is not connected -> cannot send composeItem packet");
			return;
		}
	}
	
	private void showEnchantButtons(bool isShow)
	{
		_btnEnchantByGem.gameObject.SetActiveRecursively(isShow);
		_btnEnchantByGold.gameObject.SetActiveRecursively(isShow);
	}
	
	/// <summary>
	/// Rebuilds all panel text from the current item state and returns false only when the enchant
	/// table has no row for the next level. Show then destroys the icons, and OnBtnEnchantResultOK
	/// closes the dialog.
	/// </summary>
	private bool updateEnchantUI()
	{
		if (_composition)
		{
			_btnTitle.Text = TorchStringTable.Instance.GetString("composition") + " " + _itemData.displayName;
			
			uint itemCount = 0;
			// _itemInfo is null after a composition has used up the whole stack, so the count
			// reads 0 and the buy buttons are hidden.
			if (null != _itemInfo)
				itemCount = _itemInfo.stackCount;
			
			_btnItem.Text = _itemData.displayName + "\r\n" + TorchStringTable.Instance.GetString("possession") + " " + itemCount.ToString();
			_btnStone.Text = _stoneItemData.displayName;
			if (_compositionData._srcCount > itemCount)
			{
				_textItemCount.Color = Color.red;
				showEnchantButtons(false);
			}	
			else
			{
				_textItemCount.Color = Color.white;
				showEnchantButtons(true);
			}
			
			_textItemCount.Text = "x" + _compositionData._srcCount;
			_textStoneCount.Text = "x" + _compositionData._dstCount;
			_textItemMinMax.Text = string.Empty;
			_textAddMinMax.Text = string.Empty;
			_textEnchantLevel.gameObject.SetActiveRecursively(false);
			
			_textGold.Text = _compositionData._gold.ToString();
			_textGem.Text = _compositionData._gem.ToString();
			
			_btnEnchantByGem.Text = TorchStringTable.Instance.GetString("composition");
			_btnEnchantByGold.Text = TorchStringTable.Instance.GetString("composition");
		}
		else
		{
			_btnTitle.Text = TorchStringTable.Instance.GetString("upgrade") + " " + _itemData.displayName;
			
			_btnItem.Text = _itemData.displayName;
			uint itemCount = 0;
			// Looked up again on every rebuild, so the count reflects stones spent or a stack
			// removed by applyEnchantResult.
			_stoneItemInfo = PridaRix.JDGameData.GetSelCharItem(_stoneItemData.id);
			if (null != _stoneItemInfo)
				itemCount = _stoneItemInfo.stackCount;
			
			_btnStone.Text = _stoneItemData.displayName + " (" + TorchStringTable.Instance.GetString("possession") + " " + itemCount.ToString() + ")";
	
			_enchantData = TorchItemEnchantTable.GetEnchantData(_itemData.id, _itemInfo.enchantLevel + 1);
			if (_enchantData == null)
			{
				return false;
			}

			if (_enchantData._stone > itemCount) 
			{
				_textStoneCount.Color = Color.red;
				showEnchantButtons(false);
			}
			else
			{
				_textStoneCount.Color = Color.white;
				showEnchantButtons(true);
			}
			
			_textItemCount.Text = string.Empty;
			_textStoneCount.Text = "x" + _enchantData._stone;
			
			// Adds the _minVal of levels 1 through the current level, then adds the next level's
			// row. The next-level stat is the current stat scaled by the ratio of the two sums.
			// Example with a non-cloth item: before 10 and after 15 give 115/110 ≈ 1.0455; minVal
			// 40 becomes (uint)(41.82 + 0.5) = 42, so +2, and maxVal 60 becomes 63, so +3.
			uint beforeAddMinVal = 0;
			for (uint i=1; i<=_itemInfo.enchantLevel; ++i)
			{
				TorchItemDef.ItemEnchantData enchantData = TorchItemEnchantTable.GetEnchantData(_itemData.id, i);
				beforeAddMinVal += enchantData._minVal;
			}
			uint afterAddMinVal = beforeAddMinVal + _enchantData._minVal;

			float magicNumber = 0f;
			// Hair and body weight each summed point by 0.8, gloves and boots by 0.6, and all
			// other categories by 1. With before 10 and after 15, body gives 112/108 and boots
			// give 109/106.
			if (_itemData.category == TorchItemDef.ItemCategory.Cloth_Hair || _itemData.category == TorchItemDef.ItemCategory.Cloth_Body)
				magicNumber = (100f + 0.8f*afterAddMinVal) / (100f + 0.8f*beforeAddMinVal);
			else if (_itemData.category == TorchItemDef.ItemCategory.Cloth_Gloves || _itemData.category == TorchItemDef.ItemCategory.Cloth_Boots)
				magicNumber = (100f + 0.6f*afterAddMinVal) / (100f + 0.6f*beforeAddMinVal);
			else
				magicNumber = (float)(100 + afterAddMinVal) / (float)(100 + beforeAddMinVal);

			uint deltaMinVal = (uint)((float)(_itemInfo.minVal) * magicNumber + 0.5f) - _itemInfo.minVal;
			uint deltaMaxVal = (uint)((float)(_itemInfo.maxVal) * magicNumber + 0.5f) - _itemInfo.maxVal;
			// A preview never shows a gain below 1, even when rounding leaves the stat unchanged.
			if (deltaMinVal == 0)
				deltaMinVal = 1;
			if (deltaMaxVal == 0)
				deltaMaxVal = 1;
			// Weapons preview the min-max range; cloth previews only minVal, matching
			// applyEnchantResult, which stores one value for non-weapons.
			if (_itemData.IsWeapon())
			{
				_textItemMinMax.Text = _itemInfo.minVal.ToString() + "-" + _itemInfo.maxVal.ToString();
				_textAddMinMax.Text = "+ " + deltaMinVal.ToString() + "-" + deltaMaxVal.ToString();
			}
			else if (_itemData.IsCloth())
			{
				_textItemMinMax.Text = _itemInfo.minVal.ToString();
				_textAddMinMax.Text = "+ " + deltaMinVal.ToString();
			}
			
			_textEnchantLevel.gameObject.SetActiveRecursively(true);
			_textEnchantLevel.Text = _itemInfo.enchantLevel.ToString() + "/" + TorchItemEnchantTable.GetMaxEnchantLevel(_itemData.id).ToString();

			_textGold.Text = _enchantData.CalcGold(_itemData.level).ToString();
			_textGem.Text = _enchantData.CalcGem(_itemData.level).ToString();


			_btnEnchantByGem.Text = TorchStringTable.Instance.GetString("upgrade");
			_btnEnchantByGold.Text = TorchStringTable.Instance.GetString("upgrade");
			// The gem path always displays 100%; the gold path displays the table's
			// _successProb100.
			_textEnchantByGemDesc.Text = TorchStringTable.Instance.GetString("success") + " 100%";
			_textEnchantByGoldDesc.Text = TorchStringTable.Instance.GetString("success") + " " + _enchantData._successProb100 + "%";			
		}
		
		return true;
	}
	
	/// <summary>
	/// Besides building the icon, this sets _compositionData (composition mode) and _stoneItemData,
	/// which updateEnchantUI and the buy buttons read. It returns null when no item data exists for
	/// the chosen type.
	/// </summary>
	private GameObject createStoneImageObject()
	{
		TorchItemDef.ItemType stoneType = TorchItemDef.ItemType.NormalStone;
		if (_composition)
		{
			_compositionData = TorchItemCompositionTable.GetCompositionData(_itemData.id);
			stoneType = _compositionData._dstItemType;
		}
		else
		{
			stoneType = _itemData.GetStoneType();
		}
		_stoneItemData = TorchItemManager.Instance.GetItemData(stoneType);
		if (_stoneItemData == null)
			return null;
		
		return InvenMenuController.CreateItemIconObject(_stoneItemData);
	}
	
	/// <summary>
	/// Refuses to open unless the data and save entry describe the same item type and the entry is
	/// found among the selected character's items. The caller's icon is then adopted as a child of
	/// the item button, set 0.1 units along negative z, and destroyed when the dialog is disabled.
	/// </summary>
	public void Show(TorchItemDef.ItemData itemData, obritia.Game.JDSaveData_v1.PerItemInfo itemInfo, GameObject itemImgObj)
	{
		if (itemData == null || itemInfo == null)
			return;
		if ((uint)itemData.id != itemInfo.itemType)
			return;
		
		_itemData = itemData;
		_itemInfo = itemInfo;
		_itemIndex = PridaRix.JDGameData.GetSelCharItemIndex(_itemInfo);
		if (_itemIndex == -1)
			return;
		
		_composition = itemData.IsCompositable();
		
		_stoneImgObj = createStoneImageObject();
		if (null == _stoneImgObj)
			return;
		
		itemImgObj.transform.parent = _btnItem.transform;
		itemImgObj.transform.localPosition = -Vector3.forward * 0.1f;
		itemImgObj.transform.localRotation = Quaternion.identity;
		_itemImgObj = itemImgObj;
		
		_stoneImgObj.transform.parent = _btnStone.transform;
		_stoneImgObj.transform.localPosition = -Vector3.forward * 0.1f;
		_stoneImgObj.transform.localRotation = Quaternion.identity;
		

		if (!updateEnchantUI())
		{
			Destroy(_itemImgObj);
			Destroy(_stoneImgObj);
			return;
		}
		
		UIRootController.ShowLikeModal(transform, true);
		// Registers the back key handler; Hide removes this registration again.
		UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
		showResultUI(false);
		_animEnchantEffect.gameObject.SetActiveRecursively(false);
	}
	
	private void OnClickBackButton(Transform topMostCtrl)
	{
		// Reacts only when this dialog is the top-most control, so a back press meant for a dialog
		// opened above it is ignored here.
		if (this.transform == topMostCtrl)
			OnBtnCancel();
	}
	
	private void OnBtnCancel()
	{
		Hide();
	}
	
	/// <summary>
	/// Undoes both steps Show performs: the modal display and the top-most registration.
	/// </summary>
	private void Hide()
	{
		UIRootController.ShowLikeModal(transform, false);
		UIManager.instance.RemoveTopMostCtrl(transform);
	}
	
	/// <summary>
	/// Applies a finished enchant locally. The paid currency and the stones are reduced whether the
	/// upgrade succeeded or failed, and each is clamped at 0 through a signed subtraction. Only the
	/// gold path adds to the enchant statistics.
	/// </summary>
	private void applyEnchantResult(TorchItemDef.ItemEnchantData enchantData, uint enchantLevel, uint minVal, uint maxVal, ulong iid, bool success, bool useGem)
	{
		if (useGem)
		{
			int gemLeft = (int)PridaRix.JDGameData.Gem - (int)enchantData.CalcGem(_itemData.level);
			if (gemLeft < 0)
				gemLeft = 0;
			PridaRix.JDGameData.Gem = (uint)gemLeft;
		}
		else
		{
			uint goldCost = enchantData.CalcGold(_itemData.level);
			int goldLeft = (int)PridaRix.JDGameData.Gold - (int)goldCost;

			if (goldLeft < 0)
				goldLeft = 0;
			
			PridaRix.JDGameData.GetStatistics().goldUseEnchant += goldCost;
			PridaRix.JDGameData.SetDirty();
			PridaRix.JDGameData.Gold = (uint)goldLeft;
		}

		if (null != _stoneItemInfo)
		{
			int stoneLeft = (int)_stoneItemInfo.stackCount - (int)enchantData._stone;
			if (stoneLeft < 0)
				stoneLeft = 0;
			_stoneItemInfo.stackCount = (uint)stoneLeft;
		}
		
		if (success)
		{
			_btnTitle.Text = TorchStringTable.Instance.GetString("success") + "!";
			_btnArrow.gameObject.SetActiveRecursively(true);
			_itemInfo.enchantLevel = enchantLevel;
			if (_itemData.IsWeapon())
			{
				// The before and after texts are written before the new values replace the old
				// ones in _itemInfo.
				_textBeforeItemMinMax.Text = _itemInfo.minVal.ToString() + "-" + _itemInfo.maxVal.ToString();
				_textAfterItemMinMax.Text = minVal.ToString() + "-" + maxVal.ToString();
				_itemInfo.minVal = minVal;
				_itemInfo.maxVal = maxVal;
				
				TorchPCLocalController localPC = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
				if (null != localPC)
				{
					localPC.DisplayWeaponEnchant(_itemData.grade, (int)_itemInfo.enchantLevel);
				}
			}
			else
			{
				_textBeforeItemMinMax.Text = _itemInfo.minVal.ToString();
				_textAfterItemMinMax.Text = minVal.ToString();
				_itemInfo.minVal = minVal;
				// Non-weapons keep a single stat, so both min and max take the server's minVal.
				_itemInfo.maxVal = minVal;
			}
			// The server may return a new instance id, which replaces the stored one.
			_itemInfo.iid = iid;
			TorchItemQuestHelper.UpdateItemQuest_Enchant(_itemInfo);
			
			InvenMenuController.Instance.UpdateStatWnd();
		}
		else
		{
			_btnTitle.Text = TorchStringTable.Instance.GetString("fail") + "!";
			
			_textBeforeItemMinMax.Text = string.Empty;
			_textAfterItemMinMax.Text = string.Empty;
			_btnArrow.gameObject.SetActiveRecursively(false);
		}

		MenuManager.Instance.UpdateUI_Gem();
		MenuManager.Instance.UpdateUI_Gold();

		// An emptied stone stack is removed from the inventory and the field cleared;
		// updateEnchantUI looks it up again on the next rebuild.
		if (_stoneItemInfo.stackCount == 0)
		{
			InvenMenuController.Instance.RemoveItem(_stoneItemInfo, false);
			_stoneItemInfo = null;
		}
		else
		{
			InvenMenuController.Instance.RefreshInven();
		}
		
		// Marks the save data changed and writes it out, so the spent cost and the new stats are
		// stored together.
		PridaRix.JDGameData.SetDirty();
		PridaRix.JDGameData.Flush();
		
		showResultUI(true, success);
	}
	
	private void OnMessage_EnchantItemAns(obritia.Shop.EnchantItemAns ans)
	{
		bool success = false;
		// E_FAILED is a normal outcome in which the cost is paid but the item stays as it was.
		// Every code other than E_OK and E_FAILED is an error shown by showErrorUI.
		switch (ans.errorCode)
		{
			case obritia.Shop.EnchantItemAns.Error.E_FAILED:
				break;
			case obritia.Shop.EnchantItemAns.Error.E_OK:
				success = true;
				break;
			default:
				showErrorUI((uint)ans.errorCode);
				return;
		}
		
		// The cost row is taken from the answer's item type and level. Without a row nothing is
		// applied.
		TorchItemDef.ItemEnchantData enchantData = TorchItemEnchantTable.GetEnchantData((TorchItemDef.ItemType)ans.itemType, ans.enchantLevel);
		if (null == enchantData)
			return;
		
		applyEnchantResult(enchantData, ans.enchantLevel, ans.minVal, ans.maxVal, ans.iid, success, ans.useGem);
	}
	
	/// <summary>
	/// Applies a finished composition locally. The cost and _srcCount source items are deducted
	/// whether the result is success or fail, each clamped at 0.
	/// </summary>
	private void applyCompositionResult(TorchItemDef.ItemCompositionData compositionData, bool success, bool useGem)
	{
		if (useGem)
		{
			int gemLeft = (int)PridaRix.JDGameData.Gem - (int)compositionData._gem;
			if (gemLeft < 0)
				gemLeft = 0;
			PridaRix.JDGameData.Gem = (uint)gemLeft;
		}
		else
		{
			int goldLeft = (int)PridaRix.JDGameData.Gold - (int)compositionData._gold;
			if (goldLeft < 0)
				goldLeft = 0;
			PridaRix.JDGameData.GetStatistics().goldUseComposition += compositionData._gold;
			PridaRix.JDGameData.SetDirty();
			PridaRix.JDGameData.Gold = (uint)goldLeft;
		}
		
		if (null != _itemInfo)
		{
			int itemLeft = (int)_itemInfo.stackCount - (int)compositionData._srcCount;
			if (itemLeft < 0)
				itemLeft = 0;
			_itemInfo.stackCount = (uint)itemLeft;
		}
		
		if (success)
		{
			_btnTitle.Text = TorchStringTable.Instance.GetString("success") + "!";
			
			// On success the produced items go onto the character's existing stack of that type.
			// If there is none, a new entry is added with enchant level 0, not equipped and
			// instance id 0.
			_stoneItemInfo = PridaRix.JDGameData.GetSelCharItem(compositionData._dstItemType);
			if (null != _stoneItemInfo)
			{
				_stoneItemInfo.stackCount += compositionData._dstCount;
			}
			else
			{
				_stoneItemInfo = new obritia.Game.JDSaveData_v1.PerItemInfo();
				_stoneItemInfo.itemType = (uint)compositionData._dstItemType;
				_stoneItemInfo.stackCount = compositionData._dstCount;
				_stoneItemInfo.enchantLevel = 0;
				_stoneItemInfo.equiped = false;
				_stoneItemInfo.iid = 0;
				PridaRix.JDGameData.AddSelCharItem(_stoneItemInfo);
			}
		}
		else
		{
			_btnTitle.Text = TorchStringTable.Instance.GetString("fail") + "!";
		}
		
		MenuManager.Instance.UpdateUI_Gem();
		MenuManager.Instance.UpdateUI_Gold();
		
		// A used-up source stack is removed and _itemInfo cleared; updateEnchantUI treats null as
		// a count of 0.
		if (_itemInfo.stackCount == 0)
		{
			InvenMenuController.Instance.RemoveItem(_itemInfo, false);
			_itemInfo = null;
		}
		else
		{
			InvenMenuController.Instance.RefreshInven();
		}
		
		PridaRix.JDGameData.SetDirty();
		PridaRix.JDGameData.Flush();
		
		showResultUI(true, success);
	}
	
	/// <summary>
	/// Same outcome split as the enchant answer: only E_OK and E_FAILED reach
	/// applyCompositionResult, and the composition row is looked up by the answer's item type.
	/// </summary>
	private void OnMessage_ComposeItemAns(obritia.Shop.ComposeItemAns ans)
	{
		bool success = false;
		switch (ans.errorCode)
		{
			case obritia.Shop.ComposeItemAns.Error.E_FAILED:
				break;
			case obritia.Shop.ComposeItemAns.Error.E_OK:
				success = true;
				break;
			default:
				showErrorUI((uint)ans.errorCode);
				return;
		}
		
		TorchItemDef.ItemCompositionData compositionData = TorchItemCompositionTable.GetCompositionData((TorchItemDef.ItemType)ans.itemType);
		if (null == compositionData)
			return;
		
		applyCompositionResult(compositionData, success, ans.useGem);
	}
	
	/// <summary>
	/// The panel is rebuilt before switching back. When the item has no next level, updateEnchantUI
	/// returns false and the dialog closes.
	/// </summary>
	private void OnBtnEnchantResultOK()
	{
		bool isShow = updateEnchantUI();
		showResultUI(false);
		if (!isShow)
			Hide();
	}
	
}
