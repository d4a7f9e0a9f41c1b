// Stands in for Unity's particles and audio: ParticleEmitter, ParticleSystem, AudioClip, AudioSource,
// AudioListener. Nothing is emitted or heard; values are kept.
namespace UnityEngine
{
	public sealed class ParticleEmitter : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public bool emit { get; set; }
		public float minSize { get; set; }
		public float maxSize { get; set; }
		public float maxEnergy { get; set; }

		public void Emit()
		{
		}

		public void ClearParticles()
		{
		}
	}

	public sealed class ParticleSystem : Component
	{
		public float duration { get; set; }

		public void Play()
		{
		}

		public void Stop()
		{
		}

		public void Clear()
		{
		}

		public void Clear(bool withChildren)
		{
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; }
		public float pitch { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }

		// delay in samples at 44.1 kHz.
		public void Play(ulong delay = 0)
		{
		}

		public void Stop()
		{
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
	}
}
