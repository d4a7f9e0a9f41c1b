/*
 * Places the camera in each LateUpdate on a sphere around a target, at a fixed yaw and the current
 * tilt and distance, looking at the target plus a focus offset. ChangeCameraMode switches tilt and
 * distance between fixed action-camera values and the inspector defaults. SetGameCamera matches
 * the background to the fog colour, activates and initialises the UI camera, and then applies the
 * saved mode. Two shake coroutines move helper transforms, and LateUpdate adds their positions on
 * top of the base placement. A path shake can be cut short by an animation shake, but not the
 * reverse.
 */
using UnityEngine;
using System.Collections;
using PridaRix;

public class IsometricCameraController : MonoBehaviour {
	/// <summary>
	/// LateUpdate does nothing until SetTarget assigns this.
	/// </summary>
	Transform	_target              = null;
	
	/// <summary>
	/// Degrees: the front angle is yaw around world up, and the up angle tilts away from straight
	/// up.
	/// </summary>
	public 		float 	_sphericalFrontAngle   	= 45.0f;
	public 		float	_sphericalUpAngle		= 45.0f;
	public 		Vector3	_cameraFocusOffset = Vector3.up;
    public      float   minDistance             = 1.5f;
    public      float   maxDistance             = 12.0f;
    public      float   distance                = 8.0f;
	public 		float	distance_Closer			= 15.0f;
	
	/// <summary>
	/// UpdateCameraPos reads only these current values; ChangeCameraMode(false) copies the
	/// inspector defaults into them.
	/// </summary>
	public 		float	_currSphericalUpAngle	= 45.0f;
	public 		float	_currDistance  			= 15.0f;

	/// <summary>
	/// Helpers whose positions serve as shake offsets: the path helper's offset is applied in world
	/// space and the animation helper's in the camera's rotated frame.
	/// </summary>
	public		Transform	camShakeObj_iTweenPath  = null;
	public		Transform	camShakeObj_MaxCamera	= null;

	float   		scrollMoveAmount        = 0.0f;
	
	float			lastf0f1Dist			= 0.0f;

	private bool isShakingCamera_iTweenPath = false;
	private bool isShakingCamera_MaxCamera	= false;
	
	public void SetGameCamera() {
    	Camera.mainCamera.backgroundColor = RenderSettings.fogColor;
		
		Transform uiCamTransform = UIManager.instance.uiCameras[0].camera.transform;
		uiCamTransform.gameObject.SetActiveRecursively( true );
		UIRootController uiRoot = uiCamTransform.GetComponent<UIRootController>();
        if( null != uiRoot ) {
			uiRoot.Initialize();
        }
		
		ChangeCameraMode( JDGameData.Settings_ActionCamera );
	}
	
    public void ChangeCameraMode( bool isActionCamera ) {
        if( isActionCamera ) {
		    // Action mode uses a fixed 57-degree tilt at 12 units, ignoring the inspector values.
		    _currSphericalUpAngle   = 57.0f;
		    _currDistance  	        = 12.0f;
        }
        else {
		    _currSphericalUpAngle	= _sphericalUpAngle;
		    _currDistance       	= distance;
        }		
    }
	
	private Quaternion _camRotation;

	public void SetTarget( Transform lookAtTarget ) {
		this._target = lookAtTarget;
		UpdateCameraPos( this._target.position );
	}
	
	void UpdateCameraPos( Vector3 targetPos ) {
		// Vector3.up is tilted about X and then yawed about Y. With both angles at 45 the
		// direction is about (0.5, 0.707, 0.5), so a distance of 8 places the camera about (4,
		// 5.66, 4) from the focus point.
		Vector3 sphericalDirection   = Quaternion.Euler( 0, _sphericalFrontAngle, 0 ) * Quaternion.Euler( _currSphericalUpAngle, 0, 0 ) * Vector3.up;
        transform.position          = targetPos + _cameraFocusOffset + (this._currDistance * sphericalDirection);
        transform.LookAt( targetPos + _cameraFocusOffset );
	}
	
