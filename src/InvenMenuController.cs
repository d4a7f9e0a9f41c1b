using UnityEngine;
using System.Collections.Generic;
using obritia.Shop;
using obritia.Game;
using PridaRix;

/// <summary>
/// Controller of the "inven" and "shop" menus; the menu name it was opened under picks the mode.
/// The inventory lists the selected character's items and equips, sells, burns or enchants the
/// selected one. The shop lists the products of the character's class and buys them through the
/// shop server.
/// </summary>
public class InvenMenuController : MonoBehaviour
{
	public Transform _pcPosition;
	public Transform _invenListRoot;
	public GameObject _invenItemPrefab;
	public Transform _shopListRoot;
	public GameObject _shopItemPrefab;
	public EnchantItemDialog _enchantItemDialog;
	public RandomBoxDetailPopupDialog _randomBoxDetailPopup;
	public GachaResultDialog _gachaResultDialog;
	
	public SpriteText _textLevel;
	public SpriteText _textExp;
	public SpriteText _textAttack;
	public SpriteText _textArmor;
	public SpriteText _textHP;
	public SpriteText _textMP;
	
	public static bool _freeGemRequested = false;
	
	private bool _shopMode = false;
	public bool ShopMode
	{
		get { return _shopMode; }
	}
	
	private UIListItemContainer _selectedShopItem = null;
	public UIListItemContainer SelectedShopItem
	{
		get { return _selectedShopItem; }
	}
	
	private JDSaveData_v1.PerItemInfo _selectedItem = null;
	private List<GameObject> _rows = new List<GameObject>();
	
	static InvenMenuController _instance = null;
	public static InvenMenuController Instance
	{
		get { return _instance; }
	}
	
	void Awake()
	{
		// ChangeMenu sets the menu name before it instantiates the menu.
		_shopMode = ("shop" == JDConfig.Instance._menuName);
	}
	
	void OnEnable()
	{
		// Set here, so the menu shown again after Back is the one answering.
		_instance = this;
		
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
		
		MenuManager.Instance.PositionLocalPC_Inven(_pcPosition);
		MenuManager.Instance.ShowMenuButtons(false);
		MenuManager.Instance.ShowGoldAndGemUI(true);
		MenuManager.Instance.UpdateUI_Gold();
		
		if (_shopMode)
		{
			refreshShop();
		}
		else
		{
			RefreshInven();
		}
	}
	
	/// <summary>
	/// Detaches the PC so it is not destroyed with the menu; leaving the inventory ends the new
	/// marks of this visit.
	/// </summary>
	void OnDisable()
	{
		MenuManager.Instance.PositionLocalPC_Inven(null);
		if (false == _shopMode)
		{
			JDGameData.ClearNewItemMark();
		}
	}
	
	/// <summary>
	/// Back shows the top bar again before the menu below it is shown.
	/// </summary>
	void OnMenuBack()
	{
		MenuManager.Instance.ShowGoldAndGemUI(false);
		MenuManager.Instance.ShowMenuButtons(true);
	}
	
	void OnDestroy()
	{
		if (this == _instance)
		{
			_instance = null;
		}
	}
	
	//----------------------------------------------
	// Shared
	//
	public static GameObject CreateItemIconObject(TorchItemDef.ItemData itemData, float scale = 1f)
	{
		GameObject iconPrefab = Resources.Load("ItemIcon/" + itemData.name) as GameObject;
		if (null == iconPrefab)
		{
			TorchLogger.LogError("cannot find item icon - " + itemData.name);
			return null;
		}
		
		GameObject icon = Instantiate(iconPrefab) as GameObject;
		icon.transform.localScale = Vector3.one * scale;
		return icon;
	}
	
