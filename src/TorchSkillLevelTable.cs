/*
 * Builds in-code lookup tables for skill level rows on first use and serves them by a packed
 * numeric key. Both getters call Init while _skills is still null. Init fills the active-skill
 * dictionary through addSkill and the passive dictionary and list through newPassive, and it
 * returns at once on later calls. makeKey packs race, skill index and level into one long, with
 * race 0 for every passive row. Only Assassin active rows are defined, so an active lookup for
 * another race returns null.
 */
using System.Collections.Generic;

/// <summary>
/// Skill level rows: active skills per race, skill index (TorchPCSkillTable's list position) and
/// level; passive skills (index above 1000) per index and level.
/// </summary>
public class TorchSkillLevelTable
{
	/// <summary>
	/// Keyed by makeKey(race, skillIndex, level); null until Init runs, and that null is the flag
	/// that both getters and Init test.
	/// </summary>
	static Dictionary<long, SkillLevelData> _skills;
	/// <summary>
	/// Holds only passive rows; a passive index passed to GetSkillLevelData finds nothing in
	/// _skills and returns null.
	/// </summary>
	static Dictionary<long, PassiveSkillLevelData> _passiveSkillTable;
	// every passive level row
	public static List<PassiveSkillLevelData> _passiveSkills;

	/// <summary>
	/// Example: Assassin, index 1, level 3 builds key (1 × 100000 + 1) × 100 + 3 = 10000103 and
	/// returns the as_ass_dash level 3 row; level 5 or race e_Vanquisher gives null.
	/// </summary>
	public static SkillLevelData GetSkillLevelData(TorchRaceContext.eRaceID race, uint skillIndex, uint level)
	{
		if (_skills == null)
		{
			Init();
		}

		long key = makeKey((int)race, skillIndex, level);
		if (_skills.ContainsKey(key))
		{
			return _skills[key];
		}
		return null;
	}

	/// <summary>
	/// Passive rows are stored with race 0, so the same index and level find the same row whatever
	/// the PC's race; e.g. index 1001, level 5 is key 100105.
	/// </summary>
	public static PassiveSkillLevelData GetPassiveSkillLevelData(uint skillIndex, uint level)
	{
		// Testing _skills is enough because Init creates both dictionaries together.
		if (_skills == null)
		{
			Init();
		}

		long key = makeKey(0, skillIndex, level);
		if (_passiveSkillTable.ContainsKey(key))
		{
			return _passiveSkillTable[key];
		}
		return null;
	}

	/// <summary>
	/// The race fills the digits from 10^7 up, the skill index the next five digits and the level
	/// the last two; keys stay distinct only while level is below 100 and skillIndex below 100000,
	/// otherwise one field spills into the next.
	/// </summary>
	static long makeKey(int race, uint skillIndex, uint level)
	{
		// The race is widened to long before multiplying, so the product is computed in long
		// rather than int.
		return ((long)race * 100000 + skillIndex) * 100 + level;
	}

