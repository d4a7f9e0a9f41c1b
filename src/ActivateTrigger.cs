using UnityEngine;

/// <summary>
/// A trigger area of the level ("SpawnArea"). Offline the local PC walking into it triggers it;
/// online the server does (TriggerNoti). Triggering tells its children once, with OnTriggered,
/// as TorchTrigger does; e.g. the mob spawners under it start to spawn.
/// </summary>
public class ActivateTrigger : MonoBehaviour
{
	private bool _triggered = false;

	void OnTriggerEnter(Collider other)
	{
		if (!Network.Instance._offlineMode)
			return;

		if (other.transform != ObjectManager.Instance.GetLocalPC())
			return;

		ForcelySetTriggered();
	}

	public void ForcelySetTriggered()
	{
		if (_triggered)
			return;

		_triggered = true;
		gameObject.BroadcastMessage("OnTriggered", transform, SendMessageOptions.DontRequireReceiver);
	}
}