	void Awake() {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public bool IsCameraShaking() {
    	return isShakingCamera_iTweenPath || isShakingCamera_MaxCamera;
	}

	public void ShakeCamera_iTweenPath( string pathName, float duration ) {
		// A path shake is ignored while either kind of shake is running.
		if( IsCameraShaking() ) {
			return;
		}
		
		StartCoroutine( Process_iTweenPathCamShake( pathName, duration ) );
	}
	
	public void ShakeCamera_MaxCamera( int animIndex, float speed, float duration ) {
		if( isShakingCamera_MaxCamera ) {
			return;
		}
		
		// Clearing this flag ends the running path shake's loop at its next step, so the animation
		// shake takes over.
		if( isShakingCamera_iTweenPath ) {
			isShakingCamera_iTweenPath = false;
		}
		StartCoroutine( Process_MaxCameraCamShake( animIndex, speed, duration ) );
	}

	/// <summary>
	/// Plays the animIndex-th animation state in enumeration order. A non-positive duration waits
	/// clip length divided by speed, so a 2 s clip at speed 2 waits 1 s. An index past the last
	/// state plays nothing and clears the flag at once.
	/// </summary>
	IEnumerator Process_MaxCameraCamShake( int animIndex, float animSpeed, float duration ) {
		int index = 0;

		isShakingCamera_MaxCamera = true;
		
		camShakeObj_MaxCamera.position = Vector3.zero;
    	camShakeObj_MaxCamera.rotation = Quaternion.identity;
		
		foreach( AnimationState animState in camShakeObj_MaxCamera.animation ) {
			if( index == animIndex ) {
				camShakeObj_MaxCamera.animation[animState.name].speed = animSpeed;
				camShakeObj_MaxCamera.animation.Play( animState.name );
				yield return new WaitForSeconds( duration <= 0.0f ? animState.length / animSpeed : duration );
				break;
			}
			
			++index;
		}
		
		camShakeObj_MaxCamera.animation.Stop();
		
		isShakingCamera_MaxCamera = false;
	}
	
	IEnumerator Process_iTweenPathCamShake( string shakePath, float duration ) {
		isShakingCamera_iTweenPath	= true;
		
		// Each path point uses x as normalized time (0 to 1) and y as the offset along camera up.
		// With points (0,0), (0.5,1), (1,0), the offset halfway through is 1 unit. When no segment
		// brackets the time, the helper keeps its last position.
		Vector3[]	camShakePaths = iTweenPath.GetPath( shakePath );
		float		accumTime     = 0.0f;
		while( accumTime < duration && isShakingCamera_iTweenPath ) {
			float normalizedTime = accumTime / duration;
			for( int i=0 ; i<camShakePaths.Length-1 ; ++i ) {			
				float startTime = camShakePaths[i].x;
				float endTime	= camShakePaths[i+1].x;	
				float timeDuration = (endTime - startTime);
				
				if( normalizedTime >= startTime && normalizedTime <= endTime ) {
					camShakeObj_iTweenPath.position = ( Mathf.Lerp( camShakePaths[i].y, camShakePaths[i+1].y, ((normalizedTime - startTime) / timeDuration) ) * transform.TransformDirection(Vector3.up) );
					break;
				}
			}
			
			// Yielding before adding deltaTime means the first frame samples normalized time 0.
			yield return null;
			accumTime += Time.deltaTime;
		}
		
		isShakingCamera_iTweenPath	= false;
	}
	
	void LateUpdate() {
		if( !_target ) {
		    return;
		}
		
		if( isShakingCamera_iTweenPath ) {
			UpdateCameraPos( this._target.position );

			// Each shake first recomputes the base placement and then adds its offset, so offsets
			// never accumulate across frames.
			transform.position += camShakeObj_iTweenPath.position;
			return;
		}
		else if( isShakingCamera_MaxCamera ) {
			UpdateCameraPos( this._target.position );

			transform.position += transform.rotation * camShakeObj_MaxCamera.position;
			return;
		}
		
		scrollMoveAmount = 0.0f;
		UpdateCameraPos( this._target.position );
	}
}
