/*
 * Spawns the items on the ground and tracks them. For an offline drop, each group rolls a count,
 * pickDrop chooses an entry per roll, spawnItem takes a pooled object and attaches the item
 * component that fits its category, and rollStats fills in attack, armor and options. For a server
 * drop, DropItemToGroundByServer copies the stats from the ItemInstance and maps the server id to
 * the item, so RemovePublicItem can find it on pickup or expiry. _droppedItems holds every spawned
 * item so that Clear can remove them all.
 */
using UnityEngine;
using System.Collections.Generic;

using obritia.Game;

/// <summary>
/// Item lookups for the scenes, and the items lying on the ground: offline drops rolled from drop
/// groups, network drops sent by the server (kept by server item id until picked up).
/// </summary>
public class TorchItemManager : MonoBehaviour
{
	/// <summary>
	/// Maps a server item id to its item; only DropItemToGroundByServer fills it.
	/// </summary>
	Dictionary<int, TorchItemBehaviour> _publicItems = new Dictionary<int, TorchItemBehaviour>();
	/// <summary>
	/// Holds each spawned item once, offline or server; Clear walks this list.
	/// </summary>
	List<TorchItemBehaviour> _droppedItems = new List<TorchItemBehaviour>();

	private static TorchItemManager _instance = null;
	public static TorchItemManager Instance
	{
		get
		{
			if (null == _instance)
			{
				// On first use, Instance finds a scene component or creates a host object for one.
				_instance = FindObjectOfType(typeof(TorchItemManager)) as TorchItemManager;
				if (null == _instance)
				{
					GameObject container = new GameObject("TorchItemManager");
					_instance = container.AddComponent<TorchItemManager>();
				}
			}
			return _instance;
		}
	}

	void Awake()
	{
		// Setting the instance here also covers a component placed in the scene before anything
		// asks for Instance.
		_instance = this;
	}

	public TorchItemDef.ItemData GetItemData(TorchItemDef.ItemType itemType)
	{
		return PridaRix.JDItemTable.GetItemData(itemType);
	}

	// One drop prefab per category, e.g. "ItemDrop/Weapon".
	public string LoadPath_ItemDropPrefab(TorchItemDef.ItemCategory category, TorchItemDef.ItemType itemType)
	{
		// This returns null for an unknown item type; the category is taken from the caller and is
		// not checked against the item data.
		if (null == GetItemData(itemType))
		{
			return null;
		}
		return "ItemDrop/" + category.ToString();
	}

	// "DualSword01m_a" -> "DualSword01", "AS_Hair01_Col2_b" -> "AS_Hair01_Col2": the variant
	// letter and the grade letter (m, r, l) after the number share the mesh.
	public static string ExtractCommonPrefabName(string itemName)
	{
		string name = itemName;
		int len = name.Length;
		if (len > 2 && name[len - 2] == '_' && char.IsLower(name[len - 1]))
		{
			name = name.Substring(0, len - 2);
			len = name.Length;
		}
		// This step works on the name after the variant suffix is trimmed, which is how
		// "DualSword01m_a" loses both the "_a" and the "m". A name that matches neither pattern
		// comes back unchanged.
		if (len > 1 && char.IsDigit(name[len - 2]) && (name[len - 1] == 'm' || name[len - 1] == 'r' || name[len - 1] == 'l'))
		{
			name = name.Substring(0, len - 1);
		}
		return name;
	}

	// Offline drops. Each group drops minDropCount..maxDropCount items; each item is picked by its
	// dropProb (the chances of a group add up to at most 1, the rest drops nothing). Server drops
	// are left to the server in network play.
	public void DropItemToGround(TorchItemDef.ItemDropGroup[] groups, Vector3 pos, float radius, Quaternion rot, float lifeTime)
	{
		foreach (TorchItemDef.ItemDropGroup group in groups)
		{
			if (null == group._listItemDrops)
			{
				continue;
			}

			// The int Random.Range excludes its upper bound, so the +1 makes maxDropCount
			// reachable: min 1 and max 3 give 1, 2 or 3 items.
			int count = Random.Range(group.minDropCount, group.maxDropCount + 1);
			for (int i = 0; i < count; i++)
			{
				// Each roll is independent. A null result, where the roll fell past every chance
				// or every entry was skipped, spends the roll with no drop.
				TorchItemDef.ItemDropContext dropContext = pickDrop(group._listItemDrops);
				if (null == dropContext)
				{
					continue;
				}

				TorchItemDef.ItemData itemData = GetItemData(dropContext.itemType);
				if (null == itemData)
				{
					TorchLogger.LogError("DropItemToGround: cannot find item - " + dropContext.itemType);
					continue;
				}

				TorchItemBehaviour item = spawnItem(itemData, pos, radius, rot, lifeTime);
				if (null == item)
				{
					continue;
				}
				rollStats(item);
			}
		}
	}

