/*
 * A defence object that owns a screen-space HP bar: Start instantiates the bar under the first UI
 * camera, ChangeHp shrinks it to the current HP fraction, and death or disabling destroys it. Kill
 * plays the spawn clip backwards at one-twentieth speed before the object is removed.
 */
using UnityEngine;
using System.Collections;

public class TorchDefenceObjController_HolyCrystal : TorchDefenceObjController {	
	public	AnimationClip	_spawnAnimClip;

	public	Transform		_uiHPBar_Prefab;
	private	Transform		_uiHPBar;
	
	protected override void Start() {
		// With no UIManager, even the base Start is skipped and no HP bar exists.
		if( null == UIManager.instance ) {
			return;
		}
		
		base.Start();
		
		_uiHPBar = Instantiate( _uiHPBar_Prefab, Vector3.zero, Quaternion.identity ) as Transform;		
		_uiHPBar.parent			= UIManager.instance.uiCameras[0].camera.transform;
		_uiHPBar.localRotation	= Quaternion.identity;
		_uiHPBar.BroadcastMessage( "PositionOnScreen", SendMessageOptions.DontRequireReceiver );
	}
	
	void OnDisable() {
		if( gameObject.active && null != _uiHPBar ) {
			// Detaching first takes the bar out of the UI camera hierarchy right away, while
			// Destroy itself completes only at the end of the frame.
			_uiHPBar.parent = null;
			Destroy( _uiHPBar.gameObject, 0f );
		}
	}
	
    public override void ChangeHp( Transform attacker, int hpDelta, bool bCritical, int resultHp ) {
		if( _charState == eCharState.e_Dead ) {
			return;
		}
		
		// The base class receives -1 instead of resultHp. The bar is then cut to _currHP / _MaxHP,
		// so 250 of 1000 leaves a quarter of it.
		base.ChangeHp( attacker, hpDelta, bCritical, -1 );
		
		UIButton	uiHP	= _uiHPBar.GetComponent<UIButton>();
		if( null != uiHP ) {
			uiHP.TruncateRight( _currHP / _MaxHP );
		}
	}
	
	public override void Kill( Transform attacker, Vector3 attackPos ) {
		if( _charState == eCharState.e_Dead ) {
		    return;
		}
		
		base.Kill( attacker, attackPos );
		base.StartCoroutine( "Process_Death" );
	}
	
	IEnumerator Process_Death() {
		// Marking the object dead first makes later ChangeHp and Kill calls return early.
		_charState = eCharState.e_Dead;
		TorchAIManager_Single.Instance.RemoveAITarget( this.transform );
		
		_uiHPBar.parent = null;
		Destroy( _uiHPBar.gameObject, 0f );
		
		float	speedScale	= 0.05f;
		// A negative speed starting from the clip's end plays the spawn clip in reverse.
		animation[_spawnAnimClip.name].speed	= -1f * speedScale;
		animation[_spawnAnimClip.name].time		= animation[_spawnAnimClip.name].length;
		animation.Play( _spawnAnimClip.name );
		
		// The wait scales by 1/0.05, so a 1.5 s clip takes 30 s to rewind.
		yield return new WaitForSeconds( animation[_spawnAnimClip.name].length / speedScale );
		
        // Falls back to a plain Destroy when ObjectManager reports it did not destroy the object.
        if( !ObjectManager.Instance.DestroyObject( GetObjectId() ) ) {
		    Destroy( this.transform.gameObject, 0.0f );
        }
	}
}
