/*
 * Builds a fixed catalog of item definitions in code the first time any item is looked up, then
 * answers every lookup from that dictionary for the rest of the run. Each entry is a new ItemData
 * whose fields are filled one by one and then added under its id; fields an entry does not set
 * keep whatever ItemData starts them at. Ids that have an ItemType member use it, and the rest are
 * cast from numbers. Ids in one equipment slot share a base: 100000 for weapons, 110000 for hair,
 * and so on up to 140000 for boots.
 */
using System.Collections.Generic;

namespace PridaRix
{
	/// <summary>
	/// The master item table, keyed by item type.
	/// </summary>
	public class JDItemTable
	{
		/// <summary>
		/// Null until the first GetItemData call; Init fills it once, and it is never cleared or
		/// rebuilt.
		/// </summary>
		static Dictionary<TorchItemDef.ItemType, TorchItemDef.ItemData> _data;

		/// <summary>
		/// Returns the table's own ItemData object, not a copy, because ItemData is a reference
		/// type (null is a valid return). A caller that changes a field therefore changes it for
		/// every later lookup. An id with no entry returns null.
		/// </summary>
		public static TorchItemDef.ItemData GetItemData(TorchItemDef.ItemType itemType)
		{
			if (_data == null)
			{
				Init();
			}

			if (_data.ContainsKey(itemType))
			{
				return _data[itemType];
			}
			return null;
		}

		static void Init()
		{
			// _data is assigned before any Add, so if an Add throws, the half-built table stays,
			// and GetItemData will not call Init again.
			_data = new Dictionary<TorchItemDef.ItemType, TorchItemDef.ItemData>();

			//==== Assassin default set
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				// An enum variable can hold any number of its underlying type, so a cast id needs
				// no ItemType member. Dictionary.Add throws on a repeated key, so the id must
				// still be unique across the whole table.
				data.id = (TorchItemDef.ItemType)100000;
				data.category = TorchItemDef.ItemCategory.Weapon;
				data.name = "DualSword01_a";
				data.allowEnchant = true;
				data.gold = 50;
				data.speed = 1f;
				// Avg is written out by hand as the midpoint of Min and Max, (8 + 12) / 2 = 10
				// here, and the same holds in every entry below that sets these values. Changing
				// Min or Max means updating Avg as well.
				data.unionValueMin = 8f;
				data.unionValueMax = 12f;
				data.unionValueAvg = 10f;
				// No levelReq is set here, unlike the two higher-grade weapons that follow.
				data.req.classReq = TorchItemDef.CharClass.Assassin;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = (TorchItemDef.ItemType)100001;
				data.category = TorchItemDef.ItemCategory.Weapon;
				data.name = "DualSword01m_a";
				// grade is a plain number: 1 and 2 line up with ItemGrade.eRare and
				// ItemGrade.eEpic. The first weapon leaves grade unset.
				data.grade = 1;
				// level and req.levelReq are separate fields, both 5 here, and each must be
				// changed on its own.
				data.level = 5;
				data.allowEnchant = true;
				data.gold = 300;
				data.speed = 1.05f;
				data.unionValueMin = 14f;
				data.unionValueMax = 20f;
				data.unionValueAvg = 17f;
				// Only the grade 1 and grade 2 weapons add crit bonuses, and each also adds a
				// resist that the base weapon lacks.
				data.addCritPer1000 = 50;
				data.addCritDmgPer1000 = 200;
				data.fireResist = 130;
				data.req.classReq = TorchItemDef.CharClass.Assassin;
				data.req.levelReq = 5;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = (TorchItemDef.ItemType)100002;
				data.category = TorchItemDef.ItemCategory.Weapon;
				data.name = "DualSword01r_a";
				data.grade = 2;
				data.level = 10;
				data.allowEnchant = true;
				data.gold = 1000;
				// speed rises by 0.05 per grade: 1, then 1.05, then 1.1.
				data.speed = 1.1f;
				data.unionValueMin = 24f;
				data.unionValueMax = 32f;
				data.unionValueAvg = 28f;
				data.addCritPer1000 = 80;
				data.addCritDmgPer1000 = 300;
				data.iceResist = 150;
				data.poisonResist = 150;
				data.req.classReq = TorchItemDef.CharClass.Assassin;
				data.req.levelReq = 10;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = (TorchItemDef.ItemType)110000;
				// All four Assassin cloth pieces cost 30 gold. Hair, body and gloves each add a
				// different resist, while the boots add none.
				data.category = TorchItemDef.ItemCategory.Cloth_Hair;
				data.name = "AS_Hair01_a";
				data.allowEnchant = true;
				data.gold = 30;
				data.unionValueMin = 2f;
				data.unionValueMax = 2f;
				data.unionValueAvg = 2f;
				data.addHp = 50;
				data.fireResist = 20;
				data.req.classReq = TorchItemDef.CharClass.Assassin;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = (TorchItemDef.ItemType)120000;
				data.category = TorchItemDef.ItemCategory.Cloth_Body;
				data.name = "AS_Body01_a";
				data.allowEnchant = true;
				data.gold = 30;
				// Body is the only cloth piece with union values of 4 instead of 2.
				data.unionValueMin = 4f;
				data.unionValueMax = 4f;
				data.unionValueAvg = 4f;
				data.addArmor = 10;
				data.addHp = 100;
				data.iceResist = 20;
				data.req.classReq = TorchItemDef.CharClass.Assassin;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = (TorchItemDef.ItemType)130000;
				data.category = TorchItemDef.ItemCategory.Cloth_Gloves;
				data.name = "AS_Gloves01_a";
				data.allowEnchant = true;
				data.gold = 30;
				data.unionValueMin = 2f;
				data.unionValueMax = 2f;
				data.unionValueAvg = 2f;
				data.addCritPer1000 = 20;
				data.poisonResist = 20;
				data.req.classReq = TorchItemDef.CharClass.Assassin;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = (TorchItemDef.ItemType)140000;
				data.category = TorchItemDef.ItemCategory.Cloth_Boots;
				data.name = "AS_Boots01_a";
				data.allowEnchant = true;
				data.gold = 30;
				data.unionValueMin = 2f;
				data.unionValueMax = 2f;
				data.unionValueAvg = 2f;
				data.addDodgePer1000 = 20;
				data.addMp = 20;
				data.req.classReq = TorchItemDef.CharClass.Assassin;
				_data.Add(data.id, data);
			}

