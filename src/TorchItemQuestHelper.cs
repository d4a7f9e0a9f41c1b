/*
 * Counts game events toward unlocking the locked options on the selected character's items. A
 * caller passes one of the shared static executers to UpdateItemQuest. For each equipped item,
 * updateItem asks that executer for new progress on every locked option whose kind has a quest,
 * stores any change, and unlocks the option once its goal is reached. Any unlock makes applyUnlock
 * recalculate the stats and flush the save. Because the executers are shared objects, state such
 * as _comboCount must be set before the call.
 */
using System;
using System.Collections.Generic;

using obritia.Game;

using PridaRix;

/// <summary>
/// Item quests: a locked option of an equipped item unlocks when the quest of its option kind is
/// done. Game events count through the executers. The progress of each locked option is kept in
/// the prefs under "iq_&lt;item serial&gt;_&lt;option index&gt;".
/// </summary>
public class TorchItemQuestHelper
{
	public enum QuestType
	{
		e_SingleTimeAttack,
		e_DeathMatchPlay,
		e_DeathMatchWin,
		e_RageCombo,
		e_Resurrect,
		e_Enchant,
		e_KillAll,
		e_BossKill,
		e_ChampKill,
		e_DailyPlay,
	}

	public class Quest
	{
		public QuestType _type;
		public int _goal;

		public Quest(QuestType type, int goal)
		{
			_type = type;
			_goal = goal;
		}
	}

	// the quest of a locked option, by option kind
	static Dictionary<TorchItemDef.ItemData.OptionName, Quest> _quests = new Dictionary<TorchItemDef.ItemData.OptionName, Quest>()
	{
		{ TorchItemDef.ItemData.OptionName.ADD_CRIT_PER, new Quest(QuestType.e_KillAll, 300) },
		{ TorchItemDef.ItemData.OptionName.ADD_CRIT_DMG_PER, new Quest(QuestType.e_RageCombo, 30) },
		{ TorchItemDef.ItemData.OptionName.ADD_ARMOR, new Quest(QuestType.e_ChampKill, 10) },
		{ TorchItemDef.ItemData.OptionName.ADD_DODGE_PER, new Quest(QuestType.e_Resurrect, 3) },
		{ TorchItemDef.ItemData.OptionName.ADD_HP, new Quest(QuestType.e_BossKill, 3) },
		{ TorchItemDef.ItemData.OptionName.ADD_MP, new Quest(QuestType.e_DailyPlay, 3) },
		{ TorchItemDef.ItemData.OptionName.ADD_MP_REGEN_PER, new Quest(QuestType.e_SingleTimeAttack, 5) },
		{ TorchItemDef.ItemData.OptionName.ADD_XP, new Quest(QuestType.e_DeathMatchPlay, 5) },
		{ TorchItemDef.ItemData.OptionName.FIRE_RESIST, new Quest(QuestType.e_Enchant, 3) },
		{ TorchItemDef.ItemData.OptionName.POISON_RESIST, new Quest(QuestType.e_DeathMatchWin, 3) },
	};

	// One event of _type counts 1.
	public class QuestExecuter
	{
		public QuestType _type;

		public QuestExecuter(QuestType type)
		{
			_type = type;
		}

		/// <summary>
		/// Other quest types return the progress unchanged, which updateItem reads as no change, so
		/// it skips the write.
		/// </summary>
		public virtual int Progress(QuestType questType, int progress)
		{
			if (questType == _type)
			{
				return progress + 1;
			}
			return progress;
		}
	}

	public class MobKillExecuter : QuestExecuter
	{
		public TorchRaceContext.eRaceID _killedMobType;

		public MobKillExecuter() : base(QuestType.e_KillAll) { }
	}

	// the best rage combo counts
	public class RageComboExecuter : QuestExecuter
	{
		public int _comboCount;

		public RageComboExecuter() : base(QuestType.e_RageCombo) { }

		/// <summary>
		/// This keeps the best combo rather than a sum. Progress 12 with a combo of 20 becomes 20,
		/// and with a combo of 8 it stays 12, so nothing is written.
		/// </summary>
		public override int Progress(QuestType questType, int progress)
		{
			if (questType == _type)
			{
				return Math.Max(progress, _comboCount);
			}
			return progress;
		}
	}

