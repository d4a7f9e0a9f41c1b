/*
 * Fills one shop list entry from the ProductInfo stored in a list item container's Data. Init
 * hides the base labels, stores the product, shows its name, runs refreshUI once and arranges up
 * to three product images in the icon holder; LateUpdate then repeats refreshUI every frame.
 * refreshUI chooses the price currency and, for single-item products, shows stats, enchant limit,
 * level requirement or owned count. It also wires the lens button that opens the detail view.
 */
using System.Collections.Generic;
using UnityEngine;
using obritia.Shop;
using obritia.Game;

public class ShopItemController : ItemBaseController
{
	public UIButton _btnLens;
	public UIButton _btnItem;
	public SpriteText _textOwns;
	public SpriteText _textLevelReq;

	private UIListItemContainer _listItem;
	private ProductInfo _product;
	/// <summary>
	/// The inventory entry for the product's item, cached after the first lookup that finds one.
	/// While the character owns none it stays null and is looked up again on every refresh.
	/// </summary>
	private JDSaveData_v1.PerItemInfo _itemInfo;
    
	void OnDestroy()
	{
	}

	public void Init(UIListItemContainer listItem, List<GameObject> itemImgs)
	{
		Init();

		_listItem = listItem;
		// With no product, Init stops before the layout, and refreshUI returns early every frame.
		_product = (ProductInfo) _listItem.Data;
		if (null == _product)
		{
			return;
		}

		setUI();
		refreshUI();

		// One image sits centred, and two sit 50 left and 50 right. With three or more, the first
		// sits on the left at full size and the second and third sit on the right, 50 up and 50
		// down, at half scale; any further images are ignored.
		if (itemImgs.Count == 1)
		{
			GameObject itemImg = itemImgs[0];
			if (null != itemImg)
			{
				itemImg.transform.parent = _itemImgHolder.transform;
				itemImg.transform.localPosition = Vector3.zero;
				itemImg.transform.localRotation = Quaternion.identity;
				itemImg.layer = _itemImgHolder.gameObject.layer;
			}
		}
		else if (itemImgs.Count == 2)
		{
			GameObject itemImg0 = itemImgs[0];
			if (null != itemImg0)
			{
				itemImg0.transform.parent = _itemImgHolder.transform;
				itemImg0.transform.localPosition = Vector3.left * 50.0f;
				itemImg0.transform.localRotation = Quaternion.identity;
				itemImg0.transform.localScale = Vector3.one;
				itemImg0.layer = _itemImgHolder.gameObject.layer;
			}

			GameObject itemImg1 = itemImgs[1];
			if (null != itemImg1)
			{
				itemImg1.transform.parent = _itemImgHolder.transform;
				itemImg1.transform.localPosition = Vector3.right * 50.0f;
				itemImg1.transform.localRotation = Quaternion.identity;
				itemImg1.transform.localScale = Vector3.one;
				itemImg1.layer = _itemImgHolder.gameObject.layer;
			}
		}
		else if (itemImgs.Count >= 3)
		{
			GameObject itemImg0 = itemImgs[0];
			if (null != itemImg0)
			{
				itemImg0.transform.parent = _itemImgHolder.transform;
				itemImg0.transform.localPosition = Vector3.left * 50.0f;
				itemImg0.transform.localRotation = Quaternion.identity;
				itemImg0.transform.localScale = Vector3.one;
				itemImg0.layer = _itemImgHolder.gameObject.layer;
			}

			GameObject itemImg1 = itemImgs[1];
			if (null != itemImg1)
			{
				itemImg1.transform.parent = _itemImgHolder.transform;
				itemImg1.transform.localPosition = Vector3.right * 50.0f + Vector3.up * 50.0f;
				itemImg1.transform.localRotation = Quaternion.identity;
				itemImg1.transform.localScale = Vector3.one * 0.5f;
				itemImg1.layer = _itemImgHolder.gameObject.layer;
			}

			GameObject itemImg2 = itemImgs[2];
			if (null != itemImg2)
			{
				itemImg2.transform.parent = _itemImgHolder.transform;
				itemImg2.transform.localPosition = Vector3.right * 50.0f + Vector3.down * 50.0f;
				itemImg2.transform.localRotation = Quaternion.identity;
				itemImg2.transform.localScale = Vector3.one * 0.5f;
				itemImg2.layer = _itemImgHolder.gameObject.layer;
			}
		}

		// Called after the images are parented, so the rescan includes them.
		_listItem.ScanChildren();
		_listItem.Unclip();
	}
	
	void LateUpdate()
	{
		refreshUI();
	}

	void setUI()
	{
		_textItemName.Text = _product.name;
	}
	
