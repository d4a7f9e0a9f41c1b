using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Instances of one prefab, reused: Spawn takes a free one (or makes a new one when none is
/// free) and Destroy hands it back inactive. initialCapacity instances are made up front.
/// </summary>
public class GameObjectPool
{
	Transform _prefab;
	System.Action<GameObject> _initAction;
	bool _setActiveRecursively;
	List<GameObject> _spawned = new List<GameObject>();
	Stack<GameObject> _available = new Stack<GameObject>();

	public GameObjectPool(Transform prefab, uint initialCapacity, System.Action<GameObject> initAction, bool setActiveRecursively)
	{
		_prefab = prefab;
		_initAction = initAction;
		_setActiveRecursively = setActiveRecursively;

		for (uint i = 0; i < initialCapacity; i++)
		{
			GameObject obj = createInstance(Vector3.zero, Quaternion.identity);
			setActive(obj, false);
			_available.Push(obj);
		}
	}

	public int numAvailable
	{
		get { return _available.Count; }
	}

	public GameObject Spawn(Vector3 position, Quaternion rotation)
	{
		if (0 == _available.Count)
			return createInstance(position, rotation);

		GameObject obj = _available.Pop();
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		setActive(obj, true);
		return obj;
	}

	/// <summary>
	/// False for an object this pool did not make; the caller then destroys it itself.
	/// </summary>
	public bool Destroy(GameObject obj)
	{
		if (!_spawned.Contains(obj))
			return false;

		if (!_available.Contains(obj))
		{
			setActive(obj, false);
			_available.Push(obj);
		}
		return true;
	}

	GameObject createInstance(Vector3 position, Quaternion rotation)
	{
		Transform instance = UnityEngine.Object.Instantiate(_prefab, position, rotation) as Transform;
		GameObject obj = instance.gameObject;
		_spawned.Add(obj);
		if (null != _initAction)
			_initAction(obj);
		return obj;
	}

	void setActive(GameObject obj, bool active)
	{
		if (_setActiveRecursively)
			obj.SetActiveRecursively(active);
		else
			obj.active = active;
	}
}
