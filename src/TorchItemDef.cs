using System;
using System.Collections.Generic;

using UnityEngine;

using obritia.Game;

/// <summary>
/// Item ids, categories and the row types of the item, enchant, composition and drop tables.
/// </summary>
public class TorchItemDef
{
	// Hair_G, Hair_F and Hair_SS equal the grades 0, 1 and 2: TorchItemEnchantTable looks up an
	// unlisted item by (ItemType)grade. Equipment ids are 100000 + 10000 * category. Items from
	// HealthPotion_Small up to 900002 are the ones carried into a network room.
	public enum ItemType
	{
		Hair_G = 0,
		Hair_F = 1,
		Hair_SS = 2,

		HealthPotion_Small = 900001,
		ManaPotion_Small = 900002,
		Gold = 900003,
		Gem = 900004,
		BP = 900005,
		HealthBall = 900006,
		ManaBall = 900007,
		PowerBall = 900008,
		ArmorBall = 900009,
		SpeedBall = 900010,
		CoolBall = 900011,
		NormalStone = 900012,
		MiddleStone = 900013,
		HighStone = 900014,
	}

	// Weapon up to Necklace are the equipment slots (Network.SendEnterRoomReq sends 0..5).
	public enum ItemCategory
	{
		Weapon = 0,
		Cloth_Hair,
		Cloth_Body,
		Cloth_Gloves,
		Cloth_Boots,
		Necklace,
		HealthPotion,
		ManaPotion,
		Gold,
		Gem,
		Ball,
		Stone,
		Etc,
	}

	// Equal to TorchRaceContext.eRaceID's PC values.
	public enum CharClass
	{
		All = 0,
		Assassin = (int)TorchRaceContext.eRaceID.e_Assassin,
		Archer = (int)TorchRaceContext.eRaceID.e_Vanquisher,
	}

	public class Requirement
	{
		public CharClass classReq = CharClass.All;
		public uint levelReq = 1;
	}

	public class ItemData
	{
		// ItemOption.index on the wire and in the save.
		public enum OptionName
		{
			NONE = 0,
			ADD_CRIT_PER,
			ADD_CRIT_DMG_PER,
			ADD_ARMOR,
			ADD_DODGE_PER,
			ADD_HP,
			ADD_MP,
			ADD_MP_REGEN_PER,
			ADD_XP,
			ADD_GOLD_DROP_PER,
			ADD_MAGIC_ITEM_DROP_PER,
			FIRE_RESIST,
			POISON_RESIST,
			ICE_RESIST,
		}

		public ItemType id;
		public ItemCategory category;
		public string name;
		public int grade;
		public uint level = 1;
		public uint maxStackSize = 1;
		public bool useImmediate;
		public float duration;
		public bool allowEnchant;
		public bool allowSell = true;
		public uint gold;
		public float speed;

		// weapon attack, cloth armor, or the amount of a potion, ball or gold
		public float unionValueMin;
		public float unionValueMax;
		public float unionValueAvg;

		// option caps
		public uint addArmor;
		public uint addCritPer1000;
		public uint addCritDmgPer1000;
		public uint addDodgePer1000;
		public uint addHp;
		public uint addMp;
		public uint addMpRegenPer1000;
		public uint addXp;
		public uint addGoldDropPer1000;
		public uint addMagicItemDropPer1000;
		public uint fireResist;
		public uint iceResist;
		public uint poisonResist;

		public Requirement req = new Requirement();

		public string displayName
		{
			get { return TorchStringTable.Instance.GetString(name); }
		}

		public bool IsWeapon()
		{
			return category == ItemCategory.Weapon;
		}

		public bool IsCloth()
		{
			return category >= ItemCategory.Cloth_Hair && category <= ItemCategory.Cloth_Boots;
		}

		public bool IsAccessary()
		{
			return category == ItemCategory.Necklace;
		}

		public bool IsEquipable()
		{
			return IsEquipable(category);
		}

		public static bool IsEquipable(ItemCategory category)
		{
			return category <= ItemCategory.Necklace;
		}

		public bool IsCompositable()
		{
			return null != TorchItemCompositionTable.GetCompositionData(id);
		}

		// the enchant stone by grade
		public ItemType GetStoneType()
		{
			if (grade <= 0)
			{
				return ItemType.NormalStone;
			}
			if (grade == 1)
			{
				return ItemType.MiddleStone;
			}
			return ItemType.HighStone;
		}

		public OptionName GetItemElementalOption(List<ItemOption> options)
		{
			foreach (ItemOption option in options)
			{
				if (option.locked)
				{
					continue;
				}

				OptionName optionName = (OptionName)option.index;
				if (optionName == OptionName.FIRE_RESIST || optionName == OptionName.POISON_RESIST || optionName == OptionName.ICE_RESIST)
				{
					return optionName;
				}
			}
			return OptionName.NONE;
		}
	}

	public class ItemEnchantData
	{
		public ItemType _itemType;
		public uint _level;
		public uint _minVal;
		public uint _maxVal;
		public uint _stone;
		public uint _gold_a;
		public uint _gold_b;
		public uint _successProb100;

		// itemLevel is the level of the item being enchanted.
		public uint CalcGold(uint itemLevel)
		{
			return _gold_b + _gold_a * itemLevel;
		}

		// one gem per 1000 gold, at least one
		public uint CalcGem(uint itemLevel)
		{
			return (uint)Mathf.Max(1, (int)(CalcGold(itemLevel) / 1000));
		}
	}

	public class ItemCompositionData
	{
		public ItemType _srcItemType;
		public uint _srcCount;
		public ItemType _dstItemType;
		public uint _dstCount;
		public uint _gold;
		public uint _gem;
		public uint _successProb100;
	}

	[Serializable]
	public class ItemDropContext
	{
		public ItemType itemType;
		public float dropProb;
		// 0 = no cap; otherwise it drops only while the PC level is at most this
		public int levelCap;
		// dropped by the server in network play
		public bool serverDrop;
	}

	[Serializable]
	public class ItemDropGroup
	{
		public ItemDropContext[] _listItemDrops;
		public int minDropCount;
		public int maxDropCount;
	}
}
