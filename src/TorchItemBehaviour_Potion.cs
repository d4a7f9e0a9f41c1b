using UnityEngine;

using obritia.Game;

/// <summary>
/// Sits on the HP and MP potion buttons of the game UI and drinks one potion of _potionType.
/// </summary>
public class TorchItemBehaviour_Potion : TorchItemBehaviour
{
	public TorchItemDef.ItemType _potionType = TorchItemDef.ItemType.HealthPotion_Small;

	void Awake()
	{
		_itemData = PridaRix.JDItemTable.GetItemData(_potionType);
	}

	// Restores unionValueMin HP or MP, raised by the potion passive skill.
	public override void Use(TorchPCLocalController pc)
	{
		JDSaveData_v1.PerItemInfo itemInfo = PridaRix.JDGameData.GetSelCharItem(_itemData.id);
		if (null == itemInfo || 0 == itemInfo.stackCount)
		{
			return;
		}

		float amount = _itemData.unionValueMin * (1f + PridaRix.JDGameData.AddPotionPer);
		if (_itemData.category == TorchItemDef.ItemCategory.HealthPotion)
		{
			pc.AddHP(amount);
		}
		else
		{
			pc.AddMana(amount);
		}

		// online the server answers with the rest count (UseItemAns)
		if (false == Network.Instance._offlineMode)
		{
			if (Network.Instance.SendUseItem(0, _itemData.category, _itemData.id, 1))
			{
				return;
			}
		}

		itemInfo.stackCount--;
		int restCount = (int)itemInfo.stackCount;
		if (0 == restCount)
		{
			pc.RemoveItem(_itemData.id);
		}
		else
		{
			PridaRix.JDGameData.SetDirty();
			if (JDConfig.Instance._inGameSaveAlways)
			{
				PridaRix.JDGameData.Flush();
			}
		}
		pc.Update_ItemUI(_itemData.id, restCount, true);
	}
}
