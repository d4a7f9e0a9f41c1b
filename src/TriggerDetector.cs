using UnityEngine;

/// <summary>
/// Sits on a child collider marked as trigger and hands every collider entering it to whoever
/// listens, e.g. the projectile that owns the child.
/// </summary>
public class TriggerDetector : MonoBehaviour
{
	public delegate void OnCollisionTrigger(Collider other);
	public event OnCollisionTrigger EvtCollisionTrigger;

	void OnTriggerEnter(Collider other)
	{
		if (null != EvtCollisionTrigger)
			EvtCollisionTrigger(other);
	}
}