	TorchItemDef.ItemDropContext pickDrop(TorchItemDef.ItemDropContext[] drops)
	{
		// One roll is compared with the running sum of chances. With chances 0.2 and 0.3, r = 0.35
		// picks the second entry and r = 0.7 picks nothing. A skipped entry adds nothing to the
		// sum, so its share goes to "nothing".
		float r = Random.Range(0f, 1f);
		float accum = 0f;
		foreach (TorchItemDef.ItemDropContext dropContext in drops)
		{
			if (dropContext.serverDrop && false == Network.Instance._offlineMode)
			{
				continue;
			}
			if (dropContext.levelCap > 0 && PridaRix.JDGameData.Level > dropContext.levelCap)
			{
				continue;
			}

			float prob = dropContext.dropProb;
			TorchItemDef.ItemData itemData = GetItemData(dropContext.itemType);
			// magic item drop bonus
			if (null != itemData && itemData.IsEquipable() && itemData.grade > 0)
			{
				// The bonus raises the chance of graded equipment, e.g. 0.1 with DropMagicItemPer
				// 0.5 becomes 0.15, and it can push the group's total above its table sum.
				prob *= 1f + PridaRix.JDGameData.DropMagicItemPer;
			}

			accum += prob;
			if (r < accum)
			{
				return dropContext;
			}
		}
		return null;
	}

	// Weapon attack and cloth armor within unionValueMin..Max; one option per grade, taken from
	// the item's option caps. The option of a legendary item is locked until its item quest is done.
	void rollStats(TorchItemBehaviour item)
	{
		TorchItemDef.ItemData itemData = item._itemData;
		Dictionary<TorchItemDef.ItemData.OptionName, ItemOption> options = null;

		TorchItemBehaviour_Weapon weapon = item as TorchItemBehaviour_Weapon;
		TorchItemBehaviour_Cloth cloth = item as TorchItemBehaviour_Cloth;
		TorchItemBehaviour_Accessary accessary = item as TorchItemBehaviour_Accessary;
		if (null != weapon)
		{
			// The minimum is drawn from min..avg and the maximum from avg..max. So the rolled
			// minimum never exceeds the maximum, as long as unionValueMin <= unionValueAvg <=
			// unionValueMax.
			weapon._attackMinVal = (uint)(Random.Range(itemData.unionValueMin, itemData.unionValueAvg) + 0.5f);
			weapon._attackMaxVal = (uint)(Random.Range(itemData.unionValueAvg, itemData.unionValueMax) + 0.5f);
			options = weapon._options;
		}
		else if (null != cloth)
		{
			cloth._armorVal = (uint)(Random.Range(itemData.unionValueMin, itemData.unionValueMax) + 0.5f);
			options = cloth._options;
		}
		else if (null != accessary)
		{
			options = accessary._options;
		}

		if (null == options)
		{
			return;
		}
		// A pooled object may still carry options from an earlier drop, so they are cleared first.
		options.Clear();

		List<TorchItemDef.ItemData.OptionName> names = new List<TorchItemDef.ItemData.OptionName>();
		List<uint> caps = new List<uint>();
		// Only options with a nonzero cap can be chosen.
		addCap(names, caps, TorchItemDef.ItemData.OptionName.ADD_CRIT_PER, itemData.addCritPer1000);
		addCap(names, caps, TorchItemDef.ItemData.OptionName.ADD_CRIT_DMG_PER, itemData.addCritDmgPer1000);
		addCap(names, caps, TorchItemDef.ItemData.OptionName.ADD_ARMOR, itemData.addArmor);
		addCap(names, caps, TorchItemDef.ItemData.OptionName.ADD_DODGE_PER, itemData.addDodgePer1000);
		addCap(names, caps, TorchItemDef.ItemData.OptionName.ADD_HP, itemData.addHp);
		addCap(names, caps, TorchItemDef.ItemData.OptionName.ADD_MP, itemData.addMp);
		addCap(names, caps, TorchItemDef.ItemData.OptionName.ADD_MP_REGEN_PER, itemData.addMpRegenPer1000);
		addCap(names, caps, TorchItemDef.ItemData.OptionName.ADD_XP, itemData.addXp);
		addCap(names, caps, TorchItemDef.ItemData.OptionName.ADD_GOLD_DROP_PER, itemData.addGoldDropPer1000);
		addCap(names, caps, TorchItemDef.ItemData.OptionName.ADD_MAGIC_ITEM_DROP_PER, itemData.addMagicItemDropPer1000);
		addCap(names, caps, TorchItemDef.ItemData.OptionName.FIRE_RESIST, itemData.fireResist);
		addCap(names, caps, TorchItemDef.ItemData.OptionName.POISON_RESIST, itemData.poisonResist);
		addCap(names, caps, TorchItemDef.ItemData.OptionName.ICE_RESIST, itemData.iceResist);

		// Each pick is removed from both lists, so the options never repeat. The loop ends early
		// when the item has fewer capped options than its grade. For example, grade 3 with five
		// capped options gives three distinct options, the third one locked.
		for (int i = 0; i < itemData.grade && names.Count > 0; i++)
		{
			int pick = Random.Range(0, names.Count);
			ItemOption option = new ItemOption();
			option.index = (uint)names[pick];
			// The int Random.Range excludes its upper bound, so the value falls in 1..cap.
			option.val = (uint)Random.Range(1, (int)caps[pick] + 1);
			// Only items of grade 3 or higher get a lock, and only on their last option.
			option.locked = (itemData.grade >= 3 && i == itemData.grade - 1);
			options.Add(names[pick], option);
			names.RemoveAt(pick);
			caps.RemoveAt(pick);
		}
	}

