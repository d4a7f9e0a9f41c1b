/*
 * Maps a race id to its pair of prefabs, a local player prefab and a simulated one, and loads them
 * from Resources only when first asked for. GetRacePrefab checks the per-instance cache first,
 * then the static path table, then loads both paths through loadPrefab and caches the result.
 * UnloadAllPrefab empties the cache, so the next request loads again. The instance survives scene
 * loads, and Instance finds or creates it on first access.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Race ids, per-race base stats and the race prefabs, loaded from Resources on first use and
/// released by UnloadAllPrefab.
/// </summary>
public class TorchRaceContext : MonoBehaviour
{
	// PC ids equal TorchItemDef.CharClass; mob ids are TorchMobLevelTable's keys, a champion is its
	// base id + 1.
	public enum eRaceID
	{
		e_None = 0,
		e_Assassin = 1,
		e_Vanquisher = 2,
		/// <summary>
		/// RACE_WIZARD and e_None have no row in _prefabPaths, so GetRacePrefab returns null for
		/// them.
		/// </summary>
		RACE_WIZARD = 3,

		e_TheInfernal = 10,
		e_HellAvenger = 20,
		e_HellAvenger_Champion = 21,
		e_UndeadDog = 30,
		e_Bain = 40,
		e_DarkPagan = 50,
		e_Warlock = 60,
		e_KingServant = 70,
		e_HellWhisperer = 80,
		e_HellWhisperer_Champion = 81,
		e_Skeleton_Soldier = 90,
		e_Skeleton_Soldier_Champion = 91,
		e_Skeleton_Archer = 100,
		e_Skeleton_Archer_Champion = 101,
		e_Mummy = 120,
		e_Mummy_Champion = 121,
		e_Servant = 130,
	}

	public class RacePrefab
	{
		/// <summary>
		/// Null for every mob race, whose path entry at index 0 is null.
		/// </summary>
		public Transform racePrefab_Local;
		public Transform racePrefab_Simulated;
	}

	public class BaseStat
	{
		public eRaceID objectType;
		public uint hpUnit;
		public uint mpUnit;
		public uint baseHp;
		public uint baseMp;
		public uint maxMp;
		public float attUnit;
		public float defUnit;
		public float attSpeed;
		public float movSpeed;
	}

	// Resources paths of the local (player) and the simulated prefab; mobs have no local one.
	static Dictionary<eRaceID, string[]> _prefabPaths = new Dictionary<eRaceID, string[]>()
	{
		{ eRaceID.e_Assassin, new string[] { "Race/Assassin_Local", "Race/Assassin_Simulated" } },
		{ eRaceID.e_Vanquisher, new string[] { "Race/Vanquisher_Local", "Race/Vanquisher_Simulated" } },
		{ eRaceID.e_TheInfernal, new string[] { null, "Race/TheInfernal" } },
		{ eRaceID.e_HellAvenger, new string[] { null, "Race/HellAvenger" } },
		{ eRaceID.e_HellAvenger_Champion, new string[] { null, "Race/HellAvenger_Champion" } },
		{ eRaceID.e_UndeadDog, new string[] { null, "Race/UndeadDog" } },
		{ eRaceID.e_Bain, new string[] { null, "Race/Bain" } },
		{ eRaceID.e_DarkPagan, new string[] { null, "Race/DarkPagan" } },
		{ eRaceID.e_Warlock, new string[] { null, "Race/Warlock" } },
		{ eRaceID.e_KingServant, new string[] { null, "Race/KingServant" } },
		{ eRaceID.e_HellWhisperer, new string[] { null, "Race/HellWhisperer" } },
		{ eRaceID.e_HellWhisperer_Champion, new string[] { null, "Race/HellWhisperer_Champion" } },
		{ eRaceID.e_Skeleton_Soldier, new string[] { null, "Race/Skeleton_Soldier" } },
		{ eRaceID.e_Skeleton_Soldier_Champion, new string[] { null, "Race/Skeleton_Soldier_Champion" } },
		{ eRaceID.e_Skeleton_Archer, new string[] { null, "Race/Skeleton_Archer" } },
		{ eRaceID.e_Skeleton_Archer_Champion, new string[] { null, "Race/Skeleton_Archer_Champion" } },
		{ eRaceID.e_Mummy, new string[] { null, "Race/Mummy" } },
		{ eRaceID.e_Mummy_Champion, new string[] { null, "Race/Mummy_Champion" } },
		{ eRaceID.e_Servant, new string[] { null, "Race/Servant" } },
	};

	/// <summary>
	/// Filled only by GetRacePrefab, with one entry for each requested race that has paths; emptied
	/// by UnloadAllPrefab.
	/// </summary>
	Dictionary<eRaceID, RacePrefab> _loaded = new Dictionary<eRaceID, RacePrefab>();

	private static TorchRaceContext _instance = null;
	public static TorchRaceContext Instance
	{
		get
		{
			if (null == _instance)
			{
				// An instance already in the scene is reused; otherwise a new object is created,
				// and AddComponent runs its Awake, which sets _instance as well.
				_instance = FindObjectOfType(typeof(TorchRaceContext)) as TorchRaceContext;
				if (null == _instance)
				{
					GameObject container = new GameObject("TorchRaceContext");
					_instance = container.AddComponent<TorchRaceContext>();
				}
			}
			return _instance;
		}
	}

	void Awake()
	{
		// A later Awake overwrites _instance, so the most recently awakened component is the one
		// Instance returns.
		_instance = this;
		DontDestroyOnLoad(transform.gameObject);
	}

	public RacePrefab GetRacePrefab(uint objectType)
	{
		// Any uint casts to eRaceID, and a value with no path entry yields null, e.g. 3
		// (RACE_WIZARD) or 999.
		return GetRacePrefab((eRaceID)objectType);
	}

	// null for a race without prefabs
	public RacePrefab GetRacePrefab(eRaceID raceId)
	{
		if (_loaded.ContainsKey(raceId))
		{
			return _loaded[raceId];
		}

		if (false == _prefabPaths.ContainsKey(raceId))
		{
			return null;
		}

		RacePrefab racePrefab = new RacePrefab();
		// Index 0 is the local path and index 1 the simulated one; for a mob, loadPrefab(null)
		// returns null without logging.
		racePrefab.racePrefab_Local = loadPrefab(_prefabPaths[raceId][0]);
		racePrefab.racePrefab_Simulated = loadPrefab(_prefabPaths[raceId][1]);
		// The entry is cached even when a load failed, so a missing prefab is logged once and then
		// keeps returning a RacePrefab with a null field until UnloadAllPrefab.
		_loaded.Add(raceId, racePrefab);
		return racePrefab;
	}

	public void UnloadAllPrefab()
	{
		_loaded.Clear();
	}

	Transform loadPrefab(string path)
	{
		// A null path marks a prefab the race does not have, which is not treated as an error.
		if (null == path)
		{
			return null;
		}

		GameObject prefab = Resources.Load(path) as GameObject;
		if (null == prefab)
		{
			TorchLogger.LogError("[TorchRaceContext] cannot find race prefab - " + path);
			return null;
		}
		return prefab.transform;
	}
}
