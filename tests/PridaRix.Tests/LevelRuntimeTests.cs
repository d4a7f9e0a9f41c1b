using UnityEngine;
using Xunit;

// The stand-in engine is one static world: test classes running frames at once would race.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Offline level play on the stand-in engine: a triggered spawner, the AI manager's chase
// decision, a trigger looked up by name, a gate waiting for the PC.
public class LevelRuntimeTests
{
	/// <summary>
	/// Sets the race each spawner is given, and the type every mob it spawns must report.
	/// </summary>
	const TorchRaceContext.eRaceID MobRace = TorchRaceContext.eRaceID.e_Skeleton_Soldier;

	/// <summary>
	/// Setup objects outlive a test in the static world, so this flag keeps later calls from
	/// building a second set.
	/// </summary>
	static bool _levelReady = false;

	// an offline Network, the quality setting and a standing mob prefab under the race's path
	static void OfflineLevel()
	{
		if (_levelReady)
			return;
		_levelReady = true;

		if (null == Network.Instance)
		{
			// Kept inactive while the Network component is added, so _assetServerList is set
			// before Awake runs on activation.
			GameObject net = new GameObject("Network");
			net.active = false;
			// A server table with one local entry.
			net.AddComponent<Network>()._assetServerList = new TextAsset { text = "[ServerTable]\nLocation,Name,IP\n0,local,127.0.0.1\n" };
			net.active = true;
		}
		// Set outside the branch, so a Network made elsewhere is also switched offline.
		Network.Instance._offlineMode = true;

		if (null == TorchQualitySetting.Instance)
			new GameObject("TorchQualitySetting").AddComponent<TorchQualitySetting>();

		// Fields a prefab's inspector would supply get empty arrays, default contexts and named
		// idle and run clips.
		UnityHost.RegisterResource("Race/Skeleton_Soldier", () =>
		{
			GameObject go = new GameObject("Skeleton_Soldier");
			go.AddComponent<Collider>();
			go.AddComponent<Animation>();
			TorchMobAIController mob = go.AddComponent<TorchMobAIController>();
			mob._hitEffects = new Transform[0];
			mob._animContext = new TorchCharacterController.AnimContext();
			mob._animContext.idleAnim = new AnimationClip();
			mob._animContext.idleAnim.name = "idle";
			mob._animContext.runAnim = new AnimationClip();
			mob._animContext.runAnim.name = "run";
			mob.aiContext = new TorchMobAIController.AIContext();
			mob.aiContext.normalAttacks = new TorchMobAIController.AttackContext[0];
			mob.aiContext.specialAttacks = new TorchMobAIController.AttackContext[0];
			mob.summonContext = new TorchMobAIController.SummonContext();
			return go;
		});
	}

	/// <summary>
	/// The trigger is named "Trigger_01", the name FindTrigger looks up. The spawner sits as its
	/// child at pos.
	/// </summary>
	static TorchMobSpawner SpawnerUnderTrigger(int mobCount, Vector3 pos, out TorchTrigger trigger)
	{
		GameObject triggerObj = new GameObject("Trigger_01");
		trigger = triggerObj.AddComponent<TorchTrigger>();
		trigger._flockingContext = new TorchTrigger.MobAttackFlockingContext();

		GameObject spawnerObj = new GameObject("MobSpawner");
		spawnerObj.transform.parent = triggerObj.transform;
		spawnerObj.transform.position = pos;
		TorchMobSpawner spawner = spawnerObj.AddComponent<TorchMobSpawner>();
		spawner._spawnContext = new TorchMobSpawner.SpawnContext();
		spawner._spawnContext._mobCount = mobCount;
		spawner._spawnContext._mobRace = MobRace;
		return spawner;
	}

	[Fact]
	public void TriggeredSpawnerSpawnsItsMobsThroughObjectManager()
	{
		OfflineLevel();
		TorchTrigger trigger;
		TorchMobSpawner spawner = SpawnerUnderTrigger(3, new Vector3(20f, 0f, 0f), out trigger);
		int mobsBefore = ObjectManager.Instance.GetMobCount();

		UnityHost.RunFrames(2);
		// Two frames with the trigger unset leave spawning unfinished.
		Assert.False(spawner.IsSpawnEnded());

		trigger.ForcelySetTriggered();
		UnityHost.RunFrames(30);

		Assert.True(spawner.IsSpawnEnded());
		// Measured against the count before, since mobs from other tests stay registered.
		Assert.Equal(mobsBefore + 3, ObjectManager.Instance.GetMobCount());
		int spawned = 0;
		foreach (System.Collections.DictionaryEntry entry in ObjectManager.Instance.GetObjectTable())
		{
			TorchMobAIController mob = ((Transform)entry.Value).GetComponent<TorchMobAIController>();
			// The object table holds every test's objects, so only mobs tied to this spawner are
			// counted.
			if (null != mob && mob._mobSpawner == spawner)
			{
				spawned++;
				Assert.Equal(MobRace, mob.GetObjectType());
				// Each mob must stand within 2 units of its spawner.
				Assert.True((mob.transform.position - spawner.transform.position).magnitude < 2f);
			}
		}
		Assert.Equal(3, spawned);
	}