			//==== potions: unionValueMin is the HP or MP restored
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				// Potions, pickups, balls and stones use named ItemType members, whose numbers are
				// not set in this file.
				data.id = TorchItemDef.ItemType.HealthPotion_Small;
				data.category = TorchItemDef.ItemCategory.HealthPotion;
				data.name = "HealthPotion_Small";
				// Both potions, the three stones and the time keys set maxStackSize to 99;
				// equipment and pickup entries leave it unset.
				data.maxStackSize = 99;
				data.gold = 10;
				data.unionValueMin = 300f;
				data.unionValueMax = 300f;
				data.unionValueAvg = 300f;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = TorchItemDef.ItemType.ManaPotion_Small;
				data.category = TorchItemDef.ItemCategory.ManaPotion;
				data.name = "ManaPotion_Small";
				data.maxStackSize = 99;
				data.gold = 10;
				data.unionValueMin = 100f;
				data.unionValueMax = 100f;
				data.unionValueAvg = 100f;
				_data.Add(data.id, data);
			}

			//==== taken on pickup: gold, gem and BP amounts, ball effects
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = TorchItemDef.ItemType.Gold;
				data.category = TorchItemDef.ItemCategory.Gold;
				data.name = "Gold";
				// Every entry that sets useImmediate also sets allowSell to false, and none of
				// them sets gold or maxStackSize.
				data.useImmediate = true;
				data.allowSell = false;
				// Outside the weapons, Gold is the only entry whose Min and Max differ: 10 to 30.
				data.unionValueMin = 10f;
				data.unionValueMax = 30f;
				data.unionValueAvg = 20f;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = TorchItemDef.ItemType.Gem;
				data.category = TorchItemDef.ItemCategory.Gem;
				data.name = "Gem";
				data.useImmediate = true;
				data.allowSell = false;
				data.unionValueMin = 1f;
				data.unionValueMax = 1f;
				data.unionValueAvg = 1f;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = TorchItemDef.ItemType.BP;
				// BP has no category of its own and falls under Etc, like the time keys.
				data.category = TorchItemDef.ItemCategory.Etc;
				data.name = "BP";
				data.useImmediate = true;
				data.allowSell = false;
				data.unionValueMin = 1f;
				data.unionValueMax = 1f;
				data.unionValueAvg = 1f;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = TorchItemDef.ItemType.HealthBall;
				data.category = TorchItemDef.ItemCategory.Ball;
				data.name = "HealthBall";
				data.useImmediate = true;
				data.allowSell = false;
				data.unionValueMin = 200f;
				data.unionValueMax = 200f;
				data.unionValueAvg = 200f;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = TorchItemDef.ItemType.ManaBall;
				data.category = TorchItemDef.ItemCategory.Ball;
				data.name = "ManaBall";
				data.useImmediate = true;
				data.allowSell = false;
				data.unionValueMin = 50f;
				data.unionValueMax = 50f;
				data.unionValueAvg = 50f;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = TorchItemDef.ItemType.PowerBall;
				data.category = TorchItemDef.ItemCategory.Ball;
				data.name = "PowerBall";
				data.useImmediate = true;
				// PowerBall and CoolBall set a duration but no union values, so those fields keep
				// ItemData's starting values.
				data.duration = 10f;
				data.allowSell = false;
				_data.Add(data.id, data);
			}

			//==== ArmorBall and SpeedBall: unionValueMin is the percent added
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = TorchItemDef.ItemType.ArmorBall;
				data.category = TorchItemDef.ItemCategory.Ball;
				data.name = "ArmorBall";
				data.useImmediate = true;
				// Durations are either 10 or 15: PowerBall and SpeedBall last 10, ArmorBall and
				// CoolBall last 15. HealthBall and ManaBall set none.
				data.duration = 15f;
				data.allowSell = false;
				data.unionValueMin = 50f;
				data.unionValueMax = 50f;
				data.unionValueAvg = 50f;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = TorchItemDef.ItemType.SpeedBall;
				data.category = TorchItemDef.ItemCategory.Ball;
				data.name = "SpeedBall";
				data.useImmediate = true;
				data.duration = 10f;
				data.allowSell = false;
				data.unionValueMin = 30f;
				data.unionValueMax = 30f;
				data.unionValueAvg = 30f;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = TorchItemDef.ItemType.CoolBall;
				data.category = TorchItemDef.ItemCategory.Ball;
				data.name = "CoolBall";
				data.useImmediate = true;
				data.duration = 15f;
				data.allowSell = false;
				_data.Add(data.id, data);
			}

			//==== enchant stones
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				// The stones step grade as unset, 1, 2, with gold of 20, 100 and 500.
				data.id = TorchItemDef.ItemType.NormalStone;
				data.category = TorchItemDef.ItemCategory.Stone;
				data.name = "NormalStone";
				data.maxStackSize = 99;
				data.gold = 20;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = TorchItemDef.ItemType.MiddleStone;
				data.category = TorchItemDef.ItemCategory.Stone;
				data.name = "MiddleStone";
				data.grade = 1;
				data.maxStackSize = 99;
				data.gold = 100;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = TorchItemDef.ItemType.HighStone;
				data.category = TorchItemDef.ItemCategory.Stone;
				data.name = "HighStone";
				data.grade = 2;
				data.maxStackSize = 99;
				data.gold = 500;
				_data.Add(data.id, data);
			}

			//==== time attack clear rewards (GameResultMenuController)
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				// The three keys have ids one apart and step grade as unset, 1, 2. All of them
				// stack to 99, cannot be sold and have no gold price.
				data.id = (TorchItemDef.ItemType)900020;
				data.category = TorchItemDef.ItemCategory.Etc;
				data.name = "KeyOfTime01";
				data.maxStackSize = 99;
				data.allowSell = false;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = (TorchItemDef.ItemType)900021;
				data.category = TorchItemDef.ItemCategory.Etc;
				data.name = "KeyOfTime02";
				data.grade = 1;
				data.maxStackSize = 99;
				data.allowSell = false;
				_data.Add(data.id, data);
			}
			{
				TorchItemDef.ItemData data = new TorchItemDef.ItemData();
				data.id = (TorchItemDef.ItemType)900022;
				data.category = TorchItemDef.ItemCategory.Etc;
				data.name = "KeyOfTime03";
				data.grade = 2;
				data.maxStackSize = 99;
				data.allowSell = false;
				_data.Add(data.id, data);
			}
		}
	}
}
