// Stands in for Unity's yield instructions: Coroutine, WaitForSeconds, AsyncOperation.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _routine;
		internal readonly string _name;
		internal object _wait;
		internal float _resumeAt;
		internal int _frame;
		internal bool _done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			_owner = owner;
			_routine = routine;
			_name = name;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}

	public sealed class AsyncOperation
	{
		internal bool _done;
		internal bool _additive;

		public bool isDone { get { return _done; } }
		/// <summary>
		/// Only 0 or 1 here; Unity also reports values in between while loading.
		/// </summary>
		public float progress { get { return _done ? 1f : 0f; } }
	}
}