	[Fact]
	public void AIManagerEngagesIdleMobWithTargetInSight()
	{
		OfflineLevel();
		TorchTrigger trigger;
		TorchMobSpawner spawner = SpawnerUnderTrigger(1, new Vector3(-40f, 0f, 0f), out trigger);
		trigger.ForcelySetTriggered();
		// Two frames after the forced trigger let the single mob spawn.
		UnityHost.RunFrames(2);

		TorchMobAIController mob = null;
		foreach (System.Collections.DictionaryEntry entry in ObjectManager.Instance.GetObjectTable())
		{
			TorchMobAIController m = ((Transform)entry.Value).GetComponent<TorchMobAIController>();
			if (null != m && m._mobSpawner == spawner)
				mob = m;
		}
		// the mob's own Start (idle) needs the UI scene; a standing mob is idle
		mob.aiState = TorchMobAIController.AIState.Idle;

		GameObject pc = new GameObject("PC");
		pc.AddComponent<Collider>();
		// The mob stands near (-40,0,0), so the PC is about 10 units away, outside its sight.
		pc.transform.position = new Vector3(-40f, 0f, 10f);
		TorchAIManager_Single.Instance.AddAITarget(pc.transform);
		UnityHost.RunFrames(2);
		Assert.False(mob.IsEngagedWithTaget());

		// inside the mob's 7 units of sight
		pc.transform.position = new Vector3(-40f, 0f, 5f);
		UnityHost.RunFrames(2);
		Assert.True(mob.IsEngagedWithTaget());
		Assert.Equal(TorchMobAIController.AIState.AckEnemy_Chase_Run, mob.aiState);
		// Removed so this PC is not left as a target in the shared AI manager for later tests.
		TorchAIManager_Single.Instance.RemoveAITarget(pc.transform);
	}

	[Fact]
	public void FindingATriggerByNameLeavesTheRunningTriggersAsTheyAre()
	{
		GameObject levelObj = new GameObject("LevelConfig");
		// The level object stays inactive, so its own Awake and Start never run. The test wires
		// the queue by hand.
		levelObj.active = false;
		TorchLevelConfig level = levelObj.AddComponent<TorchLevelConfig>();
		TorchTrigger trigger;
		TorchMobSpawner spawner = SpawnerUnderTrigger(1, new Vector3(60f, 0f, 0f), out trigger);
		TorchLevelConfig.TorchLevelTrigger running = new TorchLevelConfig.TorchLevelTrigger();
		running._triggerObjs = new Transform[] { trigger.transform };
		// Marked as already signaled, standing for a trigger in progress. The asserts below check
		// the lookup leaves it so.
		running._isSignaled = true;
		running._mobSpawnList.Add(spawner);
		level._triggerQueueList = new TorchLevelConfig.TorchLevelTriggerQueue[] { new TorchLevelConfig.TorchLevelTriggerQueue() };
		level._triggerQueueList[0]._triggers = new TorchLevelConfig.TorchLevelTrigger[] { running };

		// as the server's TriggerNoti looks one up during play
		Assert.Same(trigger.transform, level.FindTrigger("Trigger_01"));
		Assert.True(running._isSignaled);
		Assert.Same(spawner, Assert.Single(running._mobSpawnList));
	}

	[Fact]
	public void GateOpensOnlyWhenPCComesWithinRange()
	{
		GameObject gateObj = new GameObject("Gate");
		Collider gateCollider = gateObj.AddComponent<Collider>();
		GateBehaviour gate = gateObj.AddComponent<GateBehaviour>();
		GameObject pc = new GameObject("PC");
		// With the gate at the origin, 6 units puts the PC outside the 4-unit range.
		pc.transform.position = new Vector3(6f, 0f, 0f);

		// as TorchLevelConfig does for an opening gate when its trigger ends
		gate.Process_WhenApproached(pc.transform, 4f, true);
		UnityHost.RunFrames(3);
		// An enabled collider means the gate is still closed.
		Assert.True(gateCollider.enabled);

		// √(3²+1²) ≈ 3.16, inside 4 units, so one frame is enough to disable the collider.
		pc.transform.position = new Vector3(3f, 0f, 1f);
		UnityHost.RunFrames(1);
		Assert.False(gateCollider.enabled);
	}
}
