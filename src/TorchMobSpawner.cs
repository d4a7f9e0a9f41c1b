using UnityEngine;
using System.Collections;

/// <summary>
/// Sits under a trigger object (or a summoner's spawner object) and, offline, spawns its mobs
/// one after another around itself when the trigger fires. Online the server spawns the mobs.
/// </summary>
public class TorchMobSpawner : MonoBehaviour
{
	[System.Serializable]
	public class SpawnContext
	{
		public int _mobCount;
		public TorchRaceContext.eRaceID _mobRace;
		public int _mobLevel = 1;
		// added to _mobLevel per tower loop in the unlimited tower
		public int _incMobLevel;
	}

	public SpawnContext _spawnContext;

	private float _spawnInterval = 0.2f;
	private float _spawnRadius = 1.5f;

	private bool _isSpawnEnded = false;
	private Transform _spawnTrigger = null;

	// broadcast by TorchTrigger and ActivateTrigger to their children
	void OnTriggered(System.Object triggerObject)
	{
		SpawnMobs(triggerObject as Transform);
	}

	public void SpawnMobs(Transform trigger)
	{
		if (!Network.Instance._offlineMode)
			return;

		_spawnTrigger = trigger;
		_isSpawnEnded = false;
		StartCoroutine("Process_SpawnMobs");
	}

	public void CancelMobSpawn()
	{
		StopCoroutine("Process_SpawnMobs");
		_isSpawnEnded = true;
	}

	// false until the spawner has been triggered and has spawned all its mobs
	public bool IsSpawnEnded()
	{
		return _isSpawnEnded;
	}

	IEnumerator Process_SpawnMobs()
	{
		TorchTrigger torchTrigger = (null != _spawnTrigger) ? _spawnTrigger.GetComponent<TorchTrigger>() : null;

		for (int i = 0; i < _spawnContext._mobCount; i++)
		{
			// the mobs stand on a circle around the spawner, the first one in front of it
			Quaternion rot = transform.rotation * Quaternion.Euler(0f, 360f * i / _spawnContext._mobCount, 0f);
			Vector3 pos = transform.position;
			if (_spawnContext._mobCount > 1)
				pos += _spawnRadius * (rot * Vector3.forward);

			Transform mob = ObjectManager.Instance.SpawnObject((uint)_spawnContext._mobRace, pos, transform.rotation);
			TorchMobAIController mobController = mob.GetComponent<TorchMobAIController>();
			if (null != mobController)
			{
				mobController.SetOnFloor();

				// static mobs keep their own values, as in SpawnObjectNoti
				if (mobController._animContext.runSpeed > 0.1f)
					mobController.Level = _spawnContext._mobLevel;

				mobController.ClearItemDropList();
				if (null != ProtoLevelSceneHandler.Instance)
					mobController.AddItemDropList(ProtoLevelSceneHandler.Instance._levelConfig._listItemDropGroups);

				mobController.SetMobSpawnInfo(torchTrigger, this);
			}

			if (i + 1 < _spawnContext._mobCount)
				yield return new WaitForSeconds(_spawnInterval);
		}

		_isSpawnEnded = true;
	}
}
