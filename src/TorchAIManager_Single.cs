using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives the mobs where no server does: offline, every idle mob engages the nearest AI target
/// (the local PC, a defended object) in its sight. Online the server's chase and attack notices
/// come through here. Path searches of all mobs are queued and run one per frame in both modes.
/// </summary>
public class TorchAIManager_Single : MonoBehaviour
{
	private List<Transform> _aiTargets = new List<Transform>();
	private Dictionary<Transform, int> _targetingCounts = new Dictionary<Transform, int>();
	private List<TorchMobAIController> _mobs = new List<TorchMobAIController>();

	private Queue<uint> _pathFindingQueue = new Queue<uint>();

	public void AddAITarget(Transform target)
	{
		if (!_aiTargets.Contains(target))
			_aiTargets.Add(target);
	}

	/// <summary>
	/// Mobs chasing the removed target drop it and go idle, so the next decision picks another.
	/// </summary>
	public void RemoveAITarget(Transform target)
	{
		_aiTargets.Remove(target);
		_targetingCounts.Remove(target);

		TorchCharacterController targetController = target.GetComponent<TorchCharacterController>();
		if (null == targetController)
			return;

		collectMobs();
		foreach (TorchMobAIController mob in _mobs)
		{
			if (mob.GetTargetObjectId() == targetController.GetObjectId())
				mob.LostTarget();
		}
	}

	// the destroy event of every spawned object
	public void OnNotifyMobCharDestroy(Transform mob)
	{
		TorchCharacterController charController = mob.GetComponent<TorchCharacterController>();
		if (null != charController)
			ObjectManager.Instance.DestroyObject(charController.GetObjectId());
	}

	public void Net_AttackTarget(Transform mob, uint skillIndex, bool critical, float delaySec)
	{
		TorchMobAIController mobController = mob.GetComponent<TorchMobAIController>();
		if (null == mobController)
		{
			TorchLogger.LogError("Net_AttackTarget: not a mob - " + mob.name);
			return;
		}

		mobController.AttackTarget(skillIndex, critical, delaySec);
	}

	public void RequestPathFinding(uint objectId)
	{
		if (!_pathFindingQueue.Contains(objectId))
			_pathFindingQueue.Enqueue(objectId);
	}

	/// <summary>
	/// After the connection is lost every mob lets go of the target the server gave it; the
	/// offline decisions take over from the next frame.
	/// </summary>
	public void ChangeToSingleMode()
	{
		_targetingCounts.Clear();
		ObjectManager.Instance.BroadcastToAllMob("LostTarget");
	}

	void Update()
	{
		updatePathFinding();

		if (Network.Instance._offlineMode)
			updateChaseDecision();
	}

	void updatePathFinding()
	{
		while (_pathFindingQueue.Count > 0)
		{
			uint objectId = _pathFindingQueue.Dequeue();
			if (!ObjectManager.Instance.GetObjectTable().ContainsKey(objectId))
				continue;

			Transform obj = ObjectManager.Instance.FindObject(objectId);
			TorchMobAIController mob = obj.GetComponent<TorchMobAIController>();
			if (null == mob || mob.GetCharState() == TorchCharacterController.eCharState.e_Dead)
				continue;

			mob.ProcessPathFinding();
			break;
		}
	}

	void collectMobs()
	{
		_mobs.Clear();
		foreach (DictionaryEntry entry in ObjectManager.Instance.GetObjectTable())
		{
			Transform obj = entry.Value as Transform;
			if (null == obj)
				continue;

			TorchMobAIController mob = obj.GetComponent<TorchMobAIController>();
			if (null != mob && mob.GetCharState() != TorchCharacterController.eCharState.e_Dead)
				_mobs.Add(mob);
		}
	}

	/// <summary>
	/// A mob that has not met a target yet sees only as far as its aiSightDist; once engaged it
	/// goes after the nearest target at any distance. Each mob on the same target gets the next
	/// targeting index, which spreads their chase directions.
	/// </summary>
	void updateChaseDecision()
	{
		if (_aiTargets.Count == 0 || ObjectManager.Instance.GetMobCount() == 0)
			return;

		collectMobs();
		foreach (TorchMobAIController mob in _mobs)
		{
			Transform target = findNearestTarget(mob);
			if (null == target)
				continue;

			if (!mob.Update_ChaseDecision(target))
				continue;

			int targetingIdx = 0;
			_targetingCounts.TryGetValue(target, out targetingIdx);
			_targetingCounts[target] = targetingIdx + 1;

			mob.EngageTarget(target, targetingIdx);
		}
	}

	Transform findNearestTarget(TorchMobAIController mob)
	{
		Transform nearest = null;
		float nearestSqrDist = float.MaxValue;
		if (!mob.IsEngagedWithTaget())
			nearestSqrDist = mob.aiContext.aiSightDist * mob.aiContext.aiSightDist;

		foreach (Transform target in _aiTargets)
		{
			if (null == target)
				continue;

			TorchCharacterController targetController = target.GetComponent<TorchCharacterController>();
			if (null != targetController && targetController.GetCharState() == TorchCharacterController.eCharState.e_Dead)
				continue;

			Vector3 diff = target.position - mob.transform.position;
			diff.y = 0f;
			if (diff.sqrMagnitude <= nearestSqrDist)
			{
				nearestSqrDist = diff.sqrMagnitude;
				nearest = target;
			}
		}

		return nearest;
	}

	//==============================================================================
	// Singleton instance.
	static TorchAIManager_Single _instance = null;

	// One manager per scene: its targets belong to the level being played.
	public static TorchAIManager_Single Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(TorchAIManager_Single)) as TorchAIManager_Single;

				if (_instance == null)
				{
					GameObject obj = new GameObject();
					obj.AddComponent("TorchAIManager_Single");
					obj.name = "TorchAIManager_Single";
					_instance = FindObjectOfType(typeof(TorchAIManager_Single)) as TorchAIManager_Single;
				}
			}

			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}
	//==============================================================================
}