	/// <summary>
	/// These are single shared instances; for example, _rageComboExecuter._comboCount must hold the
	/// combo before the executer is passed in.
	/// </summary>
	public static MobKillExecuter _mobKillExecuter = new MobKillExecuter();
	public static QuestExecuter _champMobKillExecuter = new QuestExecuter(QuestType.e_ChampKill);
	public static QuestExecuter _bossMobKillExecuter = new QuestExecuter(QuestType.e_BossKill);
	public static RageComboExecuter _rageComboExecuter = new RageComboExecuter();
	public static QuestExecuter _deathMatchWinExecuter = new QuestExecuter(QuestType.e_DeathMatchWin);
	public static QuestExecuter _deathMatchPlayExecuter = new QuestExecuter(QuestType.e_DeathMatchPlay);
	public static QuestExecuter _resurrectExecuter = new QuestExecuter(QuestType.e_Resurrect);
	public static QuestExecuter _singleTimeAttackExecuter = new QuestExecuter(QuestType.e_SingleTimeAttack);
	static QuestExecuter _enchantExecuter = new QuestExecuter(QuestType.e_Enchant);
	static QuestExecuter _dailyPlayExecuter = new QuestExecuter(QuestType.e_DailyPlay);

	// counts the event on the equipped items of the selected character
	public static void UpdateItemQuest(QuestExecuter executer)
	{
		JDSaveData_v1.PerCharData charData = JDGameData.GetSelectedCharData();
		if (null == charData)
		{
			return;
		}

		bool unlocked = false;
		foreach (JDSaveData_v1.PerItemInfo itemInfo in charData.items)
		{
			if (itemInfo.equiped)
			{
				// Using |= rather than || means every equipped item is still updated after one of
				// them unlocks.
				unlocked |= updateItem(itemInfo, executer);
			}
		}
		applyUnlock(unlocked);
	}

	public static void UpdateItemQuest_Enchant(JDSaveData_v1.PerItemInfo itemInfo)
	{
		// An enchant counts only on the item being enchanted, whether or not it is equipped.
		applyUnlock(updateItem(itemInfo, _enchantExecuter));
	}

	// the first run of a day counts one daily play and sends the daily report
	public static void UpdateItemQuest_DailyPlay(int lastRunDay)
	{
		// lastRunDay is compared with today's day of the year; an equal value means today's play
		// is already counted.
		if (lastRunDay == DateTime.Now.DayOfYear)
		{
			return;
		}

		UpdateItemQuest(_dailyPlayExecuter);
		ShopClient.Instance.SendDailyReportReq();
		JDGameData.SaveLastRunDate();
	}

	static bool updateItem(JDSaveData_v1.PerItemInfo itemInfo, QuestExecuter executer)
	{
		bool unlocked = false;
		foreach (ItemOption option in itemInfo.options)
		{
			// Unlocked options are skipped. Kinds without a quest (NONE, ADD_GOLD_DROP_PER,
			// ADD_MAGIC_ITEM_DROP_PER, ICE_RESIST) are skipped by the next check, so they never
			// progress.
			if (false == option.locked)
			{
				continue;
			}

			TorchItemDef.ItemData.OptionName optionName = (TorchItemDef.ItemData.OptionName)option.index;
			if (false == _quests.ContainsKey(optionName))
			{
				continue;
			}
			Quest quest = _quests[optionName];

			// The key uses the item serial and the option index, so the same option kind on two
			// items counts separately.
			string key = "iq_" + itemInfo.serial + "_" + option.index;
			int progress = CustomPlayerPrefs.GetInt(key);
			int newProgress = executer.Progress(quest._type, progress);
			if (newProgress == progress)
			{
				continue;
			}

			CustomPlayerPrefs.SetInt(key, newProgress);
			// For example, the boss-kill quest has a goal of 3, so the third kill sets the
			// progress to 3 and unlocks the option.
			if (newProgress >= quest._goal)
			{
				option.locked = false;
				unlocked = true;
			}
		}
		return unlocked;
	}

	static void applyUnlock(bool unlocked)
	{
		if (false == unlocked)
		{
			return;
		}

		// Unlocking changes option.locked in the save data and which options count, so the stats
		// are rebuilt before the save is flushed.
		JDGameData.RecalculateAllStats();
		JDGameData.Flush();
	}
}
