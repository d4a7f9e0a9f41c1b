using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent owner of the background music and the one-shot 3D sounds. The settings' sound
/// switches mute the music and stop new effect sounds.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private static AudioManager _instance = null;

	private AudioSource _bgmSource = null;
	private bool _mute3DSound = false;
	private float _bgmTargetVolume = 0f;
	private float _bgmFadeTime = 0f;

	public static AudioManager Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(this);

		_bgmSource = gameObject.AddComponent<AudioSource>();
		_bgmSource.loop = true;
	}

	public void Pause()
	{
		AudioListener.pause = true;
	}

	public void Resume()
	{
		AudioListener.pause = false;
	}

	public void ApplySettings()
	{
		MuteBgSound(!PridaRix.JDGameData.Settings_BgSound);
		Mute3DSound(!PridaRix.JDGameData.Settings_EffectSound);
	}

	public void MuteBgSound(bool mute)
	{
		_bgmSource.mute = mute;
	}

	public void Mute3DSound(bool mute)
	{
		_mute3DSound = mute;
	}

	/// <summary>
	/// Plays the clip once at pos after delay seconds, from an object that is destroyed when the
	/// clip has ended.
	/// </summary>
	public void Play3DSound(AudioClip clip, Vector3 pos, float volume, float pitch, float delay)
	{
		if (_mute3DSound)
			return;

		GameObject soundObj = new GameObject(clip.name);
		soundObj.transform.position = pos;
		AudioSource source = soundObj.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		// The delay is given in samples at 44.1 kHz.
		source.Play((ulong)(delay * 44100f));
		Destroy(soundObj, delay + clip.length / pitch);
	}

	/// <summary>
	/// Starts the clip looping from silence and fades it up to volume over fadeTime seconds.
	/// </summary>
	public void PlayBackGroundMusic(AudioClip clip, float fadeTime, float volume)
	{
		StopCoroutine("Process_FadeBgm");
		_bgmSource.clip = clip;
		_bgmSource.volume = 0f;
		_bgmSource.Play();

		_bgmTargetVolume = volume;
		_bgmFadeTime = fadeTime;
		StartCoroutine("Process_FadeBgm");
	}

	/// <summary>
	/// Fades the music out over fadeTime seconds, then stops it.
	/// </summary>
	public void StopBackGroundMusic(float fadeTime)
	{
		StopCoroutine("Process_FadeBgm");
		_bgmTargetVolume = 0f;
		_bgmFadeTime = fadeTime;
		StartCoroutine("Process_FadeBgm");
	}

	IEnumerator Process_FadeBgm()
	{
		float startVolume = _bgmSource.volume;
		float elapsed = 0f;
		while (elapsed < _bgmFadeTime)
		{
			elapsed += Time.deltaTime;
			_bgmSource.volume = Mathf.Lerp(startVolume, _bgmTargetVolume, elapsed / _bgmFadeTime);
			yield return null;
		}
		_bgmSource.volume = _bgmTargetVolume;

		if (0f == _bgmTargetVolume)
			_bgmSource.Stop();
	}
}