	void addCap(List<TorchItemDef.ItemData.OptionName> names, List<uint> caps, TorchItemDef.ItemData.OptionName name, uint cap)
	{
		if (cap > 0)
		{
			names.Add(name);
			caps.Add(cap);
		}
	}

	// Network drops: stats and options come from the server's item instance.
	public void DropItemToGroundByServer(int itemId, ItemInstance info, bool publicItem, Vector3 pos, float radius, Quaternion rot, float lifeTime)
	{
		// The wire type is converted through int to reach the ItemType enum.
		TorchItemDef.ItemData itemData = GetItemData((TorchItemDef.ItemType)(int)info.itemType);
		if (null == itemData)
		{
			TorchLogger.LogError("DropItemToGroundByServer: cannot find item - " + info.itemType);
			return;
		}

		TorchItemBehaviour item = spawnItem(itemData, pos, radius, rot, lifeTime);
		if (null == item)
		{
			return;
		}
		// The id is set after spawnItem, which resets _itemId to 0.
		item._itemId = itemId;

		Dictionary<TorchItemDef.ItemData.OptionName, ItemOption> options = null;
		TorchItemBehaviour_Weapon weapon = item as TorchItemBehaviour_Weapon;
		TorchItemBehaviour_Cloth cloth = item as TorchItemBehaviour_Cloth;
		TorchItemBehaviour_Accessary accessary = item as TorchItemBehaviour_Accessary;
		if (null != weapon)
		{
			weapon._attackMinVal = info.minVal;
			weapon._attackMaxVal = info.maxVal;
			options = weapon._options;
		}
		else if (null != cloth)
		{
			// Cloth armor comes from the instance's minVal.
			cloth._armorVal = info.minVal;
			options = cloth._options;
		}
		else if (null != accessary)
		{
			options = accessary._options;
		}

		if (null != options)
		{
			options.Clear();
			foreach (ItemOption option in info.options)
			{
				// The indexer lets a repeated option index overwrite the earlier one, so the last
				// one wins.
				options[(TorchItemDef.ItemData.OptionName)option.index] = option;
			}
		}

		// public or not, the pickup answer finds the item by its server id
		_publicItems[itemId] = item;
	}

	// null when the item is not on the ground (any more)
	public TorchItemBehaviour RemovePublicItem(int itemId)
	{
		// An unknown id returns null, so a second remove for the same id, such as expiry after
		// pickup, does nothing.
		if (false == _publicItems.ContainsKey(itemId))
		{
			return null;
		}

		TorchItemBehaviour item = _publicItems[itemId];
		_publicItems.Remove(itemId);
		// The item also leaves _droppedItems, so Clear no longer reaches it.
		_droppedItems.Remove(item);
		return item;
	}

	// removes every item from the ground
	public void Clear()
	{
		// The null check skips objects that Unity has already destroyed, and DestroyItem itself
		// skips items already removed.
		foreach (TorchItemBehaviour item in _droppedItems)
		{
			if (null != item)
			{
				item.DestroyItem();
			}
		}
		_droppedItems.Clear();
		_publicItems.Clear();
	}

	TorchItemBehaviour spawnItem(TorchItemDef.ItemData itemData, Vector3 pos, float radius, Quaternion rot, float lifeTime)
	{
		GameObjectPool pool = GameObjectPoolManager.Instance.CreateDropItemPool(itemData.id, 1);
		// With no pool, nothing is spawned and the caller skips the drop.
		if (null == pool)
		{
			return null;
		}

		// The offset is square rather than round: x and z each fall in -radius..radius, and the
		// height stays at pos.
		Vector3 offset = new Vector3(Random.Range(-radius, radius), 0f, Random.Range(-radius, radius));
		GameObject obj = pool.Spawn(pos + offset, rot);

		// An item component already on the prefab or the pooled object is reused. Otherwise the
		// subclass that fits the category is added.
		TorchItemBehaviour item = obj.GetComponent<TorchItemBehaviour>();
		if (null == item)
		{
			if (itemData.IsWeapon())
			{
				item = obj.AddComponent<TorchItemBehaviour_Weapon>();
			}
			else if (itemData.IsCloth())
			{
				item = obj.AddComponent<TorchItemBehaviour_Cloth>();
			}
			else if (itemData.IsAccessary())
			{
				item = obj.AddComponent<TorchItemBehaviour_Accessary>();
			}
			else
			{
				item = obj.AddComponent<TorchItemBehaviour>();
			}
		}

		item._itemData = itemData;
		// The id is reset so that a reused object does not keep an old server id; the server path
		// sets the id afterwards.
		item._itemId = 0;
		item.Drop(lifeTime);
		// A reused pooled object may already be in the list, so it is added only once.
		if (false == _droppedItems.Contains(item))
		{
			_droppedItems.Add(item);
		}
		return item;
	}
}