	public static void Init()
	{
		// Returning here keeps a second call from adding the same keys again, which Dictionary.Add
		// would reject with an exception.
		if (_skills != null)
		{
			return;
		}
		// The dictionaries are assigned before any row is added, so if an addSkill or newPassive
		// throws partway, _skills is already non-null and later calls keep the partial table.
		_skills = new Dictionary<long, SkillLevelData>();
		_passiveSkillTable = new Dictionary<long, PassiveSkillLevelData>();
		_passiveSkills = new List<PassiveSkillLevelData>();

		//=====================
		// Assassin
		//=====================
		// race, index, name, level, PC level cap, gold, gem, group, cooltime, mana, damage rate,
		// hit resist inc, speed rate, max combo, push resist inc, auto learn
		// 0 as_ass_normal, skill group 1
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 0, "as_ass_normal", 1, 1, 0, 0, 1, 0.0f, 0, 100, 0, 1.00f, 4, 0, true);
		// Across all six Assassin skills, each level step raises the damage rate by 10 from 100,
		// the speed rate by 0.05 from 1.00, and both resist increments by 1 from 0.
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 0, "as_ass_normal", 2, 5, 600, 4, 1, 0.0f, 0, 110, 1, 1.05f, 4, 1, true);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 0, "as_ass_normal", 3, 10, 900, 6, 1, 0.0f, 0, 120, 2, 1.10f, 4, 2, true);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 0, "as_ass_normal", 4, 15, 1200, 8, 1, 0.0f, 0, 130, 3, 1.15f, 4, 3, true);
		// 1 as_ass_dash, skill group 2
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 1, "as_ass_dash", 1, 2, 600, 2, 2, 3.0f, 10, 100, 0, 1.00f, 1, 0, true);
		// Dash and escape share skill group 2, and fast5 and shuriken share group 3; within a
		// group the rows differ in PC level cap, gold, cooldown and the auto-learn flag, and fast5
		// and shuriken also differ in max combo.
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 1, "as_ass_dash", 2, 6, 1200, 4, 2, 3.0f, 10, 110, 1, 1.05f, 1, 1, true);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 1, "as_ass_dash", 3, 11, 1800, 6, 2, 3.0f, 10, 120, 2, 1.10f, 1, 2, true);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 1, "as_ass_dash", 4, 16, 2400, 8, 2, 3.0f, 10, 130, 3, 1.15f, 1, 3, true);
		// 2 as_ass_escape, skill group 2
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 2, "as_ass_escape", 1, 4, 900, 2, 2, 5.0f, 10, 100, 0, 1.00f, 1, 0, false);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 2, "as_ass_escape", 2, 8, 1800, 4, 2, 5.0f, 10, 110, 1, 1.05f, 1, 1, false);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 2, "as_ass_escape", 3, 13, 2700, 6, 2, 5.0f, 10, 120, 2, 1.10f, 1, 2, false);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 2, "as_ass_escape", 4, 18, 3600, 8, 2, 5.0f, 10, 130, 3, 1.15f, 1, 3, false);
		// 3 as_ass_fast5, skill group 3
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 3, "as_ass_fast5", 1, 3, 1200, 2, 3, 6.0f, 20, 100, 0, 1.00f, 5, 0, true);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 3, "as_ass_fast5", 2, 7, 2400, 4, 3, 6.0f, 20, 110, 1, 1.05f, 5, 1, true);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 3, "as_ass_fast5", 3, 12, 3600, 6, 3, 6.0f, 20, 120, 2, 1.10f, 5, 2, true);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 3, "as_ass_fast5", 4, 17, 4800, 8, 3, 6.0f, 20, 130, 3, 1.15f, 5, 3, true);
		// 4 as_ass_shuriken, skill group 3
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 4, "as_ass_shuriken", 1, 5, 1500, 2, 3, 8.0f, 20, 100, 0, 1.00f, 1, 0, false);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 4, "as_ass_shuriken", 2, 9, 3000, 4, 3, 8.0f, 20, 110, 1, 1.05f, 1, 1, false);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 4, "as_ass_shuriken", 3, 14, 4500, 6, 3, 8.0f, 20, 120, 2, 1.10f, 1, 2, false);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 4, "as_ass_shuriken", 4, 19, 6000, 8, 3, 8.0f, 20, 130, 3, 1.15f, 1, 3, false);
		// 5 as_ass_blitz5, skill group 4
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 5, "as_ass_blitz5", 1, 8, 1800, 2, 4, 20.0f, 40, 100, 0, 1.00f, 5, 0, true);
		// Gold grows linearly with level for every skill except as_ass_normal; blitz5, for
		// example, costs 1800 × level.
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 5, "as_ass_blitz5", 2, 12, 3600, 4, 4, 20.0f, 40, 110, 1, 1.05f, 5, 1, true);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 5, "as_ass_blitz5", 3, 16, 5400, 6, 4, 20.0f, 40, 120, 2, 1.10f, 5, 2, true);
		addSkill(TorchRaceContext.eRaceID.e_Assassin, 5, "as_ass_blitz5", 4, 20, 7200, 8, 4, 20.0f, 40, 130, 3, 1.15f, 5, 3, true);

		//=====================
		// passive
		//=====================
		// index, name, level, PC level cap, gold, gem
		// 1001 ps_rage
		{
			// Every passive row sets PC level cap 5 × level, gold 1000 × level and gem 2 × level;
			// apart from index and name, the passives differ only in the effect field assigned
			// after newPassive returns.
			PassiveSkillLevelData data = newPassive(1001, "ps_rage", 1, 5, 1000, 2);
			data.DecRageReqCount = 1;
			data.AddRageDuration = 0.5f;
		}
		{
			// The braces give each row its own scope, so the local data can be declared again for
			// the next row.
			PassiveSkillLevelData data = newPassive(1001, "ps_rage", 2, 10, 2000, 4);
			data.DecRageReqCount = 2;
			data.AddRageDuration = 1.0f;
		}
		{
			PassiveSkillLevelData data = newPassive(1001, "ps_rage", 3, 15, 3000, 6);
			data.DecRageReqCount = 3;
			data.AddRageDuration = 1.5f;
		}
		{
			PassiveSkillLevelData data = newPassive(1001, "ps_rage", 4, 20, 4000, 8);
			data.DecRageReqCount = 4;
			data.AddRageDuration = 2.0f;
		}
		{
			PassiveSkillLevelData data = newPassive(1001, "ps_rage", 5, 25, 5000, 10);
			data.DecRageReqCount = 5;
			data.AddRageDuration = 2.5f;
		}
		// 1002 ps_critdmg
		{
			PassiveSkillLevelData data = newPassive(1002, "ps_critdmg", 1, 5, 1000, 2);
			data.CritDmg1000 = 50;
		}
		{
			PassiveSkillLevelData data = newPassive(1002, "ps_critdmg", 2, 10, 2000, 4);
			data.CritDmg1000 = 100;
		}
		{
			PassiveSkillLevelData data = newPassive(1002, "ps_critdmg", 3, 15, 3000, 6);
			data.CritDmg1000 = 150;
		}
		{
			PassiveSkillLevelData data = newPassive(1002, "ps_critdmg", 4, 20, 4000, 8);
			data.CritDmg1000 = 200;
		}
		{
			PassiveSkillLevelData data = newPassive(1002, "ps_critdmg", 5, 25, 5000, 10);
			data.CritDmg1000 = 250;
		}
		// 1003 ps_critper
		{
			PassiveSkillLevelData data = newPassive(1003, "ps_critper", 1, 5, 1000, 2);
			data.CritPer1000 = 10;
		}
		{
			PassiveSkillLevelData data = newPassive(1003, "ps_critper", 2, 10, 2000, 4);
			data.CritPer1000 = 20;
		}
		{
			PassiveSkillLevelData data = newPassive(1003, "ps_critper", 3, 15, 3000, 6);
			data.CritPer1000 = 30;
		}
		{
			PassiveSkillLevelData data = newPassive(1003, "ps_critper", 4, 20, 4000, 8);
			data.CritPer1000 = 40;
		}
		{
			PassiveSkillLevelData data = newPassive(1003, "ps_critper", 5, 25, 5000, 10);
			data.CritPer1000 = 50;
		}
		// 1004 ps_addhp
		{
			PassiveSkillLevelData data = newPassive(1004, "ps_addhp", 1, 5, 1000, 2);
			data.AddHp = 50;
		}
		{
			PassiveSkillLevelData data = newPassive(1004, "ps_addhp", 2, 10, 2000, 4);
			data.AddHp = 100;
		}
		{
			PassiveSkillLevelData data = newPassive(1004, "ps_addhp", 3, 15, 3000, 6);
			data.AddHp = 150;
		}
		{
			PassiveSkillLevelData data = newPassive(1004, "ps_addhp", 4, 20, 4000, 8);
			data.AddHp = 200;
		}
		{
			PassiveSkillLevelData data = newPassive(1004, "ps_addhp", 5, 25, 5000, 10);
			data.AddHp = 250;
		}
		// 1005 ps_addmp
		{
			PassiveSkillLevelData data = newPassive(1005, "ps_addmp", 1, 5, 1000, 2);
			data.AddMp = 10;
		}
		{
			PassiveSkillLevelData data = newPassive(1005, "ps_addmp", 2, 10, 2000, 4);
			data.AddMp = 20;
		}
		{
			PassiveSkillLevelData data = newPassive(1005, "ps_addmp", 3, 15, 3000, 6);
			data.AddMp = 30;
		}
		{
			PassiveSkillLevelData data = newPassive(1005, "ps_addmp", 4, 20, 4000, 8);
			data.AddMp = 40;
		}
		{
			PassiveSkillLevelData data = newPassive(1005, "ps_addmp", 5, 25, 5000, 10);
			data.AddMp = 50;
		}
		// 1006 ps_dodge
		{
			PassiveSkillLevelData data = newPassive(1006, "ps_dodge", 1, 5, 1000, 2);
			data.DodgePer1000 = 10;
		}
		{
			PassiveSkillLevelData data = newPassive(1006, "ps_dodge", 2, 10, 2000, 4);
			data.DodgePer1000 = 20;
		}
		{
			PassiveSkillLevelData data = newPassive(1006, "ps_dodge", 3, 15, 3000, 6);
			data.DodgePer1000 = 30;
		}
		{
			PassiveSkillLevelData data = newPassive(1006, "ps_dodge", 4, 20, 4000, 8);
			data.DodgePer1000 = 40;
		}
		{
			PassiveSkillLevelData data = newPassive(1006, "ps_dodge", 5, 25, 5000, 10);
			data.DodgePer1000 = 50;
		}
		// 1007 ps_mpregen
		{
			PassiveSkillLevelData data = newPassive(1007, "ps_mpregen", 1, 5, 1000, 2);
			data.MpRegenPer1000 = 50;
		}
		{
			PassiveSkillLevelData data = newPassive(1007, "ps_mpregen", 2, 10, 2000, 4);
			data.MpRegenPer1000 = 100;
		}
		{
			PassiveSkillLevelData data = newPassive(1007, "ps_mpregen", 3, 15, 3000, 6);
			data.MpRegenPer1000 = 150;
		}
		{
			PassiveSkillLevelData data = newPassive(1007, "ps_mpregen", 4, 20, 4000, 8);
			data.MpRegenPer1000 = 200;
		}
		{
			PassiveSkillLevelData data = newPassive(1007, "ps_mpregen", 5, 25, 5000, 10);
			data.MpRegenPer1000 = 250;
		}
		// 1008 ps_attack
		{
			PassiveSkillLevelData data = newPassive(1008, "ps_attack", 1, 5, 1000, 2);
			data.AttackPer1000 = 20;
		}
		{
			PassiveSkillLevelData data = newPassive(1008, "ps_attack", 2, 10, 2000, 4);
			data.AttackPer1000 = 40;
		}
		{
			PassiveSkillLevelData data = newPassive(1008, "ps_attack", 3, 15, 3000, 6);
			data.AttackPer1000 = 60;
		}
		{
			PassiveSkillLevelData data = newPassive(1008, "ps_attack", 4, 20, 4000, 8);
			data.AttackPer1000 = 80;
		}
		{
			PassiveSkillLevelData data = newPassive(1008, "ps_attack", 5, 25, 5000, 10);
			data.AttackPer1000 = 100;
		}
		// 1009 ps_resist
		{
			PassiveSkillLevelData data = newPassive(1009, "ps_resist", 1, 5, 1000, 2);
			data.ResistPer1000 = 50;
		}
		{
			PassiveSkillLevelData data = newPassive(1009, "ps_resist", 2, 10, 2000, 4);
			data.ResistPer1000 = 100;
		}
		{
			PassiveSkillLevelData data = newPassive(1009, "ps_resist", 3, 15, 3000, 6);
			data.ResistPer1000 = 150;
		}
		{
			PassiveSkillLevelData data = newPassive(1009, "ps_resist", 4, 20, 4000, 8);
			data.ResistPer1000 = 200;
		}
		{
			PassiveSkillLevelData data = newPassive(1009, "ps_resist", 5, 25, 5000, 10);
			data.ResistPer1000 = 250;
		}
		// 1010 ps_potion
		{
			PassiveSkillLevelData data = newPassive(1010, "ps_potion", 1, 5, 1000, 2);
			data.PotionPer1000 = 50;
		}
		{
			PassiveSkillLevelData data = newPassive(1010, "ps_potion", 2, 10, 2000, 4);
			data.PotionPer1000 = 100;
		}
		{
			PassiveSkillLevelData data = newPassive(1010, "ps_potion", 3, 15, 3000, 6);
			data.PotionPer1000 = 150;
		}
		{
			PassiveSkillLevelData data = newPassive(1010, "ps_potion", 4, 20, 4000, 8);
			data.PotionPer1000 = 200;
		}
		{
			PassiveSkillLevelData data = newPassive(1010, "ps_potion", 5, 25, 5000, 10);
			data.PotionPer1000 = 250;
		}
		// 1011 ps_addgold
		{
			PassiveSkillLevelData data = newPassive(1011, "ps_addgold", 1, 5, 1000, 2);
			data.AddGoldPer1000 = 50;
		}
		{
			PassiveSkillLevelData data = newPassive(1011, "ps_addgold", 2, 10, 2000, 4);
			data.AddGoldPer1000 = 100;
		}
		{
			PassiveSkillLevelData data = newPassive(1011, "ps_addgold", 3, 15, 3000, 6);
			data.AddGoldPer1000 = 150;
		}
		{
			PassiveSkillLevelData data = newPassive(1011, "ps_addgold", 4, 20, 4000, 8);
			data.AddGoldPer1000 = 200;
		}
		{
			PassiveSkillLevelData data = newPassive(1011, "ps_addgold", 5, 25, 5000, 10);
			data.AddGoldPer1000 = 250;
		}
		// 1012 ps_armor
		{
			// This is the last passive group, so _passiveSkills ends with ps_armor level 5, since
			// rows are listed in the order they are added.
			PassiveSkillLevelData data = newPassive(1012, "ps_armor", 1, 5, 1000, 2);
			data.ArmorPer1000 = 20;
		}
		{
			PassiveSkillLevelData data = newPassive(1012, "ps_armor", 2, 10, 2000, 4);
			data.ArmorPer1000 = 40;
		}
		{
			PassiveSkillLevelData data = newPassive(1012, "ps_armor", 3, 15, 3000, 6);
			data.ArmorPer1000 = 60;
		}
		{
			PassiveSkillLevelData data = newPassive(1012, "ps_armor", 4, 20, 4000, 8);
			data.ArmorPer1000 = 80;
		}
		{
			PassiveSkillLevelData data = newPassive(1012, "ps_armor", 5, 25, 5000, 10);
			data.ArmorPer1000 = 100;
		}
	}

	/// <summary>
	/// Takes the row's fields in column order; addSkill sets no race on the row, so the race
	/// appears only in its key.
	/// </summary>
	static void addSkill(TorchRaceContext.eRaceID race, int skillIndex, string skillName, int skillLevel, int pcLevelCap, int gold, int gem,
		int skillGroup, float cooltime, int manaCost, int damageRate100, int hitResistInc, float speedRate, int maxCombo, int pushResistInc, bool autoLearn)
	{
		SkillLevelData data = new SkillLevelData();
		data.SkillIndex = skillIndex;
		data.SkillName = skillName;
		data.SkillLevel = skillLevel;
		data.PCLevelCap = pcLevelCap;
		data.Gold = gold;
		data.Gem = gem;
		// The description is built from name and level, e.g. as_ass_dash level 3 gives
		// as_ass_dash_lv3.
		data.Description = skillName + "_lv" + skillLevel;
		data.SkillGroup = skillGroup;
		data.Cooltime = cooltime;
		data.ManaCost = manaCost;
		data.DamageRate100 = damageRate100;
		data.HitResistPriorityIncVal = hitResistInc;
		data.SpeedRate = speedRate;
		data.MaxCombo = maxCombo;
		data.PushResistPriorityIncVal = pushResistInc;
		data.AutoLearn = autoLearn;
		// A repeated race, index and level would make Add throw, so each row passed in must be
		// unique.
		_skills.Add(makeKey((int)race, (uint)skillIndex, (uint)skillLevel), data);
	}

	static PassiveSkillLevelData newPassive(int skillIndex, string skillName, int skillLevel, int pcLevelCap, int gold, int gem)
	{
		PassiveSkillLevelData data = new PassiveSkillLevelData();
		data.SkillIndex = skillIndex;
		// Passive rows get a _title suffix on the name and _desc on the description, e.g.
		// ps_rage_title and ps_rage_desc, instead of the _lv form used by active rows.
		data.SkillName = skillName + "_title";
		data.SkillLevel = skillLevel;
		data.PCLevelCap = pcLevelCap;
		data.Gold = gold;
		data.Gem = gem;
		data.Description = skillName + "_desc";
		// Each row is added both to the keyed table and to the list, which keeps rows in call
		// order.
		_passiveSkillTable.Add(makeKey(0, (uint)skillIndex, (uint)skillLevel), data);
		// Code that reads _passiveSkills must make sure Init or a getter has run first, since the
		// list is null until then.
		_passiveSkills.Add(data);
		// Returned so the caller can set the passive's effect field.
		return data;
	}
}