	void refreshUI()
	{
		if (null == _product)
		{
			return;
		}

		// Currency precedence is a non-empty cash string, then gems, then BP, then gold, which is
		// used even at zero. For example, gem 0, BP 500 and gold 1000 shows 500 BP.
		if (_product.cashPrice.Length > 0)
		{
			_itemPrice.SetPrice_Cash(_product.cashPrice);
		}
		else if (_product.gemPrice > 0)
		{
			_itemPrice.SetPrice_Gem(_product.gemPrice);
		}
		else if (_product.bpPrice > 0)
		{
			_itemPrice.SetPrice_BP(_product.bpPrice);
		}
		else
		{
			_itemPrice.SetPrice_Gold(_product.goldPrice);
		}

		if (_product.items.Count == 1)
		{
			ItemInfo itemInfo = _product.items[0];
			TorchItemDef.ItemData itemData = PridaRix.JDItemTable.GetItemData((TorchItemDef.ItemType) itemInfo.itemType);
			if (itemData.IsEquipable())
			{
				if (itemData.allowEnchant)
				{
					uint maxEnchantLevel = TorchItemEnchantTable.GetMaxEnchantLevel((TorchItemDef.ItemType) itemInfo.itemType);
					_textEnchantLevel.Text = TorchStringTable.Instance.GetString("max") + " " + maxEnchantLevel;
				}
				_textEnchantLevel.gameObject.SetActiveRecursively(itemData.allowEnchant);

				if (itemData.IsWeapon())
				{
					_imgAttDef.gameObject.active = true;
					_imgAttDef.SetControlState(UIButton.CONTROL_STATE.NORMAL);
					// Weapons show the definition's average value rounded half up, so 41.5 becomes
					// 42; cloth shows the minimum value truncated.
					_textMainStat.Text = ((uint) (itemData.unionValueAvg + 0.5f)).ToString();
				}
				else if (itemData.IsCloth())
				{
					_imgAttDef.gameObject.active = true;
					_imgAttDef.SetControlState(UIButton.CONTROL_STATE.DISABLED);
					_textMainStat.Text = ((uint) itemData.unionValueMin).ToString();
				}
				else
				{
					_imgAttDef.gameObject.active = false;
					_textMainStat.Text = string.Empty;
				}

				_textStackCount.gameObject.active = false;
				_textOwns.Text = string.Empty;
				if (itemData.req.levelReq > PridaRix.JDGameData.Level)
				{
					_textLevelReq.gameObject.SetActiveRecursively(true);
					_textLevelReq.Text = TorchStringTable.Instance.GetString("levelcap") + " " + itemData.req.levelReq;
				}
				else
				{
					_textLevelReq.gameObject.SetActiveRecursively(false);
				}

				_btnLens.gameObject.SetActiveRecursively(true);
			}
			else
			{
				_textEnchantLevel.gameObject.SetActiveRecursively(false);
				_textMainStat.gameObject.active = false;
				_imgAttDef.gameObject.active = false;
				_textLevelReq.gameObject.SetActiveRecursively(false);

				// Gem and gold products show no counts and no lens button.
				if (itemData.category != TorchItemDef.ItemCategory.Gem && 
				    itemData.category != TorchItemDef.ItemCategory.Gold)
				{
					uint countInInven = 0;
					if (null == _itemInfo)
					{
						_itemInfo = PridaRix.JDGameData.GetSelCharItem(itemData.id);
					}

					if (null != _itemInfo)
					{
						countInInven = _itemInfo.stackCount;
					}
					
					_textStackCount.gameObject.active = true;
					// The x label shows how many units the product grants, while the possession
					// text shows how many the character already owns. Potions add the stack cap,
					// for example 3/10.
					_textStackCount.Text = "x " + itemInfo.stackCount;

					if (itemData.category == TorchItemDef.ItemCategory.HealthPotion ||
						itemData.category == TorchItemDef.ItemCategory.ManaPotion)
					{
						_textOwns.Text = TorchStringTable.Instance.GetString("possession") + " " + countInInven + "/" + itemData.maxStackSize;
					}
					else
					{
						_textOwns.Text = TorchStringTable.Instance.GetString("possession") + " " + countInInven;
					}

					_btnLens.gameObject.SetActiveRecursively(true);
				}
				else
				{
					_textStackCount.Text = string.Empty;
					_textOwns.Text = string.Empty;
					_btnLens.gameObject.SetActiveRecursively(false);
				}
			}
		}
		else
		{
			// Products that bundle several items show no stats or counts, only the lens button.
			_textEnchantLevel.gameObject.SetActiveRecursively(false);
			_textMainStat.gameObject.active = false;
			_textStackCount.gameObject.active = false;
			_textOwns.Text = string.Empty;
			_btnLens.gameObject.SetActiveRecursively(true);
		}

		// The lens callback is reassigned on every refresh, so the button calls OnDetail on this
		// entry.
		_btnLens.methodToInvoke = "OnDetail";
		_btnLens.scriptWithMethodToInvoke = this;
	}

	void OnDetail()
	{
		// Passes the whole list entry, not just the product, to the inventory menu's detail
		// handler.
		InvenMenuController.Instance.OnShopDetailItem(_listItem);
	}
}
