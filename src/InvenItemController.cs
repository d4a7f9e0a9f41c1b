/*
 * Fills one inventory slot from the save entry held in a radio button's Data and that entry's
 * definition in the item table. Init runs once: it may add a marker for a new item, parents the
 * supplied icon and sets the grade label, then calls refreshUI. LateUpdate repeats refreshUI every
 * frame to redraw name, sell price, enchant level, a stat compared with the character's gear,
 * stack count, equipped badge and level lock. refreshUI does nothing until Init has stored both
 * the entry and a definition.
 */
using UnityEngine;
using obritia.Game;

public class InvenItemController : ItemBaseController
{
	public UIButton _btnEquiped;
	public SpriteText _textItemLock;
	public SpriteText _textItemGrade;
	
	private UIRadioBtn _btn;
	private JDSaveData_v1.PerItemInfo _itemInfo;
	private TorchItemDef.ItemData _itemData;

	private GameObject _newAnimObj;
	/// <summary>
	/// Shared by every slot and loaded from Resources on the first new item, so later slots reuse
	/// the same prefab without loading it again.
	/// </summary>
	private static GameObject _newAnimPrefab = null;
	
	public void Init(UIRadioBtn btn, GameObject equipItem)
	{
		_btn = btn;

		// Data must hold a PerItemInfo, or this cast throws. Without a definition Init stops here,
		// so the slot gets no marker, icon or grade label, and refreshUI returns early every
		// frame.
		_itemInfo = (JDSaveData_v1.PerItemInfo) btn.Data;
		_itemData = PridaRix.JDItemTable.GetItemData((TorchItemDef.ItemType) _itemInfo.itemType);
		if (_itemData == null)
			return;

		if (PridaRix.JDGameData.IsNewItem(_itemInfo.serial) == true)
		{
			if (null == _newAnimPrefab)
			{
				_newAnimPrefab = Resources.Load("UI_NewAnim") as GameObject;
			}

			// The marker goes into the button's local space at the name label's position, moved
			// 0.1 along negative z, and shifted left by half the button width minus 20; a width of
			// 200 gives 80 units left.
			Vector3 pos = _btn.transform.InverseTransformPoint(_textItemName.transform.position);
			pos += Vector3.forward * -0.1f;
			pos += Vector3.left * ((_btn.width/2) - 20.0f);

			_newAnimObj = Instantiate(_newAnimPrefab) as GameObject;
			_newAnimObj.transform.parent = _btn.transform;
			_newAnimObj.transform.localPosition = pos;
			_newAnimObj.transform.localRotation = Quaternion.identity;
			_newAnimObj.transform.localScale = Vector3.one * 1.5f;
		}

		refreshUI();
		
		if (null != equipItem)
		{
			equipItem.transform.parent = _itemImgHolder.transform;
			equipItem.transform.position = _itemImgHolder.transform.position;
			equipItem.layer = _itemImgHolder.gameObject.layer;
		}

		// Only Init writes the grade text; refreshUI can hide the label but never fills it. Grades
		// 1 to 3 map to the magic, rare and legend strings, while a higher grade keeps the label
		// active with an empty name.
		if (_itemData.grade > 0 && _itemData.IsEquipable())
		{
			_textItemGrade.gameObject.SetActiveRecursively(true);

			string itemGradeName = string.Empty;
			if (_itemData.grade == 1)
			{
				itemGradeName = TorchStringTable.Instance.GetString("item_grade_magic");
			}
			else if (_itemData.grade == 2)
			{
				itemGradeName = TorchStringTable.Instance.GetString("item_grade_rare");
			}
			else if (_itemData.grade == 3)
			{
				itemGradeName = TorchStringTable.Instance.GetString("item_grade_legend");
			}
			_textItemGrade.Text = TorchColorTag.ColoredItemName(_itemData.grade, itemGradeName, 1);
		}
		else
		{
			_textItemGrade.gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Returns true only when a marker exists. It is detached from the button before Destroy, which
	/// takes effect at the end of the frame.
	/// </summary>
	public bool ClearNewMark()
	{
		if (null != _newAnimObj)
		{
			_newAnimObj.transform.parent = null;
			Destroy(_newAnimObj);
			return true;
		}

		return false;
	}
	
	void LateUpdate()
	{
		refreshUI();
	}
	
	void refreshUI()
	{
		if (null == _itemInfo)
			return;
		
		if (null == _itemData)
			return;

		_textItemName.Text = TorchColorTag.ColoredItemName(_itemData.grade, _itemData.displayName, 1);

		if (_itemData.grade == 0 || !_itemData.IsEquipable())
		{
			_textItemGrade.gameObject.SetActiveRecursively(false);
		}

		if (_itemData.allowSell)
		{
			// The sell value covers the whole stack: a gold value of 50 with a stack of 3 shows
			// 150.
			_itemPrice.SetPrice_Gold((uint) _itemData.gold * _itemInfo.stackCount);
		}
		_itemPrice.gameObject.SetActiveRecursively(_itemData.allowSell);

		if (_itemData.IsEquipable())
		{
			if (_itemData.allowEnchant)
			{
				uint maxEnchantLevel = TorchItemEnchantTable.GetMaxEnchantLevel((TorchItemDef.ItemType) _itemInfo.itemType);
				_textEnchantLevel.Text = string.Format("{0}/{1}", _itemInfo.enchantLevel, maxEnchantLevel);
			}
			_textEnchantLevel.gameObject.SetActiveRecursively(_itemData.allowEnchant);

			if (_itemData.IsWeapon())
			{
				// Both sides are compared by the midpoint of their range. A current weapon of 10
				// to 20 gives 15, and an item of 14 to 19 gives 16.5, so the item gets the
				// highlight tag. It shows 17, because adding 0.5 before the uint cast rounds
				// halves up.
				float myAttack = ((PridaRix.JDGameData.WeaponMinAttack + PridaRix.JDGameData.WeaponMaxAttack) / 2.0f);
				float itemAttack = ((float)(_itemInfo.minVal + _itemInfo.maxVal) / 2.0f);
				string color = myAttack < itemAttack ? "[#19D79B]" : "[#EBEBEB]";
				_imgAttDef.gameObject.active = true;
				_imgAttDef.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				_textMainStat.Text = color + ((uint)(itemAttack + 0.5f)).ToString();
			}
			else if (_itemData.IsCloth())
			{
				uint zenDefence = 0;
				uint itemDefence = _itemInfo.minVal;
				// The item's minVal is compared with the armor in the same slot. A category
				// outside these four leaves the comparison value at 0, so any positive defence is
				// highlighted.
				switch (_itemData.category)
				{
				case TorchItemDef.ItemCategory.Cloth_Hair:
					zenDefence = PridaRix.JDGameData.ArmorHair;
					break;
				case TorchItemDef.ItemCategory.Cloth_Body:
					zenDefence = PridaRix.JDGameData.ArmorBody;
					break;
				case TorchItemDef.ItemCategory.Cloth_Gloves:
					zenDefence = PridaRix.JDGameData.ArmorGloves;
					break;
				case TorchItemDef.ItemCategory.Cloth_Boots:
					zenDefence = PridaRix.JDGameData.ArmorBoots;
					break;
				}

				string color = itemDefence > zenDefence ? "[#19D79B]" : "[#EBEBEB]";
				_imgAttDef.gameObject.active = true;
				_imgAttDef.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				_textMainStat.Text = color + _itemInfo.minVal.ToString();
			}
			else
			{
				_textMainStat.Text = string.Empty;
				_textEnchantLevel.Text = string.Empty;
				_textEnchantLevel.gameObject.SetActiveRecursively(false);
			}

			_textStackCount.gameObject.active = false; //just hidden
			
			_btnEquiped.Text = TorchStringTable.Instance.GetString("equip");
			_btnEquiped.gameObject.SetActiveRecursively(_itemInfo.equiped);
		}
		else
		{
			_textEnchantLevel.gameObject.SetActiveRecursively(false);
			_textMainStat.gameObject.active = false;
			_imgAttDef.gameObject.active = false;
			_textStackCount.gameObject.active = true;
			_textStackCount.Text = "x" + _itemInfo.stackCount;
			_btnEquiped.gameObject.SetActiveRecursively(false);
		}

		if (_itemData.req.levelReq <= PridaRix.JDGameData.Level)
		{
			_textItemLock.gameObject.SetActiveRecursively(false);
		}
		else
		{
			_textItemLock.Text = string.Format(
				"{0} {1}", TorchStringTable.Instance.GetString("level"), _itemData.req.levelReq);
			_textItemLock.gameObject.SetActiveRecursively(true);
		}
	}
}