	public static void ShowNotEnoughModal(PriceController.PriceType priceType)
	{
		string key = "not_enough_gold";
		if (PriceController.PriceType.e_Gem == priceType)
		{
			key = "not_enough_gem";
		}
		else if (PriceController.PriceType.e_BP == priceType)
		{
			key = "not_enough_bp";
		}
		
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 0.5f);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice", true);
		dialog._textMessage.Text = TorchStringTable.Instance.GetString(key, true);
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok", true);
		dialog._flag = ModalDialogController.MB_OK;
		dialog.Show(true);
	}
	
	public static void ShowShopDisconnectedNotice()
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 0.5f);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice", true);
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("shop_disconnected", true);
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok", true);
		dialog._flag = ModalDialogController.MB_OK;
		dialog.Show(true);
	}
	
	void clearRows()
	{
		foreach (GameObject row in _rows)
		{
			Destroy(row);
		}
		_rows.Clear();
	}
	
	GameObject createRow(GameObject prefab, Transform parent)
	{
		GameObject row = Instantiate(prefab) as GameObject;
		row.transform.parent = parent;
		row.transform.localRotation = Quaternion.identity;
		row.transform.localPosition = Vector3.zero;
		_rows.Add(row);
		return row;
	}
	
	void showConfirm(string message, ModalDialogController.OnOK callbackOK)
	{
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 0.5f);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("notice");
		dialog._textMessage.Text = message;
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes");
		dialog._btnCancel.Text = TorchStringTable.Instance.GetString("no");
		dialog._callbackOK = callbackOK;
		dialog.Show(true);
	}
	
	/// <summary>
	/// The PC leaves the inventory first, so it is not hidden with it.
	/// </summary>
	public void OnBtnShop()
	{
		MenuManager.Instance.PositionLocalPC_Inven(null);
		MenuManager.Instance.ChangeMenu("shop");
	}
	
	//----------------------------------------------
	// Inventory
	//
	/// <summary>
	/// Rebuilds the rows top down, one row height apart, and keeps the selection if its item is
	/// still owned.
	/// </summary>
	public void RefreshInven()
	{
		clearRows();
		
		List<JDSaveData_v1.PerItemInfo> items = JDGameData.GetSelectedCharData().items;
		if (false == items.Contains(_selectedItem))
		{
			_selectedItem = null;
		}
		
		for (int i = 0; i < items.Count; i++)
		{
			GameObject row = createRow(_invenItemPrefab, _invenListRoot);
			UIRadioBtn btn = row.GetComponent<UIRadioBtn>();
			row.transform.localPosition = Vector3.down * (btn.height * i);
			btn.Data = items[i];
			btn.Value = (items[i] == _selectedItem);
			btn.SetValueChangedDelegate(OnSelectInvenItem);
			
			TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)items[i].itemType);
			GameObject icon = null;
			if (null != itemData)
			{
				icon = CreateItemIconObject(itemData);
			}
			row.GetComponent<InvenItemController>().Init(btn, icon);
		}
		
		UpdateStatWnd();
	}
	
	/// <summary>
	/// Radio groups also report the button being switched off; only the checked one is taken.
	/// </summary>
	void OnSelectInvenItem(IUIObject obj)
	{
		UIRadioBtn btn = (UIRadioBtn)obj;
		if (false == btn.Value)
		{
			return;
		}
		
		_selectedItem = (JDSaveData_v1.PerItemInfo)btn.Data;
		btn.GetComponent<InvenItemController>().ClearNewMark();
	}
	
	public void UpdateStatWnd()
	{
		JDGameData.RecalculateAllStats();
		_textLevel.Text = TorchStringTable.Instance.GetString("level") + " " + JDGameData.Level;
		_textExp.Text = TorchStringTable.Instance.GetString("exp") + " " + JDGameData.GetCharExp();
		_textAttack.Text = TorchStringTable.Instance.GetString("attack") + " " +
			(uint)(JDGameData.WeaponMinAttack + 0.5f) + "-" + (uint)(JDGameData.WeaponMaxAttack + 0.5f);
		_textArmor.Text = TorchStringTable.Instance.GetString("armor") + " " + (uint)(JDGameData.TotalArmor + 0.5f);
		_textHP.Text = TorchStringTable.Instance.GetString("hp") + " " + (uint)JDGameData.MaxHP;
		_textMP.Text = TorchStringTable.Instance.GetString("mp") + " " + (uint)JDGameData.MaxMP;
	}
	
	/// <summary>
	/// Only an equipable item the character's level allows, not worn yet.
	/// </summary>
	void OnInvenEquipItem()
	{
		if (null == _selectedItem || _selectedItem.equiped)
		{
			return;
		}
		
		TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)_selectedItem.itemType);
		if (null == itemData || false == itemData.IsEquipable())
		{
			return;
		}
		
		if (itemData.req.levelReq > JDGameData.Level)
		{
			NoticeMessageController.Instance.Show(TorchStringTable.Instance.GetString("level_low"), 2f);
			return;
		}
		
		JDGameData.Equip(itemData, _selectedItem);
		JDGameData.ChangeParts(_selectedItem, false);
		JDGameData.Flush();
		
		UpdateStatWnd();
	}
	
	/// <summary>
	/// Items that allow selling are sold for their gold value; the others can only be burnt.
	/// Worn items stay.
	/// </summary>
	void OnInvenSellItem()
	{
		if (null == _selectedItem || _selectedItem.equiped)
		{
			return;
		}
		
		TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)_selectedItem.itemType);
		if (null == itemData)
		{
			return;
		}
		
		string itemName = TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName, _selectedItem.stackCount);
		if (itemData.allowSell)
		{
			showConfirm(string.Format(TorchStringTable.Instance.GetString("sell_confirm_a"), itemName), OnSellItem_OK);
		}
		else
		{
			showConfirm(TorchStringTable.Instance.GetString("break_item_q"), OnSellItem_OK);
		}
	}
	
	void OnSellItem_OK(ModalDialogController dialog)
	{
		TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)_selectedItem.itemType);
		if (itemData.allowSell)
		{
			JDGameData.Gold += itemData.gold * _selectedItem.stackCount;
			MenuManager.Instance.UpdateUI_Gold();
		}
		
		RemoveItem(_selectedItem, true);
		JDGameData.Flush();
	}
	
	/// <summary>
	/// With sendRemoveReq the shop server is told the item was sold or burnt; items used up on the
	/// server's side (enchant stones) are removed without it.
	/// </summary>
	public void RemoveItem(JDSaveData_v1.PerItemInfo itemInfo, bool sendRemoveReq)
	{
		if (sendRemoveReq)
		{
			TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)itemInfo.itemType);
			ShopClient.Instance.SendRemoveItemReq(itemInfo.iid, itemData.allowSell);
		}
		
		JDGameData.RemoveSelCharItem(itemInfo);
		RefreshInven();
	}
	
	public void OnInvenEnchantItem()
	{
		if (null == _selectedItem)
		{
			return;
		}
		
		TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)_selectedItem.itemType);
		if (null == itemData || (false == itemData.allowEnchant && false == itemData.IsCompositable()))
		{
			return;
		}
		
		_enchantItemDialog.Show(itemData, _selectedItem, CreateItemIconObject(itemData));
	}
	
	//----------------------------------------------
	// Shop
	//
	void refreshShop()
	{
		clearRows();
		_selectedShopItem = null;
		
		TorchSpinner.Instance.ShowSpinner(true);
		ShopClient.Instance.SendProductListReq(OnProductListAns);
	}
	
	/// <summary>
	/// A null answer means the shop server could not be reached; the list stays empty.
	/// </summary>
	void OnProductListAns(ProductListAns ans)
	{
		TorchSpinner.Instance.ShowSpinner(false);
		if (null == ans)
		{
			ShowShopDisconnectedNotice();
			return;
		}
		
		uint classType = JDGameData.GetSelCharClassType();
		int rowCount = 0;
		foreach (ProductInfo product in ShopClient.Instance._products)
		{
			// Class 0 products are sold to every class.
			if (0 != product.classType && classType != product.classType)
			{
				continue;
			}
			
			// Store products show the store's own price; the others show their gem, BP or gold price.
			IAPManager.Product iapProduct = IAPManager.Instance.GetProduct(product.iapId);
			product.cashPrice = (null == iapProduct) ? string.Empty : iapProduct._price;
			
			GameObject row = createRow(_shopItemPrefab, _shopListRoot);
			UIListItemContainer listItem = row.GetComponent<UIListItemContainer>();
			listItem.Data = product;
			
			List<GameObject> itemImgs = new List<GameObject>();
			foreach (obritia.Shop.ItemInfo item in product.items)
			{
				TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)item.itemType);
				if (null != itemData)
				{
					itemImgs.Add(CreateItemIconObject(itemData));
				}
			}
			
			ShopItemController shopItem = row.GetComponent<ShopItemController>();
			shopItem.Init(listItem, itemImgs);
			row.transform.localPosition = Vector3.down * (shopItem._btnItem.height * rowCount);
			shopItem._btnItem.Data = listItem;
			shopItem._btnItem.SetInputDelegate(OnShopItemInput);
			rowCount++;
		}
		
		// A store purchase paid but not yet verified is sent for verification again, the oldest first.
		Transaction savedTr = IAPManager.Instance.GetSavedTransaction();
		ProductInfo savedProduct = (null == savedTr) ? null : ShopClient.Instance.GetCashProduct(savedTr._productId);
		if (null != savedProduct)
		{
			IAPManager.Instance.FinishUncompletedPurchaseTransaction(savedTr, savedProduct.name);
		}
	}
	
	public void OnShopDetailItem(UIListItemContainer item)
	{
		_selectedShopItem = item;
		ProductInfo product = (ProductInfo)item.Data;
		
		_randomBoxDetailPopup._textTitle.Text = product.name;
		_randomBoxDetailPopup._textSummaryTitle.Text = TorchStringTable.Instance.GetString("include_list");
		_randomBoxDetailPopup._textSummary.Text = product.desc;
		_randomBoxDetailPopup.Show(product);
	}
	
	void OnShopItemInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
		{
			return;
		}
		
		_selectedShopItem = (UIListItemContainer)((UIButton)ptr.targetObj).Data;
		ProductInfo product = (ProductInfo)_selectedShopItem.Data;
		showConfirm(string.Format(TorchStringTable.Instance.GetString("buy_confirm_a"), product.name), OnBuyProduct_OK);
	}
	
	/// <summary>
	/// The price the row shows: gems, else BP, else gold (zero for store products).
	/// </summary>
	static uint getPrice(ProductInfo product, out PriceController.PriceType priceType)
	{
		priceType = PriceController.PriceType.e_Gold;
		if (product.gemPrice > 0)
		{
			priceType = PriceController.PriceType.e_Gem;
			return product.gemPrice;
		}
		if (product.bpPrice > 0)
		{
			priceType = PriceController.PriceType.e_BP;
			return product.bpPrice;
		}
		return product.goldPrice;
	}
	
	/// <summary>
	/// The shop server does not know the player's gold, gems or BP, so they are checked here.
	/// </summary>
	void OnBuyProduct_OK(ModalDialogController dialog)
	{
		ProductInfo product = (ProductInfo)_selectedShopItem.Data;
		PriceController.PriceType priceType;
		uint price = getPrice(product, out priceType);
		uint owned = JDGameData.Gold;
		if (PriceController.PriceType.e_Gem == priceType)
		{
			owned = JDGameData.Gem;
		}
		else if (PriceController.PriceType.e_BP == priceType)
		{
			owned = JDGameData.BP;
		}
		if (price > owned)
		{
			ShowNotEnoughModal(priceType);
			return;
		}
		
		if (false == ShopClient.Instance.SendProductBuyReq(product.productCode, OnProductBuyAns))
		{
			ShowShopDisconnectedNotice();
			return;
		}
		
		TorchSpinner.Instance.ShowSpinner(true);
	}
	
	/// <summary>
	/// The store answer starts the platform purchase, and the spinner stays until it ends. A buy
	/// paid here gets the price deducted and the items the server granted; a random box (a product
	/// of several items) shows the one drawn.
	/// </summary>
	void OnProductBuyAns(ProductBuyAns ans)
	{
		ProductInfo product = (ProductInfo)_selectedShopItem.Data;
		if (ProductBuyAns.Error.CartridgeStoreKit == ans.errorCode)
		{
			IAPManager.Instance.StartPurchaseTransaction(product.iapId, ans.trid.ToString(), product.name);
			return;
		}
		
		TorchSpinner.Instance.ShowSpinner(false);
		if (ProductBuyAns.Error.E_OK != ans.errorCode)
		{
			ModalDialogController md = UIRootController.CreateSimpleModalDialog();
			md._flag = ModalDialogController.MB_OK;
			md._btnOK.Text = TorchStringTable.Instance.GetString("ok", true);
			md._btnBackground.Text = TorchStringTable.Instance.GetString("error", true);
			md._textMessage.Text = TorchStringTable.Instance.GetString(ans.errorCode.ToString(), true);
			md.Show(true);
			return;
		}
		
		PriceController.PriceType priceType;
		uint price = getPrice(product, out priceType);
		if (PriceController.PriceType.e_Gem == priceType)
		{
			JDGameData.Gem -= price;
		}
		else if (PriceController.PriceType.e_BP == priceType)
		{
			JDGameData.BP -= price;
		}
		else
		{
			JDGameData.Gold -= price;
			JDGameData.GetStatistics().goldUseBuyItem += price;
		}
		
		foreach (obritia.Shop.ItemInfo item in ans.items)
		{
			if (item.itemType == (uint)TorchItemDef.ItemType.Gold)
			{
				JDGameData.Gold += item.stackCount;
			}
			else if (item.itemType == (uint)TorchItemDef.ItemType.Gem)
			{
				JDGameData.Gem += item.stackCount;
			}
			else if (item.itemType == (uint)TorchItemDef.ItemType.BP)
			{
				JDGameData.BP += item.stackCount;
			}
			else
			{
				JDSaveData_v1.PerItemInfo itemInfo = new JDSaveData_v1.PerItemInfo();
				itemInfo.itemType = item.itemType;
				itemInfo.stackCount = item.stackCount;
				itemInfo.iid = item.iid;
				JDGameData.AddSelCharItem(itemInfo, true);
			}
		}
		JDGameData.Flush();
		// One call redraws gold, gems and BP.
		MenuManager.Instance.UpdateUI_Gold();
		
		if (product.items.Count > 1)
		{
			_gachaResultDialog.Show(product.name, "RareRandomBox" == product.iconName, ans.items[0], OnGachaBuyMore);
		}
		else
		{
			NoticeMessageController.Instance.Show(string.Format(TorchStringTable.Instance.GetString("buy_complete_a"), product.name), 2f);
		}
	}
	
	void OnGachaBuyMore()
	{
		ProductInfo product = (ProductInfo)_selectedShopItem.Data;
		showConfirm(string.Format(TorchStringTable.Instance.GetString("buy_more_confirm_a"), product.name), OnBuyProduct_OK);
	}
}
