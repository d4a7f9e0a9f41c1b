using UnityEngine;

/// <summary>
/// Persistent holder of the graphics quality; the level code reads it when it sets up lights,
/// effects, pools and the frame rate.
/// </summary>
public class TorchQualitySetting : MonoBehaviour
{
	public enum Quality
	{
		Low			= 0,
		Medium		= 1,
		High		= 2,
		VeryHigh	= 3,
	}

	private static TorchQualitySetting _instance = null;
	private Quality _currSetting = Quality.Medium;

	public static TorchQualitySetting Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(this);

		// The stored setting, or the detected one on first run.
		_currSetting = PridaRix.JDGameData.Settings_GraphicQuality;
	}

	public Quality GetCurrSetting()
	{
		return _currSetting;
	}

	public bool IsHighQuality()
	{
		return _currSetting >= Quality.High;
	}

	public void SetQuality(Quality quality)
	{
		_currSetting = quality;
	}

	/// <summary>
	/// The quality that suits this device: Low for the oldest iOS models, Medium for the next
	/// generation and for other platforms, High for newer iOS devices.
	/// </summary>
	public Quality CheckQuality()
	{
		string model = SystemInfo.deviceModel;
		if (model.StartsWith("iPhone3") || model.StartsWith("iPod4") || model.StartsWith("iPad1"))
			return Quality.Low;
		if (model.StartsWith("iPhone4") || model.StartsWith("iPod5") || model.StartsWith("iPad2"))
			return Quality.Medium;
		if (model.StartsWith("iPhone") || model.StartsWith("iPad"))
			return Quality.High;
		return Quality.Medium;
	}
}
