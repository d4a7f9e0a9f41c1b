// Stands in for Unity's legacy animation: Animation, AnimationState, AnimationClip, AnimationEvent.
// Nothing is sampled; a playing state's time advances by speed * deltaTime each frame, and the clip's events
// it passes are sent to the animation's object.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		static readonly List<Animation> _all = new List<Animation>();
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		readonly List<AnimationState> _order = new List<AnimationState>();

		internal Animation()
		{
			_all.Add(this);
		}

		AnimationClip _clip;

		// The default clip; unset, a blank one named after the object, as the Inspector would have put.
		public AnimationClip clip
		{
			get
			{
				if (_clip == null)
				{
					_clip = new AnimationClip();
					_clip.name = name;
				}
				return _clip;
			}
			set { _clip = value; }
		}
		public AnimationCullingType cullingType { get; set; }

		// A clip's state; made on first use, as the clips come from the Inspector.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!_states.TryGetValue(name, out s))
				{
					s = new AnimationState(name, _clip != null && _clip.name == name ? _clip : AnimationClip.Find(name));
					_states[name] = s;
					_order.Add(s);
				}
				return s;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in _order)
				{
					if (s._playing)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool Play(string animation)
		{
			Start(this[animation], PlayMode.StopSameLayer);
			return true;
		}

		public void CrossFade(string animation, float fadeLength)
		{
			CrossFade(animation, fadeLength, PlayMode.StopSameLayer);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Start(this[animation], mode);
		}

		void Start(AnimationState state, PlayMode mode)
		{
			foreach (AnimationState s in _order)
			{
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer))
				{
					s.Stop();
					s.weight = 0f;
				}
			}
			state.weight = 1f;
			state._playing = true;
		}

		public void Stop()
		{
			foreach (AnimationState s in _order)
			{
				s.Stop();
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _order.ToArray().GetEnumerator();
		}

		internal static void AdvanceAll(float deltaTime)
		{
			_all.RemoveAll(a => a._destroyed);
			foreach (Animation a in _all.ToArray())
			{
				if (a._gameObject != null && !a._gameObject._isAsset && a._gameObject.active && a.enabled)
				{
					foreach (AnimationState s in a._order)
					{
						s.Advance(a, deltaTime);
					}
				}
			}
		}
	}

	public sealed class AnimationState
	{
		readonly string _name;
		readonly AnimationClip _clip;
		WrapMode? _wrapMode;
		internal bool _playing;

		internal AnimationState(string name, AnimationClip clip)
		{
			_name = name;
			_clip = clip;
			speed = 1f;
			weight = 1f;
		}

		public string name { get { return _name; } }
		public float length { get { return _clip != null ? _clip.length : AnimationClip.DefaultLength; } }
		public float time { get; set; }
		public float speed { get; set; }
		public float weight { get; set; }
		public int layer { get; set; }

		// Unless set on the state, the clip's.
		public WrapMode wrapMode
		{
			get { return _wrapMode ?? (_clip != null ? _clip.wrapMode : 0); }
			set { _wrapMode = value; }
		}

		public void AddMixingTransform(Transform mix)
		{
		}

		internal void Stop()
		{
			_playing = false;
			time = 0f;
		}

		// Once/Default stop and rewind at the end; Loop and ClampForever play on.
		internal void Advance(Animation owner, float deltaTime)
		{
			if (!_playing)
			{
				return;
			}
			float from = time;
			time += deltaTime * speed;
			if (_clip != null)
			{
				foreach (AnimationEvent e in _clip._events.ToArray())
				{
					// a looping clip passes its events once a round
					float at = wrapMode == WrapMode.Loop ? e.time + (float)Math.Ceiling((from - e.time) / length) * length : e.time;
					if (at >= from && at < time)
					{
						owner.gameObject.SendMessage(e.functionName, e.intParameter, e.messageOptions);
					}
				}
			}
			if (time >= length && wrapMode != WrapMode.Loop && wrapMode != WrapMode.ClampForever)
			{
				Stop();
			}
		}
	}

	public sealed class AnimationClip : Object
	{
		internal const float DefaultLength = 1f;
		static readonly List<WeakReference<AnimationClip>> _all = new List<WeakReference<AnimationClip>>();
		internal readonly List<AnimationEvent> _events = new List<AnimationEvent>();

		public AnimationClip()
		{
			_all.Add(new WeakReference<AnimationClip>(this));
		}

		// A clip of that name, as the Inspector would have put on the Animation.
		internal static AnimationClip Find(string name)
		{
			_all.RemoveAll(w => { AnimationClip c; return !w.TryGetTarget(out c); });
			foreach (WeakReference<AnimationClip> w in _all)
			{
				AnimationClip found;
				if (w.TryGetTarget(out found) && found.name == name)
				{
					return found;
				}
			}
			return null;
		}

		public float length { get { return DefaultLength; } }
		public WrapMode wrapMode { get; set; }
		public AnimationEvent[] events { get { return _events.ToArray(); } }

		public void AddEvent(AnimationEvent evt)
		{
			_events.Add(evt);
		}
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
		public int intParameter { get; set; }
		public SendMessageOptions messageOptions { get; set; }
	}

	public enum WrapMode
	{
		Loop = 2,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum AnimationCullingType
	{
		BasedOnRenderers = 1
	}
}
