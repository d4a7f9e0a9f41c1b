// Stands in for Unity's yield instructions: Coroutine, WaitForSeconds, AsyncOperation.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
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

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal bool _done;
		internal bool _additive;

		public bool isDone { get { return _done; } }
		public float progress { get { return _done ? 1f : 0f; } }
	}
}
