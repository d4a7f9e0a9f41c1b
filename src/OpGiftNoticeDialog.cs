/*
 * Shows a gift notice whose items fill the slots in _itemObjs, blocks the back key, and claims the
 * gift through the shop. Show fills the description and each slot's icon and name. Receiving sends
 * the claim, shows a spinner, hides the dialog and starts a 10 s timeout. The answer handler stops
 * the timeout and credits gold, gem and BP directly and other items to the selected character. It
 * then sets the flag that IsEnded reports; failures and timeouts set it too, after a retry notice.
 */
using UnityEngine;
using System.Collections;

public class OpGiftNoticeDialog : MonoBehaviour 
{
	public SpriteText	_textTitle = null;
	public SpriteText	_textDesc = null;
	public SpriteText	_textRecvGift = null;
	
	public UIButton[]	_itemObjs =null;
	
	obritia.Shop.OpGiftNoti.GiftInfo	_giftInfo;
	
	/// <summary>
	/// Read through IsEnded; set after success, a failed answer, a send failure or a timeout.
	/// </summary>
	bool _end = false;
	
	void Awake () 
	{
		_textTitle.Text = TorchStringTable.Instance.GetString ("notice_gift", true);
		_textRecvGift.Text = TorchStringTable.Instance.GetString ("recv_gift", true);
	}
	
	/// <summary>
	/// The back key only shows a notice; the dialog stays until the gift is claimed.
	/// </summary>
	protected void OnClickBackButton(Transform topMostCtrl)
	{
		NoticeMessageController.Instance.Show(TorchStringTable.Instance.GetString ("cannot_use_back_button", true), 0f);
	}
	
	void showRetryLaterNotice()
	{
		ModalDialogController modalCtrl = UIRootController.CreateSimpleModalDialog(null, 0.5f);
		modalCtrl._btnBackground.Text = TorchStringTable.Instance.GetString ("notice", true);
		modalCtrl._textMessage.Text = TorchStringTable.Instance.GetString ("failed_recv_gift", true);
		modalCtrl._btnOK.Text = TorchStringTable.Instance.GetString ("ok", true);
		modalCtrl._flag = ModalDialogController.MB_OK;
		modalCtrl.Show(true);
		
		_end = true;
	}
	
	#region blocking EventHandler
	public void Show(bool isShow, obritia.Shop.OpGiftNoti.GiftInfo giftInfo)
	{
		UIRootController.ShowLikeModal(transform, isShow);
		if ( isShow )
		{
			_giftInfo = giftInfo;
			_end = false;
                        
			_textDesc.Text = giftInfo.desc;
			
			// Slot i shows gift item i. Slots beyond the item count, or whose item type or icon
			// cannot be found, are hidden, and items beyond the slot count are not shown.
			for(int i=0;i < _itemObjs.Length;i++)
			{
				if ( i < giftInfo.items.Count )
				{
					TorchItemDef.ItemData data = PridaRix.JDItemTable.GetItemData((TorchItemDef.ItemType)giftInfo.items[i].itemType);
					if ( data == null )
					{
						TorchLogger.LogError("[ERROR] cannot find item type - " + giftInfo.items[i].itemType.ToString());
						_itemObjs[i].gameObject.SetActiveRecursively(false);
						continue;
					}
					
					GameObject icon = InvenMenuController.CreateItemIconObject(data, 1f);
					if ( null == icon )
					{
						TorchLogger.LogError("[ERROR] cannot instantite icon object - " + giftInfo.items[i].itemType.ToString());
						_itemObjs[i].gameObject.SetActiveRecursively(false);
						continue;
					}
					
					icon.transform.parent = _itemObjs[i].transform;
					icon.transform.localRotation = Quaternion.identity;
					// The icon sits slightly in front of its slot along -z.
					icon.transform.localPosition = Vector3.forward * -0.1f;

					bool noDecimalPointInPricing = false;
					// Gem and gold pass true for this flag; every other category passes false.
					if ( data.category == TorchItemDef.ItemCategory.Gem || data.category == TorchItemDef.ItemCategory.Gold )
						noDecimalPointInPricing = true;
					_itemObjs[i].Text = TorchColorTag.ColoredItemName(data.grade, data.displayName, giftInfo.items[i].stackCount, noDecimalPointInPricing);
				}
				else
				{
					_itemObjs[i].gameObject.SetActiveRecursively(false);
				}
			}
			
			// 두 줄일때(패키지 상점)
			if ( giftInfo.items.Count == 2 )
			{
				for(int i=0;i < _itemObjs.Length;i++)
				{
					_itemObjs[i].transform.localPosition += Vector3.left * 80f;
				}
			}
			
			UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
		}
		else
		{
			UIManager.instance.RemoveTopMostCtrl(transform);
		}
	}
	
	public bool IsEnded()
	{
		return _end;
	}

	void OnBtnRecvGift()
	{
		// A false return means nothing was sent: a retry notice appears and the dialog stays open.
		if ( ShopClient.Instance.SendRecvOpGiftReq(_giftInfo.giftId, OnOpRecvGiftAns) == false )
		{
			showRetryLaterNotice();
			return;
		}
		
		TorchSpinner.Instance.ShowSpinner(true);
		StartCoroutine("Process_Timeout");
		
		// Hidden after sending, which also removes the back-key registration while the answer is
		// awaited.
		Show(false, _giftInfo);
	}
	
	/// <summary>
	/// Fires only if no answer arrives within 10 s, because the answer handler stops it.
	/// </summary>
	IEnumerator Process_Timeout()
	{
		yield return new WaitForSeconds(10f);
		TorchSpinner.Instance.ShowSpinner(false);
		showRetryLaterNotice();
	}
	
	void OnOpRecvGiftAns(obritia.Shop.OpRecvGiftAns ans)
	{
		StopCoroutine("Process_Timeout");
		TorchSpinner.Instance.ShowSpinner(false);
		if ( !ans.success )
		{
			showRetryLaterNotice();
			return;
		}
		
		NoticeMessageController.Instance.Show(TorchStringTable.Instance.GetString ("complete_recv_gift", true), 0f);
		
		// Gold, gem and BP are added to the saved totals and their UI refreshed; any other type is
		// added as an item with its count and instance id.
		foreach ( obritia.Shop.ItemInfo item in ans.items )
		{
			if ( item.itemType == (uint)TorchItemDef.ItemType.Gold )
			{
				PridaRix.JDGameData.Gold += item.stackCount;
				MenuManager.Instance.UpdateUI_Gold();
			}
			else if ( item.itemType == (uint)TorchItemDef.ItemType.Gem )
			{
				PridaRix.JDGameData.Gem += item.stackCount;
				MenuManager.Instance.UpdateUI_Gem();
			}
			else if ( item.itemType == (uint)TorchItemDef.ItemType.BP )
			{
				PridaRix.JDGameData.BP += item.stackCount;
				MenuManager.Instance.UpdateUI_BP();
			}
			else
			{
				PridaRix.JDGameData.AddSelCharItem(
					new obritia.Game.JDSaveData_v1.PerItemInfo() {
						itemType = item.itemType, 
						stackCount = item.stackCount,
						iid = item.iid,
					},
					true
				);
			}
		}
		
		_end = true;
	}
	#endregion
}
