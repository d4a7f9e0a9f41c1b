/*
 * A modal that shows one gacha reward. Show fills the texts and the reward icon, picks the box
 * material, attaches the dialog 2 units in front of the first UI camera and shows the closed box.
 * Pressing open plays the effect; the coroutine then swaps to the result panel, refreshes the gold
 * display and, for high-grade equipable items, sends a chat announcement.
 */
using System.Collections;
using UnityEngine;


public class GachaResultDialog : MonoBehaviour
{
	public GameObject _groupRolling;
	public UIButton _btnBoxAnim;
	public UIButton _btnOpen;
	public SpriteAnimHandler _btnOpenEffectAnim;
	public Material _matRareBoxAnim;
	public Material _matMagicBoxAnim;
	
	public GameObject _groupResult;
	public SpriteText _textTitle;
	public SpriteText _textNotice;
	public UIButton _btnItem;
	public UIButton _btnBuyMore;
	public UIButton _btnOK;
	
	private OnBuyMore _callbackBuyMore = null;
	
	private TorchItemDef.ItemData _itemData;
	private GameObject _iconImg;
	private bool _isRareBox;

	public delegate void OnBuyMore();
	
	/// <summary>
	/// The reward icon created in Show belongs to this dialog and is destroyed when it is disabled.
	/// </summary>
	void OnDisable()
	{
		if (null != _iconImg)
			Destroy(_iconImg);
	}
	
	/// <summary>
	/// Stops with a log entry if the reward type has no item data.
	/// </summary>
	public void Show(string gachaName, bool isRareBox, obritia.Shop.ItemInfo shopItem, OnBuyMore callback)
	{
		_itemData = PridaRix.JDItemTable.GetItemData((TorchItemDef.ItemType)shopItem.itemType);
		if (_itemData == null)
		{
			TorchLogger.LogError("cannot find item type - " + shopItem.itemType);
			return;
		}
		
		_isRareBox = isRareBox;
		if (isRareBox)
		{
			_btnBoxAnim.SetMaterial(_matRareBoxAnim);
		}
		else
		{
			_btnBoxAnim.SetMaterial(_matMagicBoxAnim);
		}

		_textTitle.Text = string.Format(TorchStringTable.Instance.GetString("gacha_title_a"), gachaName);
		// A gold reward reports its stack count as the amount. Other rewards use the "good item"
		// text when grade is above 1 and the plain text otherwise.
		if (_itemData.category == TorchItemDef.ItemCategory.Gold)
		{
			_textNotice.Text = string.Format(TorchStringTable.Instance.GetString("get_gold_a"), shopItem.stackCount);
		}
		else if (_itemData.grade > 1)
		{
			_textNotice.Text = string.Format(TorchStringTable.Instance.GetString("get_item_good_a"), TorchColorTag.ColoredItemName(_itemData.grade, _itemData.displayName, shopItem.stackCount));
		}
		else
		{
			_textNotice.Text = string.Format(TorchStringTable.Instance.GetString("get_item_a"), TorchColorTag.ColoredItemName(_itemData.grade, _itemData.displayName, shopItem.stackCount));
		}
		_btnBuyMore.Text = TorchStringTable.Instance.GetString("buy_more");
		_btnOK.Text = TorchStringTable.Instance.GetString("ok");
		_btnOpen.Text = TorchStringTable.Instance.GetString("open");
		
		_iconImg = InvenMenuController.CreateItemIconObject(_itemData);
		if (null != _iconImg)
		{
			_iconImg.transform.parent = _btnItem.transform;
			_iconImg.transform.localPosition = Vector3.forward * -0.1f;
			_iconImg.transform.localRotation = Quaternion.identity;
		}
		
		_callbackBuyMore = callback;

		// Attached to the first UI camera so the dialog appears 2 units in front of it, whatever
		// it was parented to before.
		transform.parent = UIManager.instance.uiCameras[0].camera.transform;
		transform.localPosition = Vector3.forward * 2f;
		transform.localRotation = Quaternion.identity;

		UIRootController.ShowLikeModal(transform, true);
		
		_groupRolling.SetActiveRecursively(true);
		_btnOpenEffectAnim.gameObject.SetActiveRecursively(false);
		_groupResult.SetActiveRecursively(false);
	}

	public void Hide()
	{
		UIRootController.ShowLikeModal(transform, false);
	}
	
	/// <summary>
	/// Without a callback the button does nothing, and the dialog stays open.
	/// </summary>
	private void OnBtnBuyMore()
	{
		if (_callbackBuyMore != null)
		{
			Hide();
			_callbackBuyMore();
		}
	}

	private void OnBtnOK()
	{
		Hide();
	}


	private void OnBtnOpen()
	{
		_btnOpenEffectAnim.gameObject.SetActiveRecursively(true);
		_btnOpenEffectAnim.StartAnim(0.5f, false);
		StartCoroutine("Process_Anim");
	}
	
	/// <summary>
	/// After 0.4 s the effect is sped up to 1.6 and the box and open button are hidden. Playback is
	/// then polled every 0.1 s before the result panel appears.
	/// </summary>
	private IEnumerator Process_Anim()
	{
		yield return new WaitForSeconds(0.4f);

		_btnOpenEffectAnim.UpdateAnimSpeed(1.6f);

		_btnBoxAnim.gameObject.SetActiveRecursively(false);
		_btnOpen.gameObject.SetActiveRecursively(false);


		while (_btnOpenEffectAnim.IsPlaying())
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		_groupRolling.SetActiveRecursively(false);
		_groupResult.SetActiveRecursively(true);
		
		MenuManager.Instance.UpdateUI_Gold();
		
		// Only equipable rewards with grade above 2 are announced in chat, with the player's name
		// in brackets.
		if (_itemData.grade > 2 && _itemData.IsEquipable())
		{
			string itemName = TorchColorTag.ColoredItemName(_itemData.grade, "[" + _itemData.displayName + "]");
			string message = string.Format(TorchStringTable.Instance.GetString("gacha_good_item"), "[" + PridaRix.JDGameData.Name + "]", itemName);
			ShopClient.Instance.SendChatReq(message, true);
		}
	}


}
