/*
 * Character controller for a defended object. It replaces the base setup and, in Start, joins the
 * single team at full HP in the idle state. A hit lowers its HP and then either kills it or
 * flashes the hit color. Local hits change HP only in offline mode, while simulated hits always
 * apply the delta that comes with them.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
public class TorchDefenceObjController : TorchCharacterController
{
	/////////////////////////////////////////////////////////////////////////////
	//private field
	static private HitStatusAttr _nullHitAttr = new HitStatusAttr();
	

	/////////////////////////////////////////////////////////////////////////////
	//protected methods
	protected override void Awake()
	{
		// Only collects skinned meshes; the base Awake is not called.
		CollectAllSkinnedMeshes();
	}

	protected override void Start()
	{
		// With no UI manager, Start returns before team, HP and state are set.
		if( null == UIManager.instance )
		{
            return;
		}
			
		Camera	uiCamera = UIManager.instance.uiCameras[0].camera;
		if( null == uiCamera ) 
		{
			TorchLogger.LogError("invalid ui camera setting");
			return;
		}
			
		_uiController = uiCamera.GetComponent<UIRootController>();
		if( null == _uiController ) 
		{
			TorchLogger.LogError("UIRootController is required in UICamera");
			return;
		}
		
		// A missing camera controller only logs a warning; setup goes on.
		_camController = Camera.mainCamera.transform.GetComponent<IsometricCameraController> ();
		if (!_camController) {
			TorchLogger.LogWarning("Can`t find IsometricCameraController.");
		}

        _teamID = TeamID.e_SingleTeam;
			
		_currHP = _MaxHP;
		
		_charState = eCharState.e_Idle;
	}

	/////////////////////////////////////////////////////////////////////////////
	//public methods
	public override	bool ProcessHit_Local( Transform attacker, uint skillIndex, uint comboIndex, uint hitDetectIndex, int damage, HitStatusAttr applyAttr, 
	bool isProjectile, bool isCritical, 
	                                       Vector3 skillStartPos, float skillStartRotY )
	{
		// A dead object ignores hits and returns false.
		if( eCharState.e_Dead == _charState )
		{
			return false;//die
		}
		
        // Online, a local hit changes no HP here, but the kill check below still runs on the
        // current HP.
        if( Network.Instance._offlineMode )
        {
            ChangeHp( attacker, -damage, isCritical, -1 );			
        }

		if( _currHP <= 0 )
		{
			Kill( attacker, attacker.position );
		}
		else
		{
			// Restarting the flash coroutine keeps overlapping hits from running several flashes
			// at once.
			StopCoroutine("UpdateCharHitColor");
			StartCoroutine("UpdateCharHitColor", _nullHitAttr);	
		}
		
		return true;
	}
	
	public override	bool ProcessHit_Simulated( Transform attacker, Vector3 attackPos, uint skillIndex, uint comboIndex, uint hitDetectIndex, obritia.Game.DamageNoti.TargetInfo targetInfo )
	{
		// Passing -1 makes ChangeHp add the delta instead of setting HP directly.
		ChangeHp( attacker, targetInfo.hpDelta, targetInfo.critical, -1 );			

		if( _currHP <= 0 )
		{
			Kill( attacker, attackPos );
		}
		else
		{
			StopCoroutine("UpdateCharHitColor");
			StartCoroutine("UpdateCharHitColor", _nullHitAttr);	
		}
		
		return true;
	}
	
	public override void ChangeHp(Transform attacker, int hpDelta, bool bCritical, int resultHp) {
		// A negative resultHp means a relative change clamped at zero, so 30 HP with a delta of
		// -50 gives 0; otherwise HP is set to resultHp.
		if (resultHp < 0)
			_currHP = Mathf.Max( 0, _currHP + hpDelta );		
		else
			_currHP = resultHp;
   	}			
}
