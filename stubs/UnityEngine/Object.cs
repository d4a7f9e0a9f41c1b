// Stands in for Unity's object model: Object, Component, Behaviour, MonoBehaviour, GameObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool _destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == (object)b)
			{
				return true;
			}
			if ((object)b == null)
			{
				return a._destroyed;
			}
			if ((object)a == null)
			{
				return b._destroyed;
			}
			return false;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o._destroyed;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal Object CloneShallow()
		{
			return (Object)MemberwiseClone();
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if ((object)obj != null)
			{
				UnityHost.ScheduleDestroy(obj, Time.time + t);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
			{
				go = ((Component)target)._gameObject;
			}
			if ((object)go != null)
			{
				go._dontDestroyOnLoad = true;
			}
		}

		public static Object Instantiate(Object original)
		{
			return UnityHost.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return UnityHost.Clone(original, position, rotation);
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = UnityHost.FindObjects(type, false);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return UnityHost.FindObjects(type, false);
		}

		public static Object[] FindSceneObjectsOfType(Type type)
		{
			return UnityHost.FindObjects(type, true);
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		internal bool _awoken;

		public override string name
		{
			get { return _gameObject.name; }
			set { _gameObject.name = value; }
		}

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public bool active
		{
			get { return _gameObject.active; }
			set { _gameObject.active = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return _gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return _gameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return _gameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return _gameObject.GetComponentsInChildren<T>();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			_gameObject.CollectInChildren(type, found);
			return found.ToArray();
		}

		public void SendMessage(string methodName)
		{
			_gameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			_gameObject.BroadcastMessage(methodName, null, options);
		}

		public bool CompareTag(string tag)
		{
			return _gameObject.tag == tag;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
				{
					return;
				}
				_enabled = value;
				if (_awoken && !_destroyed && _gameObject.active && this is MonoBehaviour)
				{
					UnityHost.Enable((MonoBehaviour)this, value);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _started;
		internal bool _onEnabled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return UnityHost.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = UnityHost.CallForResult(this, methodName, value) as IEnumerator;
			if (routine == null)
			{
				Debug.LogWarning("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return UnityHost.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			UnityHost.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			UnityHost.StopCoroutines(this, null);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		readonly Transform _transform;
		bool _active = true;
		internal bool _dontDestroyOnLoad;
		internal bool _isAsset;
		string _tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			_isAsset = UnityHost.BuildingAsset;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			UnityHost.Register(this);
		}

		public bool active
		{
			get { return _active; }
			set
			{
				if (_active == value)
				{
					return;
				}
				_active = value;
				UnityHost.ActiveChanged(this);
			}
		}

		// The whole hierarchy changes state first; then its scripts hear of it, parent first.
		public void SetActiveRecursively(bool state)
		{
			List<GameObject> changed = new List<GameObject>();
			SetActiveFlags(state, changed);
			foreach (GameObject go in changed)
			{
				UnityHost.ActiveChanged(go);
			}
		}

		void SetActiveFlags(bool state, List<GameObject> changed)
		{
			if (_active != state)
			{
				_active = state;
				changed.Add(this);
			}
			for (int i = 0; i < _transform._children.Count; i++)
			{
				_transform._children[i].gameObject.SetActiveFlags(state, changed);
			}
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// Any int is kept as the layer here, whereas Unity reports an error for a layer outside 0
		/// to 31.
		/// </summary>
		public int layer { get; set; }

		public string tag
		{
			get { return _tag; }
			// Any string is accepted as a tag here, whereas Unity rejects a tag that isn't defined
			// in the project.
			set { _tag = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type)
		{
			for (int i = 0; i < _components.Count; i++)
			{
				if (type.IsInstanceOfType(_components[i]) && !_components[i]._destroyed)
				{
					return _components[i];
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			Type t = UnityHost.FindType(type);
			return t == null ? null : GetComponent(t);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<Component> found = new List<Component>();
			CollectInChildren(typeof(T), found);
			T[] result = new T[found.Count];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (T)found[i];
			}
			return result;
		}

		internal void CollectInChildren(Type type, List<Component> found)
		{
			if (!_active)
			{
				return;
			}
			for (int i = 0; i < _components.Count; i++)
			{
				if (type.IsInstanceOfType(_components[i]) && !_components[i]._destroyed)
				{
					found.Add(_components[i]);
				}
			}
			for (int i = 0; i < _transform._children.Count; i++)
			{
				_transform._children[i].gameObject.CollectInChildren(type, found);
			}
		}

		public Component AddComponent(Type componentType)
		{
			return UnityHost.AddComponent(this, componentType);
		}

		public Component AddComponent(string className)
		{
			Type t = UnityHost.FindType(className);
			if (t == null)
			{
				Debug.LogWarning("AddComponent: no script named " + className);
				return null;
			}
			return AddComponent(t);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in _components.ToArray())
			{
				received |= UnityHost.Send(c, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				// A missing receiver gives only a warning here, whereas Unity logs it as an error.
				Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
			{
				// A warning here as well, where Unity logs an error.
				Debug.LogWarning("BroadcastMessage " + methodName + " has no receiver!");
			}
		}

		bool Broadcast(string methodName, object parameter)
		{
			if (!_active || _destroyed)
			{
				return false;
			}
			bool received = false;
			foreach (Component c in _components.ToArray())
			{
				received |= UnityHost.Send(c, methodName, parameter);
			}
			foreach (Transform child in _transform._children.ToArray())
			{
				received |= child.gameObject.Broadcast(methodName, parameter);
			}
			return received;
		}

		public static GameObject Find(string name)
		{
			return UnityHost.Find(name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return UnityHost.FindWithTag(tag);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
