/*
 * Sets up a gameplay level scene. Awake publishes the static Instance, activates only the child of
 * "LevelRoot" whose name matches the configured level index, caches the camera controller, leaves
 * menu phase and prewarms pools for potions, gold drops and mobs. Start picks the frame rate by
 * quality, then either places the local PC at "starting_point" in offline mode or spawns it over
 * the network and hides background objects. OnDestroy sends any stored offline purchase records
 * through the shop client.
 */
using UnityEngine;
using System;

public class ProtoLevelSceneHandler : MonoBehaviour
{
	public static ProtoLevelSceneHandler Instance = null;
	IsometricCameraController _camController;
	[HideInInspector]
	public TorchLevelConfig _levelConfig;
	[HideInInspector]
	public TorchLightSetting _lightSetting;
	
	void Awake()
	{
		Instance = this;
		
		// Must run before PreLoadDropItems and PreLoadMobs, which read _levelConfig without a null
		// check.
		_levelConfig = EnableSelectedLevel();		
		OnSceneLoaded();

		JDConfig.Instance._menuPhase = false;
		
		PreLoadDropItems();
		PreLoadMobs();
		
		RenderSettings.fog = true;
		
		ObjectManager.Instance.GetLocalPC().localScale = Vector3.one;
	}

	/// <summary>
	/// Records are sent synchronously only when a shop client exists and at least one record is
	/// stored.
	/// </summary>
	void OnDestroy()
	{
		if (null != ShopClient.Instance && PridaRix.JDGameData.GetOfflinePurchaseRecords().Count > 0)
		{
			ShopClient.Instance.SendOfflineRecordsSync();
		}
	}
	
	/// <summary>
	/// Child names are parsed as uint and compared with the configured index. The first match is
	/// activated and every other child is deactivated, including later children with the same name,
	/// which are no longer parsed. For example, index 3 with children "1", "3" and "5" leaves only
	/// "3" active. Returns null when nothing matches or LevelRoot is absent.
	/// </summary>
	TorchLevelConfig EnableSelectedLevel()
	{
		GameObject levelRoot = GameObject.Find("LevelRoot");
		
		if (null == levelRoot)
		{
			TorchLogger.LogError("cannot find 'LevelRoot' object");
			return null;
		}
		
		_lightSetting = levelRoot.GetComponent<TorchLightSetting>();
		
		TorchLevelConfig enabledLevel = null;		
		int childCount = levelRoot.transform.GetChildCount();
		
		for (int i = 0; i < childCount; ++i)
		{
			Transform child = levelRoot.transform.GetChild(i);
			TorchLevelConfig levelconfig = child.GetComponent<TorchLevelConfig>();

			if (null == enabledLevel)
			{
				uint levelIndex = uint.Parse(levelconfig.name);
				
				if (levelIndex == JDConfig.Instance._levelIndex)
				{
					enabledLevel = levelconfig;
					child.gameObject.SetActiveRecursively(true);
					continue;
				}
			}
			child.gameObject.SetActiveRecursively(false);
		}		
	
		return enabledLevel;
	}
	
	/// <summary>
	/// Returns the first TorchLevelConfig under LevelRoot whose object is active, or null.
	/// </summary>
	TorchLevelConfig GetEnabledLevel()
	{
		GameObject levelRoot = GameObject.Find("LevelRoot");
		
		if (null == levelRoot)
		{
			TorchLogger.LogError("cannot find 'LevelRoot' object");
			return null;
		}
		
		
		TorchLevelConfig[] configs = levelRoot.GetComponentsInChildren<TorchLevelConfig>();
			
		foreach (TorchLevelConfig config in configs)
		{
			if (config.gameObject.active)
			{
				return config;
			}
		}
		
		return null;
	}
	
	
	
	
	// Use this for initialization
	void Start ()
	{		
		SetTargetFrameRate();
		
		
		// Unlimited tower mode takes the offline path even when network play is set.
		if (JDConfig.Instance._isNetworkPlay == false || JDConfig.Instance.IsUnlimitTower() == true)
		{
			OnPressOffLineStart();
		}
		else
		{
			StartNetworkPlay();
		}

		TorchItemManager.Instance.Clear();

		UnityEngine.Random.seed = (int) DateTime.Now.Ticks;
	}
	
	public virtual void OnSceneLoaded()
	{
		_camController = Camera.mainCamera.GetComponent<IsometricCameraController>();
		
		if (null == _camController)
		{
			DebugConsole.LogError("failed to find cameracontroller");
			return;
		}

		AudioManager.Instance.ApplySettings();
	}	
	
	public void OnPressOffLineStart()
	{
		// Offline mode is set before the starting point lookup, so it stays set even if that
		// lookup fails.
		Network.Instance._offlineMode = true;
		
		GameObject obj = GameObject.Find("starting_point");
		
		if (null == obj)
		{
			DebugConsole.LogError(" failed to find starting_point ");
			return;
		}
		
		Transform pc = ObjectManager.Instance.GetLocalPC();
		
		pc.position = obj.transform.position;
		pc.rotation = obj.transform.rotation;
	
		TorchPCLocalController controller = pc.GetComponent<TorchPCLocalController>();
		controller.enabled = true;
		return;
	}

