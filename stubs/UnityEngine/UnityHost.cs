// Stands in for the Unity player itself: the frame loop, message dispatch, coroutines, deferred
// Destroy, scene loading and the Resources registry. The start program drives it through the public members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class UnityHost
	{
		/// <summary>
		/// Each frame moves the clock on by this fixed step, unlike Unity, whose frame time follows
		/// real time.
		/// </summary>
		const float FrameTime = 1f / 30f;

		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<GameObject> _deferred = new List<GameObject>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly List<string> _sceneOrder = new List<string>();
		static readonly Dictionary<string, Func<Object>> _resourceBuilders = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
		static readonly List<KeyValuePair<string, AsyncOperation>> _loads = new List<KeyValuePair<string, AsyncOperation>>();
		static int _assetDepth;
		static int _deferDepth;
		static int _frame;
		static KeyCode? _pressed;

		// --- the start program's API ---

		// Registers the builder that creates a scene's objects when Application.LoadLevel* loads it by name.
		public static void RegisterScene(string sceneName, Action build)
		{
			if (!_scenes.ContainsKey(sceneName))
			{
				_sceneOrder.Add(sceneName);
			}
			_scenes[sceneName] = build;
		}

		// Registers what Resources.Load(path) returns; built once, on the first Load, as an asset outside the scene.
		public static void RegisterResource(string path, Func<Object> build)
		{
			_resourceBuilders[path] = build;
			_resources.Remove(path);
		}

		// Builds a prefab-like asset: objects created inside build stay outside the scene and get no messages
		// until Instantiate copies them into it.
		public static T BuildAsset<T>(Func<T> build) where T : Object
		{
			_assetDepth++;
			try
			{
				return build();
			}
			finally
			{
				_assetDepth--;
			}
		}

		// Runs count frames: Start, Update, coroutines, animation, LateUpdate, then the frame's
		// Destroy calls and level loads.
		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !quitRequested; i++)
			{
				Frame();
			}
		}

		// Makes Input.GetKeyDown(key) true during the next frame.
		public static void PressKey(KeyCode key)
		{
			_pressed = key;
		}

		// Set once Application.Quit has been called.
		public static bool quitRequested { get; private set; }

		// --- the engine ---

		internal static bool BuildingAsset
		{
			get { return _assetDepth > 0; }
		}

		/// <summary>
		/// This stub's frame sends no FixedUpdate or OnGUI messages, unlike Unity, which calls
		/// both.
		/// </summary>
		static void Frame()
		{
			_frame++;
			Time.Advance(FrameTime);
			Input._keyDown = _pressed;
			_pressed = null;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b._started && Runs(b))
				{
					b._started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b._started && Runs(b))
				{
					Send(b, "Update");
				}
			}
			RunCoroutines();
			Animation.AdvanceAll(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b._started && Runs(b))
				{
					Send(b, "LateUpdate");
				}
			}
			RunDestroys();
			RunLoads();
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b._destroyed && b._awoken && b.enabled && b._gameObject.active;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in _objects.ToArray())
			{
				foreach (Component c in go._components)
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null)
					{
						list.Add(b);
					}
				}
			}
			return list;
		}

		internal static IEnumerable<Component> SceneComponents()
		{
			foreach (GameObject go in _objects.ToArray())
			{
				foreach (Component c in go._components.ToArray())
				{
					yield return c;
				}
			}
		}

		internal static void Register(GameObject go)
		{
			if (go._isAsset)
			{
				return;
			}
			_objects.Add(go);
			if (_deferDepth > 0)
			{
				_deferred.Add(go);
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + type.Name);
				return null;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = go;
			go._components.Add(c);
			if (go._isAsset)
			{
				return c;
			}
			if (_deferDepth > 0)
			{
				if (!_deferred.Contains(go))
				{
					_deferred.Add(go);
				}
			}
			else if (go.active)
			{
				Wake(c);
			}
			return c;
		}

		static void Wake(Component c)
		{
			if (!c._awoken && !c._destroyed)
			{
				c._awoken = true;
				if (c is MonoBehaviour)
				{
					Send(c, "Awake");
					if (((MonoBehaviour)c).enabled && c._gameObject.active && !c._destroyed)
					{
						Enable((MonoBehaviour)c, true);
					}
				}
			}
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (go._isAsset || go._destroyed || _deferred.Contains(go))
			{
				return;
			}
			bool active = go.active;
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (go.active != active)
				{
					break;
				}
				if (b == null || b._destroyed)
				{
					continue;
				}
				if (active)
				{
					if (!b._awoken)
					{
						Wake(b);
					}
					else if (b.enabled)
					{
						Enable(b, true);
					}
				}
				else if (b._awoken)
				{
					StopCoroutines(b, null);
					Enable(b, false);
				}
			}
		}

		// OnEnable and OnDisable alternate: OnDisable only follows an OnEnable.
		internal static void Enable(MonoBehaviour b, bool on)
		{
			if (b._onEnabled != on)
			{
				b._onEnabled = on;
				Send(b, on ? "OnEnable" : "OnDisable");
			}
		}

		// Awake/OnEnable of objects created while a scene or a clone was being put together.
		static void WakeDeferred(int from)
		{
			List<GameObject> made = _deferred.GetRange(from, _deferred.Count - from);
			_deferred.RemoveRange(from, _deferred.Count - from);
			foreach (GameObject go in made)
			{
				if (go.active && !go._destroyed)
				{
					foreach (Component c in go._components.ToArray())
					{
						Wake(c);
					}
				}
			}
		}

		// --- messages ---

		// The most-derived declaration of name, public or not; with an argument a one-parameter overload is
		// preferred, without one a parameterless one.
		internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			string key = type.FullName + ":" + name + ":" + hasArg;
			MethodInfo found;
			if (_methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name != name || n > 1 || m.IsGenericMethodDefinition)
					{
						continue;
					}
					if (found == null || n == (hasArg ? 1 : 0))
					{
						found = m;
					}
				}
			}
			_methods[key] = found;
			return found;
		}

		internal static bool Send(Component target, string name)
		{
			return Send(target, name, null);
		}

		// Calls target's method by name (any visibility, declared on its class or a base); false when it has none.
		internal static bool Send(Component target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name, arg != null);
			if (m == null)
			{
				return false;
			}
			object result = Call(target, m, arg);
			IEnumerator routine = result as IEnumerator;
			if (routine != null && target is MonoBehaviour)
			{
				StartCoroutine((MonoBehaviour)target, routine, null);
			}
			return true;
		}

		internal static object CallForResult(Component target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name, arg != null);
			return m == null ? null : Call(target, m, arg);
		}

		static object Call(Component target, MethodInfo m, object arg)
		{
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// --- coroutines ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner._gameObject.active)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine, name);
			Step(c);
			if (!c._done)
			{
				_coroutines.Add(c);
			}
			return c;
		}

		static void Step(Coroutine c)
		{
			c._frame = _frame;
			try
			{
				if (!c._routine.MoveNext())
				{
					c._done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				c._done = true;
				return;
			}
			c._wait = c._routine.Current;
			WaitForSeconds w = c._wait as WaitForSeconds;
			if (w != null)
			{
				c._resumeAt = Time.time + w._seconds;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c._wait is WaitForSeconds)
			{
				return Time.time >= c._resumeAt;
			}
			Coroutine nested = c._wait as Coroutine;
			if (nested != null)
			{
				return nested._done;
			}
			AsyncOperation op = c._wait as AsyncOperation;
			if (op != null)
			{
				return op.isDone;
			}
			// Any other yielded value, including a WaitForEndOfFrame, resumes the routine on the
			// next frame in this stub, where Unity resumes WaitForEndOfFrame at the end of the
			// same frame.
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in _coroutines.ToArray())
			{
				if (c._owner._destroyed)
				{
					c._done = true;
				}
				if (!c._done && c._frame != _frame && Ready(c))
				{
					Step(c);
				}
			}
			_coroutines.RemoveAll(c => c._done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in _coroutines)
			{
				if (c._owner == (object)owner && (name == null || c._name == name))
				{
					c._done = true;
				}
			}
		}

		// --- Destroy ---

		internal static void ScheduleDestroy(Object obj, float time)
		{
			_destroys.Add(new KeyValuePair<Object, float>(obj, time));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in _destroys.ToArray())
			{
				if (d.Value <= Time.time)
				{
					_destroys.Remove(d);
					DestroyNow(d.Key);
				}
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj._destroyed)
			{
				return;
			}
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			GameObject owner = (object)go != null ? go : ((object)comp != null ? comp._gameObject : null);
			if ((object)owner != null && owner._isAsset)
			{
				Debug.LogError("Destroying assets is not permitted: " + obj.name);
				return;
			}
			if (go != null)
			{
				go.transform.Detach();
				DestroyTree(go);
			}
			else if (comp != null && !(comp is Transform))
			{
				DestroyComponent(comp);
				comp._gameObject._components.Remove(comp);
			}
			else if (comp == null)
			{
				obj._destroyed = true;
			}
		}

		// As Unity: the whole hierarchy is disabled, root first, before anything in it is destroyed.
		static void DestroyTree(GameObject go)
		{
			DisableTree(go);
			DestroyParts(go);
		}

		static void DisableTree(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b._awoken && !b._destroyed)
				{
					Enable(b, false);
				}
			}
			foreach (Transform child in go.transform._children.ToArray())
			{
				DisableTree(child.gameObject);
			}
		}

		static void DestroyParts(GameObject go)
		{
			foreach (Transform child in go.transform._children.ToArray())
			{
				DestroyParts(child.gameObject);
			}
			foreach (Component c in go._components.ToArray())
			{
				DestroyComponent(c);
			}
			go._destroyed = true;
			_objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b._awoken && !b._destroyed)
			{
				StopCoroutines(b, null);
				Enable(b, false);
				Send(b, "OnDestroy");
			}
			c._destroyed = true;
		}

		// --- Instantiate ---

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcGo = original as GameObject;
			Component srcComp = original as Component;
			if ((object)srcComp != null)
			{
				srcGo = srcComp._gameObject;
			}
			if ((object)srcGo == null)
			{
				return ObjectCopier.CopyAsset(original);
			}
			int from = _deferred.Count;
			_deferDepth++;
			GameObject clone;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			try
			{
				clone = CloneTree(srcGo, map);
				clone.name = srcGo.name + "(Clone)";
				if (position.HasValue)
				{
					clone.transform.position = position.Value;
					clone.transform.rotation = rotation.Value;
				}
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
					{
						ObjectCopier.CopyFields(pair.Key, pair.Value, map);
					}
				}
			}
			finally
			{
				_deferDepth--;
			}
			if (_deferDepth == 0)
			{
				WakeDeferred(from);
			}
			if ((object)srcComp != null)
			{
				return map[srcComp];
			}
			return clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			map[src.transform] = go.transform;
			go.active = src.active;
			go.layer = src.layer;
			go.tag = src.tag;
			go.transform.CopyLocal(src.transform);
			foreach (Component c in src._components)
			{
				if (!(c is Transform) && !c._destroyed)
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy._gameObject = go;
					go._components.Add(copy);
					map[c] = copy;
				}
			}
			foreach (Transform child in src.transform._children)
			{
				if (!child._destroyed)
				{
					CloneTree(child.gameObject, map).transform.SetParentLocal(go.transform);
				}
			}
			return go;
		}

		// --- finding ---

		internal static Type FindType(string name)
		{
			Type found;
			if (_types.TryGetValue(name, out found))
			{
				return found;
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && (t.Namespace == null || t.Namespace == "UnityEngine"))
					{
						found = t;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			_types[name] = found;
			return found;
		}

		internal static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in _objects)
			{
				if (go.name != path[0] || go._destroyed)
				{
					continue;
				}
				if (path.Length == 1)
				{
					if (go.active)
					{
						return go;
					}
					continue;
				}
				if (go.transform.parent == null)
				{
					Transform t = go.transform.FindChild(path[1]);
					if (t != null && t.gameObject.active)
					{
						return t.gameObject;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that was never defined just gives an empty array in this stub, unlike Unity, which
		/// throws for it.
		/// </summary>
		internal static GameObject[] FindWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in _objects)
			{
				if (go.tag == tag && go.active && !go._destroyed)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}

		internal static Object[] FindObjects(Type type, bool includeInactive)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in _objects)
			{
				if (go._destroyed || (!includeInactive && !go.active))
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go._components)
				{
					if (type.IsInstanceOfType(c) && !c._destroyed)
					{
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}

		// --- scenes and resources ---

		internal static AsyncOperation LoadLevel(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			if (!_scenes.ContainsKey(name))
			{
				Debug.LogWarning("Level '" + name + "' couldn't be loaded because it has not been registered.");
				return op;
			}
			op._additive = additive;
			_loads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		static void RunLoads()
		{
			while (_loads.Count > 0)
			{
				KeyValuePair<string, AsyncOperation> load = _loads[0];
				_loads.RemoveAt(0);
				if (!load.Value._additive)
				{
					foreach (GameObject go in _objects.ToArray())
					{
						if (go.transform.parent == null && !go._dontDestroyOnLoad && !go._destroyed)
						{
							DestroyTree(go);
						}
					}
					Application._loadedLevelName = load.Key;
					Time.LevelLoaded();
				}
				int from = _deferred.Count;
				_deferDepth++;
				try
				{
					_scenes[load.Key]();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				finally
				{
					_deferDepth--;
				}
				WakeDeferred(from);
				load.Value._done = true;
				// The index sent is the scene's place in registration order, where Unity sends the
				// scene's build-settings index.
				int index = _sceneOrder.IndexOf(load.Key);
				foreach (MonoBehaviour b in Behaviours())
				{
					if (Runs(b))
					{
						Send(b, "OnLevelWasLoaded", index);
					}
				}
			}
		}

		internal static Object LoadResource(string path)
		{
			Object found;
			if (_resources.TryGetValue(path, out found))
			{
				return found;
			}
			Func<Object> build;
			if (!_resourceBuilders.TryGetValue(path, out build))
			{
				return null;
			}
			found = BuildAsset(build);
			_resources[path] = found;
			return found;
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (Runs(b))
				{
					Send(b, "OnApplicationQuit");
				}
			}
			// then, as the player closes, every object is disabled and destroyed: the loaded scene's first,
			// then those kept across loads
			foreach (GameObject go in _objects.OrderBy(o => o._dontDestroyOnLoad).ToArray())
			{
				if (go.transform.parent == null && !go._destroyed)
				{
					DestroyTree(go);
				}
			}
			quitRequested = true;
		}
	}
}
