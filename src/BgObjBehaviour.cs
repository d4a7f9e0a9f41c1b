using UnityEngine;

/// <summary>
/// A usable object of the level (a shrine, a trap). The PC uses it by walking into it: offline at
/// once, online through the server, whose answer calls Use. Used once until the server regens it.
/// </summary>
public class BgObjBehaviour : MonoBehaviour
{
	public AnimationClip _openingClip;

	private bool _isUsed = false;

	void OnTriggerEnter(Collider other)
	{
		if (_isUsed || other.transform != ObjectManager.Instance.GetLocalPC())
			return;

		if (Network.Instance._offlineMode)
		{
			Use(other.transform);
			return;
		}

		TorchCharacterController charController = GetComponent<TorchCharacterController>();
		if (null != charController)
			Network.Instance.SendUseObject(charController.GetObjectId(), 0);
	}

	// false when the object cannot be used (again)
	public virtual bool Use(Transform pcChar)
	{
		if (_isUsed)
			return false;

		Simulated_Use();
		return true;
	}

	// shows the object as used by someone else
	public void Simulated_Use()
	{
		_isUsed = true;

		if (null != _openingClip)
			animation.Play(_openingClip.name);
	}

	public void Regen()
	{
		_isUsed = false;

		// Stop also rewinds the opening clip
		if (null != _openingClip)
			animation.Stop();
	}
}
