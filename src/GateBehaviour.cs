using UnityEngine;

/// <summary>
/// A gate of the level: its collider blocks the way while it is closed. Opening and closing play
/// the gate's clips. A gate told to wait for the PC switches once the PC comes within the given
/// distance.
/// </summary>
public class GateBehaviour : MonoBehaviour
{
	public AnimationClip _openingClip;
	public AnimationClip _closingClip;

	private Transform _approacher = null;
	private float _approachDist = 0f;
	private bool _openWhenApproached = false;

	public void Open()
	{
		_approacher = null;
		switchGate(true, _openingClip);
	}

	public void Close()
	{
		_approacher = null;
		switchGate(false, _closingClip);
	}

	public void Process_WhenApproached(Transform pc, float dist, bool open)
	{
		_approacher = pc;
		_approachDist = dist;
		_openWhenApproached = open;
	}

	void switchGate(bool open, AnimationClip clip)
	{
		if (null != collider)
			collider.enabled = !open;

		if (null != clip && null != animation)
			animation.CrossFade(clip.name, 0.1f);
	}

	void Update()
	{
		if (null == _approacher)
			return;

		Vector3 diff = _approacher.position - transform.position;
		diff.y = 0f;
		if (diff.sqrMagnitude > _approachDist * _approachDist)
			return;

		if (_openWhenApproached)
			Open();
		else
			Close();
	}
}
