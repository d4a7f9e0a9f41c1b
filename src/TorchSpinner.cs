using UnityEngine;

/// <summary>
/// Persistent busy indicator shown while a server answer is awaited. The spinner object turns by
/// itself while active (SpriteAnimHandler with _autoStart and _isRotate).
/// </summary>
public class TorchSpinner : MonoBehaviour
{
	public GameObject _spinner;

	private static TorchSpinner _instance = null;

	public static TorchSpinner Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(this);

		_spinner.SetActiveRecursively(false);
	}

	public void ShowSpinner(bool show)
	{
		_spinner.SetActiveRecursively(show);
	}
}
