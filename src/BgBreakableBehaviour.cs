using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A usable object that breaks when used and hits every character around it with its own status
/// attributes: the local PC (and offline, everyone) takes the hit locally, the others as
/// simulated, their damage coming from the server.
/// </summary>
public class BgBreakableBehaviour : BgObjBehaviour
{
	public TorchCharacterController.HitStatusAttr _hitStatusAttr;
	public int _damage;
	public float _hitRadius = 2f;

	private List<TorchCharacterController> _hitTargets = new List<TorchCharacterController>();

	public override bool Use(Transform pcChar)
	{
		if (!base.Use(pcChar))
			return false;

		// collected first: a hit may take the object out of the table
		_hitTargets.Clear();
		foreach (System.Collections.DictionaryEntry entry in ObjectManager.Instance.GetObjectTable())
		{
			Transform obj = entry.Value as Transform;
			if (null == obj || obj == transform)
				continue;

			TorchCharacterController target = obj.GetComponent<TorchCharacterController>();
			if (null == target || target.GetCharState() == TorchCharacterController.eCharState.e_Dead)
				continue;

			Vector3 diff = obj.position - transform.position;
			diff.y = 0f;
			if (diff.sqrMagnitude <= _hitRadius * _hitRadius)
				_hitTargets.Add(target);
		}

		foreach (TorchCharacterController target in _hitTargets)
		{
			if (Network.Instance._offlineMode || target.transform == ObjectManager.Instance.GetLocalPC())
				target.ProcessHit_Local_ByObj(transform, _damage, _hitStatusAttr);
			else
				target.ProcessHit_Simulated_ByObj();
		}

		return true;
	}
}
