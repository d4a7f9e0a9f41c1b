/*
 * Turns the object toward the main camera every frame and, when _showDuration is positive,
 * deactivates it once that many seconds have passed since it was enabled.
 */
using UnityEngine;

public class FacingCameraAlwaysHandler : MonoBehaviour {
	public float _showDuration = -1.0f;
	
	private Vector3	_camDir;
	private float	_currShowDuration;
	
	void OnEnable() {
		_currShowDuration	= _showDuration;
	}
	
	void Update() {
		if( _showDuration > 0.0f && _currShowDuration <= 0.0f ) {
			transform.gameObject.SetActiveRecursively( false );
		}

		_camDir = Camera.mainCamera.transform.position - this.transform.position;
		transform.rotation = Quaternion.LookRotation( _camDir );
		
		_currShowDuration -= Time.deltaTime;
	}
}
