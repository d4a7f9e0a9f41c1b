/*
 * Keeps the joystick base and direction sprites hidden until SetActive shows them. Awake caches
 * their half-sizes for callers that position the knob. IsInJoystickInputArea tests whether a
 * screen position lies in the input region.
 */
using UnityEngine;

public class JoystickController : MonoBehaviour 
{
	// normalized device coordinate, [0.0 ~ 1.0]
	public Vector2 _normalizedInputArea = Vector2.one;
	public Transform _joystickDir;

	private Vector2 _joystickImageSize = Vector2.zero;
	private Vector2 _joystickDirImageSize	 = Vector2.zero;

	void Awake()
	{
		SimpleSprite sprtie = transform.GetComponent<SimpleSprite>();
		_joystickImageSize.x = 0.5f * sprtie.width;
		_joystickImageSize.y = 0.5f * sprtie.height;

		if (null != _joystickDir) {
			sprtie = _joystickDir.GetComponent<SimpleSprite>();
			_joystickDirImageSize.x = 0.5f * sprtie.width;
			_joystickDirImageSize.y = 0.5f * sprtie.height;
		}
	}

	// Use this for initialization
	void Start () 
	{
		transform.renderer.enabled = false;

		if (null != _joystickDir) {
			 _joystickDir.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Divides by the screen size and tests strictly below both limits. With area (0.5, 0.5) on
	/// 1024x768, the point (400, 300) gives about (0.39, 0.39) and counts as inside.
	/// </summary>
	public bool IsInJoystickInputArea(float inputPosX, float inputPosY)
	{
		float xNormalized = inputPosX / Screen.width;
		float yNormalized = inputPosY / Screen.height;
		
		if (xNormalized < _normalizedInputArea.x &&
			yNormalized < _normalizedInputArea.y) {
			return true;
		}
		
		return false;
	}

	public Vector2 GetJoystickSize()
	{
		return _joystickImageSize;
	}

	public Vector2 GetJoystickDirSize()
	{
		return _joystickDirImageSize;
	}

	/// <summary>
	/// Does nothing when the base is already in the requested state. Each toggle recenters the
	/// direction sprite at local (0, 0, 1).
	/// </summary>
	public void SetActive(bool bActive)
	{
		if (transform.renderer.enabled == bActive) {
			return;
		}
		
		transform.renderer.enabled = bActive;

		if (null != _joystickDir) {
			_joystickDir.renderer.enabled = bActive;
			_joystickDir.localPosition = new Vector3(0, 0, 1);
		}
	}
}