	/// <summary>
	/// 60 frames per second on high quality, otherwise 30.
	/// </summary>
	void SetTargetFrameRate()
	{
		TorchQualitySetting.Quality currSetting = TorchQualitySetting.Instance.GetCurrSetting();
		if (TorchQualitySetting.Instance.IsHighQuality())
		{
			Application.targetFrameRate = 60;
		}
		else
		{
			Application.targetFrameRate = 30;
		}
	}

	void StartNetworkPlay()
	{
		Network.Instance.SpawnLocalPC();
		
		HideBgObjects();
	}


	void PreLoadDropItems()
	{
		GameObjectPoolManager.Instance.CreateDropItemPool(TorchItemDef.ItemType.HealthPotion_Small, 1);
		GameObjectPoolManager.Instance.CreateDropItemPool(TorchItemDef.ItemType.ManaPotion_Small, 1);

		PreLoadGolds(_levelConfig._listItemDropGroups);
	}


	/// <summary>
	/// Creates one pool for each gold item type in the groups that has no pool yet, so a type
	/// repeated across groups is pooled once. Each pool starts with 2 objects on Low quality and 4
	/// otherwise. Null groups, null drop lists and unknown item types are skipped.
	/// </summary>
	public static void PreLoadGolds(TorchItemDef.ItemDropGroup[] dropGroups)
	{
		if (null == dropGroups)
		{
			return;
		}

		uint initAmount = (uint)(TorchQualitySetting.Instance.GetCurrSetting() == TorchQualitySetting.Quality.Low ? 2 : 4);

		foreach(TorchItemDef.ItemDropGroup itemGroup in dropGroups)
		{
			if (null == itemGroup._listItemDrops)
			{
				continue;
			}

			foreach (TorchItemDef.ItemDropContext dropContext in itemGroup._listItemDrops)
			{
				TorchItemDef.ItemData itemData = PridaRix.JDItemTable.GetItemData(dropContext.itemType);
				
				if (null == itemData)
				{
					continue;
				}
				
				if (itemData.category != TorchItemDef.ItemCategory.Gold)
				{
					continue;
				}

				if (null != GameObjectPoolManager.Instance.GetItemPool(dropContext.itemType))
				{
					continue;
				}

				GameObjectPoolManager.Instance.CreateDropItemPool(dropContext.itemType, initAmount);
			}
		}		
	}

	/// <summary>
	/// Skipped entirely on Low quality. Walks trigger queues, their triggers, each trigger object
	/// and that object's direct children. For each spawner with a positive mob count and a real
	/// race, it creates a one-object mob pool if that race has none.
	/// </summary>
	void PreLoadMobs()
	{
		TorchQualitySetting.Quality currSetting = TorchQualitySetting.Instance.GetCurrSetting();
		
		if (TorchQualitySetting.Quality.Low == currSetting)
		{
			return;
		}

		if (null == _levelConfig._triggerQueueList)
		{
			return;
		}

		foreach (TorchLevelConfig.TorchLevelTriggerQueue queue in _levelConfig._triggerQueueList)
		{
			if (null == queue._triggers)
			{
				continue;
			}

			foreach (TorchLevelConfig.TorchLevelTrigger trigger in queue._triggers)
			{
				if (null == trigger._triggerObjs)
				{
					continue;
				}

				foreach (Transform triggerChild in trigger._triggerObjs)
				{
					int triggerChildCount = triggerChild.GetChildCount();

					for (int i = 0; i < triggerChildCount; ++i)
					{
						Transform child = triggerChild.GetChild(i);

						TorchMobSpawner spawner = child.GetComponent<TorchMobSpawner>();

						if (null == spawner)
						{
							continue;
						}

						if (spawner._spawnContext._mobCount <= 0)
						{
							continue;
						}

						if (spawner._spawnContext._mobRace == TorchRaceContext.eRaceID.e_None)
						{
							continue;
						}

						GameObjectPool pool = GameObjectPoolManager.Instance.GetMobPool(spawner._spawnContext._mobRace);
						
						if (null == pool)
						{
							GameObjectPoolManager.Instance.CreateMobPool(spawner._spawnContext._mobRace, 1);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// After clearing, every object tagged SpawnArea that has no ActivateTrigger is hidden; spawn
	/// areas with one stay visible.
	/// </summary>
	void HideBgObjects()
	{
		ObjectManager.Instance.ClearBgObjects();
		
		GameObject[] spawnAreas = GameObject.FindGameObjectsWithTag("SpawnArea");
		
		foreach (GameObject spawnArea in spawnAreas)
		{
			ActivateTrigger trigger = spawnArea.GetComponent<ActivateTrigger>();
			
			if (null == trigger)
			{
				ObjectManager.Instance.HideBgObject(spawnArea);
			}
		}
	}
}
