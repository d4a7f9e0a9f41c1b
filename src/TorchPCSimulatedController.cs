/*
 * Drives a player character whose movement, skill and hit commands arrive from outside through
 * SetMove, MoveChar_Simulated, Skill_Simulated and HitEffect/ProcessHit_Local, and plays them back
 * locally. Update advances illusion fades, the buff-ball timer and walking toward _moveDestPos,
 * while LateUpdate turns root motion into transform movement, undoes steps blocked by raycasts and
 * snaps to the floor. Skills play in the coroutines ProcessSkillAttack_Melee and
 * ProcessSkillAttack_Projectile, which drain _meleeSkillQ and _projectileSkillQ. Commands that
 * arrive while a coroutine is alive are appended to those queues instead of starting a new one.
 * Hit reactions run in Process_PCHit, and StopAttackCoroutine, ResetSkillAttackState and
 * ResetPCHitState tear down the shared fields these coroutines use: _charState,
 * _selectedSkillIndex, _currMeleeComboIndex and the root motion flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using obritia;
using obritia.Game;
using PridaRix;

public class TorchPCSimulatedController : TorchCharacterController
{
	/// <summary>
	/// Size of _currMeleeVictims and the cap on how many victims one hit-detect window can strike;
	/// the loops that scan or clear the victim array also use it as their bound.
	/// </summary>
	const int MAX_TARGET_COUNT = 15;
	
	/// <summary>
	/// Compared with the selected skill's _levelData.SkillGroup in PvP; a match while a CoolBall
	/// buff is active ends that buff before the melee skill plays.
	/// </summary>
	const int ULTIMATE_SKILL_GROUPINDEX = 4;
	/// <summary>
	/// Seconds that the PvP skill paths and Process_MoveChar_Simulated wait for a hit state to end
	/// on its own before forcing it off with ResetPCHitState.
	/// </summary>
	const float MAX_ATTACK_PACKET_WAIT_TIME = 3.0f;
	
	/// <summary>
	/// Source of the party name language id, the equipped skill list read by InitSkillList, the
	/// equipped items for ShowWeaponEffect and, in PvP, the starting HP.
	/// </summary>
	public CharacterTotalInfo _info;
	Vector3 _moveDirection = Vector3.zero;
	/// <summary>
	/// Goal position in world space; walking in Update heads here, NeedPosSync and
	/// SnapToDestSyncPos measure the gap to it, and ClearPosSync resets it to the current position.
	/// </summary>
	Vector3 _moveDestPos = Vector3.zero;
	
	float _moveSpeed;
	
	Vector3 _targetDirection;
	Vector3 _targetDirVec;
	Quaternion _toTargetDirRot;
	/// <summary>
	/// Filled by InitSkillList; every lookup by _selectedSkillIndex or a queued skill index assumes
	/// the index lies inside this array.
	/// </summary>
	TorchPCSkillTable.Skill[]	_skillList;	// 테이블에 저장되어 있는 스킬 리스트(0번 기본공격 - 5번 랜덤스킬)
	
	public float moveSyncDistThreshold = 0.3f;
	
	// Skill Projectile 관련 변수
	int _selectedSkillIndex = -1;
	/// <summary>
	/// Target point of the current projectile skill, written by Skill_Simulated and again for each
	/// queued entry the projectile coroutine starts.
	/// </summary>
	Vector3 _projSkillTargetPos = Vector3.zero;
	
	// Skill Melee 관련 변수
	int _currMeleeComboIndex = -1;
	/// <summary>
	/// Victims already struck during the current hit-detect window, so a target that stays inside
	/// the detection volume over several frames is hit once; emptied after each window, on force
	/// reset, and per slot when a character is destroyed.
	/// </summary>
	Transform[] _currMeleeVictims = new Transform[MAX_TARGET_COUNT];
	/// <summary>
	/// Scratch list that ProcessHitDetect_MeleeCombo clears and refills on every detection frame.
	/// </summary>
	List<Transform> _currHitDetects = new List<Transform>();
	/// <summary>
	/// Illusion entries from the combos played so far, read in order by UpdateIllusions and removed
	/// from the head once finished.
	/// </summary>
	Queue<TorchPCSkillTable.Skill_Illusion> _queueIllusions = new Queue<TorchPCSkillTable.Skill_Illusion>();
	
	Vector3 _comboStartDir = Vector3.zero;
	/// <summary>
	/// Entry 0 is the combo now playing; the melee coroutine removes it only after it finishes, so
	/// a Count of 1 at the combo switch time means no follow-up combo has arrived.
	/// </summary>
	public List<MeleeSkillContext> _meleeSkillQ = new List<MeleeSkillContext>();
	public List<ProjectileSkillContext> _projectileSkillQ = new List<ProjectileSkillContext>();
	
	// 스킬 일루젼 메시
	public Transform[] _illusionMeshes = null;
	/// <summary>
	/// Name of the animation whose playback time UpdateIllusions uses to time every queued
	/// illusion.
	/// </summary>
	string _illusionAnimName = null;
	
	/// <summary>
	/// One queued melee command: who to face, which skill and combo to play, and the yaw in degrees
	/// used when there is no target.
	/// </summary>
	public class MeleeSkillContext
	{
		public Transform mainTarget;
		public int skillIndex;
		public uint comboIndex;
		public float rotation;
	}
	
	/// <summary>
	/// One queued projectile command; hideWeapon is copied from the skill so the weapon meshes are
	/// hidden while that entry plays and shown again after it.
	/// </summary>
	public class ProjectileSkillContext
	{
		public Transform mainTarget;
		public int skillIndex;
		public Vector3 skillPos;
		public float rotation;
		public bool hideWeapon;
	}
	
	/// <summary>
	/// Holds the arguments for Process_PCHit, which is started by name without parameters so that
	/// StopCoroutine("Process_PCHit") can stop it; StartHitState writes this just before starting
	/// the coroutine.
	/// </summary>
	PCHitArg _pcHitArg = new PCHitArg();
	
	/// <summary>
	/// Attacker, hit attributes and push yaw handed from StartHitState to Process_PCHit.
	/// </summary>
	public class PCHitArg
	{
		public Transform attacker;
		public HitStatusAttr attr;
		public float pushRotation;
	}
	
	public int _level = 1;
	public AudioClip _blockSound = null;
	
	/// <summary>
	/// While true, StartHitState shows the block effect and only knockdown hits enter the hit
	/// state, Process_PCHit plays the blocked knockdown animation, and the melee coroutine uses a
	/// 0.25 blend-out and skips the combo wait.
	/// </summary>
	bool _isBlocking = false;
	
	List<TorchItemDef.ItemData> _tempRemoveAbnormals = new List<TorchItemDef.ItemData>();
	
	/// <summary>
	/// Hides the illusion meshes until UpdateIllusions needs them, and seeds _moveDirection from
	/// the current facing so the first RotateTowards turns from where the character already looks.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		
		foreach (Transform mesh in _illusionMeshes)
			mesh.gameObject.active = false;
		
		_isPC = true;
		
		_moveDirection = transform.TransformDirection (Vector3.forward);
	}
	
	public MeleeWeaponTrail _leftWeaponTrail = null;
	public MeleeWeaponTrail _rightWeaponTrail = null;
	
	/// <summary>
	/// Trails are initialized before base.Start runs. HP comes from the instance info in PvP,
	/// together with a three second resurrect-invincibility coroutine, and from the level table in
	/// PvE. ClearPosSync at the end matters: _moveDestPos starts at the world origin, so without it
	/// NeedPosSync would see a gap of more than one unit and walk the idle character toward the
	/// origin.
	/// </summary>
	protected override void Start()
	{
		if ( null != _leftWeaponTrail ) _leftWeaponTrail.Initialize();
		if ( null != _rightWeaponTrail ) _rightWeaponTrail.Initialize();
		
		base.Start();
		if ( TeamID.e_NoTeam == _teamID ) _teamID = TeamID.e_SingleTeam;
		
		_uiController.ShowPartyPCName ( transform, _info.simpleInfo.langId );
		
		InitSkillList();
		
		//hp mp 셋팅
		_MaxMana = JDLevelUpTable.GetMaxMp(GetObjectType(), (uint)_level);
		if(JDConfig.Instance.IsPVP())
		{
			_MaxHP = _info.instanceInfo.curHp;
			StartCoroutine( "Process_ResurrectInvincible" , 3.0f );
		}
		else//pve일때
		{
			_MaxHP = JDLevelUpTable.GetMaxHp(GetObjectType(), (uint)_level);
		}
		
		_currHP = _MaxHP;
		
		_charState = eCharState.e_Idle;
		animation.Play( _animContext.idleAnim.name );
		
		ClearPosSync();
	}

	/// <summary>
	/// Marks each equipped skill in _skillList with its level and the equipped and learned flags,
	/// then attaches level data. Entries above 1000 or at or past the list length are skipped. When
	/// no level data is found the error is logged and the skill keeps its flags and level but gets
	/// no _levelData.
	/// </summary>
	void InitSkillList( )
	{
		_skillList = TorchPCSkillTable.Instance.CloneSkillList( _objectType );

		foreach( EquipedSkillInfo equipedSkillInfo in _info.skills )
		{
			// Example: with a list of 6 skills, indices 6 and 1001 are both skipped, while 5 is
			// applied.
			if ( equipedSkillInfo.skillIndex > 1000 || equipedSkillInfo.skillIndex >= _skillList.Length )
				continue;
			
			TorchPCSkillTable.Skill skill = _skillList[ equipedSkillInfo.skillIndex ];
			skill._level = (int)equipedSkillInfo.skillLevel;
			skill._equiped = true;
			skill._learned = true;
			SkillLevelData skillLevelData = TorchSkillLevelTable.GetSkillLevelData( GetObjectType(), equipedSkillInfo.skillIndex
			                                                                       , equipedSkillInfo.skillLevel );
			if(skillLevelData == null)
			{
				TorchLogger.LogError(string.Format("[InitSkillList] cannot find skill level data - {0}, {1}, {2}"
				                                   , GetObjectType(), equipedSkillInfo.skillIndex, equipedSkillInfo.skillLevel));
				continue;
			}
			skill._levelData = skillLevelData;
		}
		
		TorchPCSkillEventManager.Init( _objectType );
	}
	
	/// <summary>
	/// Removes the party name label that Start showed for this transform.
	/// </summary>
	public override void OnPreDestroy ()
	{
		_uiController.HidePartyPCName ( transform );
	}
	
	/// <summary>
	/// Yaw in degrees of _comboStartDir as produced by Quaternion.LookRotation; for example a
	/// direction of (1, 0, 0) gives 90.
	/// </summary>
	public float GetMeleeComboStartRotation()
	{
		return Quaternion.LookRotation( _comboStartDir ).eulerAngles.y;
	}
	
	/// <summary>
	/// Rage mode is a speed modifier plus an effect; turning it off resets the modifier rather than
	/// dividing it back, so any other modifier set in between is also cleared.
	/// </summary>
	public void SetActivate_RageMode( bool isActivate )
	{
		if( isActivate )
		{
			SetSpeedModifier( _RAGE_MODE_SPEEDMODIFIER );
			ShowRageEffect(true);
		}
		else
		{
			ResetSpeedModifier();
			ShowRageEffect(false);
		}
	}
	
	/// <summary>
	/// Moves one frame toward _moveDestPos on the horizontal plane. Arrival is declared when this
	/// step would pass the goal or the goal is already within the radius, and then the character
	/// switches to idle where it stands without snapping onto the goal.
	/// </summary>
	void UpdateMovement_Simulated()
	{
		_targetDirection.x = _moveDestPos.x - transform.position.x;
		_targetDirection.y = 0.0f;
		_targetDirection.z = _moveDestPos.z - transform.position.z;
		_targetDirection.Normalize();
		
		// Speed is the product of the item speed factor, the skill speed modifier and the run
		// speed; for example 1.2 × 1.0 × 5 gives 6 units per second.
		_moveSpeed = _moveSpeedFactor * _affect_SpeedModifier * _animContext.runSpeed;
		Vector3 movement = _moveSpeed * Time.deltaTime * _targetDirection;
		
		// When the goal lies on the character, Normalize yields a zero vector, the step is zero
		// and this return leaves the state unchanged.
		if( movement.sqrMagnitude < 0.0001f )
			return;
		
		Vector3 prevDir = _moveDestPos - transform.position;
		prevDir.y = 0.0f;
		Vector3 currDir = _moveDestPos - ( transform.position + movement );
		currDir.y = 0.0f;
		
		// The default arrival radius is 0.4 units, kept squared as 0.16 because it is compared
		// with a squared magnitude; boss rooms use sqr_MaxSyncDistThreshold in the same squared
		// comparison.
		float MaxDestDistThreshold = 0.4f * 0.4f;
		
		if( JDConfig.Instance._roomType == RoomType.Boss ) MaxDestDistThreshold = sqr_MaxSyncDistThreshold;
		
		// The dot product turns negative when the step overshoots: with the goal 1 unit ahead and
		// a 1.5 unit step, prevDir is (1,0,0), currDir is (-0.5,0,0) and the product is -0.5, so
		// the character stops instead of passing the goal.
		bool bArrival = Vector3.Dot( prevDir, currDir ) < 0.0f
			|| prevDir.sqrMagnitude < MaxDestDistThreshold;
		
		if( bArrival )
		{
			animation.CrossFade( _animContext.idleAnim.name, 0.1f );
			_charState = eCharState.e_Idle;
		}
		else
		{
			// Facing turns toward the goal at rotateSpeed degrees per second converted to radians
			// for this frame, while the translation already uses the exact goal direction, so
			// position and facing can differ during a turn.
			_moveDirection = Vector3.RotateTowards ( _moveDirection, _targetDirection, _animContext.rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 1000.0f );
			_moveDirection.y = 0.0f;
			transform.rotation = Quaternion.LookRotation(_moveDirection);
			// Saved so LateUpdate can put the character back here when no floor is found under the
			// new position.
			_prevPos = transform.position;
			transform.Translate( movement, Space.World );
		}
	}
	
	/// <summary>
	/// The int is cast to WeaponUseCase; values other than Left, Right or Both change no trail in
	/// SetMeleeWeaponTrail.
	/// </summary>
	void OnStartWeaponTrail( int weaponUseCase )
	{
		SetMeleeWeaponTrail ( (TorchPCSkillTable.WeaponUseCase)weaponUseCase, true );
	}
	
	void OnEndWeaponTrail( int weaponUseCase )
	{
		SetMeleeWeaponTrail ( (TorchPCSkillTable.WeaponUseCase)weaponUseCase, false );
	}
	
	bool IsMoveSyncState()
	{
		return (_charState == eCharState.e_Move_Sync) ? true : false;
	}
	
	/// <summary>
	/// Requests a catch-up walk only when the goal is more than 1 unit away horizontally, and never
	/// while a push-back from a hit is moving the character.
	/// </summary>
	bool NeedPosSync()
	{
		if( _isPushedByHit )
    		return false;
		
		Vector3 currDir = _moveDestPos - transform.position;
		currDir.y = 0.0f;
		if( currDir.sqrMagnitude > 1.0f )
			return	true;
		
		return false;
	}
	
	/// <summary>
	/// Makes the current position the goal so Update sees no gap to close.
	/// </summary>
	void ClearPosSync()
	{
		_moveDestPos = transform.position;
	}
	
	/// <summary>
	/// Per frame: nothing runs once dead; illusions and the buff timer always tick; attack states
	/// freeze walking, move states walk toward the goal, and idle either starts a catch-up walk or
	/// keeps the idle animation blended in.
	/// </summary>
	void Update()
	{
		if(_charState == eCharState.e_Dead)
			return;
		
		UpdateIllusions();
		
		UpdateItemAbnormal();
		
		if( IsAttackState() )
		{
			// Resetting _moveDirection to the current facing means the next walk turns from
			// wherever the attack left the character facing.
			_moveSpeed = 0.0f;
			_moveDirection = transform.TransformDirection(Vector3.forward);
		}
		else if( IsMovingState() || IsMoveSyncState() )
		{
			UpdateMovement_Simulated();
		}
		else if( eCharState.e_Idle == _charState )
		{
			if( NeedPosSync() )
			{
				// A catch-up walk uses the e_Move_Sync state with a 0.1 second blend into the run
				// animation.
				startMove(eCharState.e_Move_Sync, 0.1f);

				SetMove (_moveDestPos);
				SetOnFloor();
			}
			else
			{
				_moveSpeed = 0.0f;
				
				// Idle weight below 0.1 means another animation still dominates, so idle is faded
				// back in and every other animation is stopped.
				if( animation[ _animContext.idleAnim.name ].weight < 0.1f )
					animation.CrossFade(_animContext.idleAnim.name, 0.1f, PlayMode.StopAll);
			}
		}
		
		// Fallback so the character never stands with no animation playing.
		if( !animation.isPlaying )
			animation.Play(_animContext.idleAnim.name);
	}
	
	/// <summary>
	/// Shows afterimage meshes timed against _illusionAnimName. Each entry fades in from
	/// _fadeInStartTime to _showTime, fades out until _fadeOutEndTime, and is then counted for
	/// removal. Nothing runs on the Low quality setting. Removal is deferred because a Queue cannot
	/// change while it is enumerated, and the counted number is then taken from the head.
	/// </summary>
	void UpdateIllusions()
	{
		if( TorchQualitySetting.Quality.Low == TorchQualitySetting.Instance.GetCurrSetting() )
			return;
		
		var enumerator = _queueIllusions.GetEnumerator();
		int dequeueCount = 0;
		while( enumerator.MoveNext() )
		{
			var attr = (TorchPCSkillTable.Skill_Illusion)enumerator.Current;
			
			// Every entry reads the same animation time, since _illusionAnimName is set once per
			// combo.
			float animTime = animation[_illusionAnimName].time;
			if( animTime >= attr._fadeInStartTime && animTime <= attr._showTime )
			{
				// The spawn point is captured when the mesh switches on, so the afterimage stays
				// where the character was at that moment.
				if( false == _illusionMeshes[attr._illusionMeshIndex].gameObject.active )
					attr._illusionPos = transform.position;
				
				_illusionMeshes[attr._illusionMeshIndex].gameObject.active = true;
				// Fade-in alpha rises from 0 to 0.7; with a fade-in start of 0.2, a show time of
				// 0.6 and an animation time of 0.4 the ratio is 0.5 and the alpha is 0.35.
				_illusionMeshes[attr._illusionMeshIndex].renderer.material.SetFloat("_Alpha", 0.7f * System.Math.Min((animTime - attr._fadeInStartTime) / (attr._showTime - attr._fadeInStartTime), 1.0f));
				
				// With root motion the character moves away each frame, so the mesh is pinned back
				// to its captured position.
				if( _applyRootMotion )
					_illusionMeshes[attr._illusionMeshIndex].position = attr._illusionPos;
			}
			else if( animTime > attr._showTime && animTime <= attr._fadeOutEndTime )
			{
				if( false == _illusionMeshes[attr._illusionMeshIndex].gameObject.active )
					attr._illusionPos = transform.position;
				
				_illusionMeshes[attr._illusionMeshIndex].gameObject.active = true;
				// Fade-out subtracts the capped ratio from 0.7: with a show time of 0.6 and a
				// fade-out end of 1.0, time 0.8 gives 0.7 − 0.5 = 0.2, and the alpha already
				// reaches 0 at time 0.88, where the ratio hits the 0.7 cap.
				_illusionMeshes[attr._illusionMeshIndex].renderer.material.SetFloat("_Alpha", 0.7f - System.Math.Min((animTime - attr._showTime) / (attr._fadeOutEndTime - attr._showTime), 0.7f));
				
				if( _applyRootMotion )
					_illusionMeshes[attr._illusionMeshIndex].position = attr._illusionPos;
			}
			else if( animTime > attr._fadeOutEndTime || false == IsAttackState() ) // attack이 중단됐으면 전부 dequeue시킨다.
			{
				// Entries that still fall inside a fade window are matched by the branches above,
				// so only entries outside both windows are counted and hidden here.
				++dequeueCount;
				_illusionMeshes[attr._illusionMeshIndex].gameObject.active = false;
			}
		}
		
		while( dequeueCount-- > 0 )
			_queueIllusions.Dequeue();
	}

	/// <summary>
	/// Runs after animation has updated the bones. In attack or hit states it moves the transform
	/// by root motion and puts it back to _prevPos when a raycast along the step hits background or
	/// vertical blockers. It then strips the horizontal offset from the root bone, and on moving or
	/// root-motion frames snaps the height to the floor.
	/// </summary>
	void LateUpdate()
	{
		bool bRootMotion = false;
		
		if( IsAttackState() )
		{
			if( -1 != _selectedSkillIndex )
			{
				TorchPCSkillTable.Skill skill = _skillList[_selectedSkillIndex];
				
				bool bUsedRootMotion = false;
				
				if( TorchPCSkillTable.SkillCategory.e_Melee == skill._skillCategory )
				{
					if( skill._meleeContext._isRootMotion )
					{
						bRootMotion = true;
						
						// In a melee attack state _currMeleeComboIndex must be a valid combo
						// index, because it indexes the combo array directly.
						TorchPCSkillTable.ComboData combo = skill._meleeContext._combos[_currMeleeComboIndex];
						
						// Melee root motion may stop short of the main target depending on
						// _isPushResistTarget, unless the combo forces it through.
						ApplyRootMotion( _isPushResistTarget, combo._forceApplyRootMotion );
						
						bUsedRootMotion = true;
					}
				}
				else if( TorchPCSkillTable.SkillCategory.e_Projectile == skill._skillCategory )
				{
					if( skill._projContext._isRootMotion )
					{
						bRootMotion = true;
						
						ApplyRootMotion( _isPushResistTarget, true );
						
						bUsedRootMotion = true;
					}
				}
				
				if( bUsedRootMotion )
				{
					// The ray starts at the position before this frame's step and runs the step
					// length plus half the collider depth, so a wall just ahead of the new
					// position also cancels the step.
					Vector3 currDir = transform.position - _prevPos;
					currDir.y = 0.0f;
					RaycastHit hitInfo;
					if( Physics.Raycast( _prevPos, currDir.normalized, out hitInfo, currDir.magnitude + collider.bounds.extents.z, bgObjLayerMask | bgVerticalCollisionLayerMask | pcCheckVerticalCollisionLayerMask ) )
					{
						// 이동이 막혀 있으면 원래 position으로 놔둔다.
						transform.position = _prevPos;
					}
				}
			}
		}
		else if( IsHitState() )
		{
			bRootMotion = true;
			
			if( _animContext.applyLegacyRootMotion )
			{
				if( _applyRootMotion )
				{
					// The root bone's horizontal offset, taken in the character's local space, is
					// added to rootMotionStartPos, which Process_PCHit sets when the hit starts,
					// so the position is absolute from that start instead of adding up per-frame
					// deltas.
					Vector3 localPos = transform.InverseTransformPoint(_animContext.rootMotionBone_1.position);
					localPos.y = 0.0f;
					
					transform.position = _animContext.rootMotionStartPos + transform.rotation * localPos;
					
					Vector3 currDir = transform.position - _prevPos;
					currDir.y = 0.0f;
					RaycastHit hitInfo;
					if( Physics.Raycast( _prevPos, currDir, out hitInfo, currDir.magnitude + collider.bounds.extents.z, bgObjLayerMask | bgVerticalCollisionLayerMask | pcCheckVerticalCollisionLayerMask ) )
					{
						// 이동이 막혀 있으면 원래 position으로 놔둔다.
						transform.position = _prevPos;
					}
				}
			}
        	else
			{
				ApplyRootMotion( false, true );
				
				Vector3 currDir = transform.position - _prevPos;
				currDir.y = 0.0f;
				RaycastHit hitInfo;
				if( Physics.Raycast( _prevPos, currDir, out hitInfo, currDir.magnitude + collider.bounds.extents.z, bgObjLayerMask | bgVerticalCollisionLayerMask | pcCheckVerticalCollisionLayerMask ) )
				{
					// 이동이 막혀 있으면 원래 position으로 놔둔다.
					transform.position = _prevPos;
				}
			}
		}
		
		// Only the root bone's height is kept; its x and z are zeroed because that displacement
		// has already been moved into the transform and would otherwise be shown twice.
		if( _animContext.applyLegacyRootMotion )
		{
			Vector3 deltaP = _animContext.rootMotionBone_1.localPosition;
			deltaP.x = deltaP.z = 0.0f;
			_animContext.rootMotionBone_1.localPosition = deltaP;
		}
		else if( false == _applyRootMotion && _isEasingOutRootMotion && null != _rootMotionComputer )
		{
			Vector3 deltaP = _rootMotionComputer.pelvis.localPosition;
			deltaP.x = deltaP.z = 0.0f;
			_rootMotionComputer.pelvis.localPosition = deltaP;
		}
	    
		// On floor hit the height follows the floor. Without a floor the whole frame's move is
		// undone, except while walking toward a goal that itself has floor under it.
		if( IsMovingState() || bRootMotion )
		{
			RaycastHit floor;
			
			if( GetFloor( out floor ) )
			{
				_floorConfirmationPos.x = transform.position.x;
				_floorConfirmationPos.y = floor.point.y;
				_floorConfirmationPos.z = transform.position.z;
				transform.position = _floorConfirmationPos;
			}
			else
			{
				if( !IsMovingState() || false == GetFloor( _moveDestPos, out floor ) )
				{
	        		transform.position = _prevPos;
				}
			}
		}
	}

	/// <summary>
	/// Computes this frame's root motion, turns it into a flat world-space step, and records
	/// _prevPos before moving so the callers' raycasts measure exactly this step. With a main
	/// target and no forcing, the step is taken only if afterwards the target is still ahead and
	/// still farther than the threshold; with checkTargetCollision the threshold is the sum of both
	/// half-depths, for example 0.5 + 0.4 = 0.9, compared squared as 0.81, and without it the
	/// threshold is 0.3.
	/// </summary>
	private void ApplyRootMotion( bool checkTargetCollision, bool forceApply )
	{
		if( null == _rootMotionComputer )
			return;
		
		_rootMotionComputer.ComputeRootMotion();
		
		Vector3 deltaPos = transform.TransformDirection( _rootMotionComputer.deltaPosition );
		deltaPos.y = 0.0f;
		
		_prevPos = transform.position;
		
		if( null != _mainTarget && !forceApply )
		{
			TorchCharacterController targetController = _mainTarget.GetComponent<TorchCharacterController>();

			Vector3 currDir = _mainTarget.position - ( transform.position + deltaPos );
			currDir.y = 0.0f;
			
			float thresholdDist = ( checkTargetCollision ? _mainTarget.collider.bounds.extents.z + collider.bounds.extents.z : 0.3f );
			thresholdDist *= thresholdDist;
			
			if( currDir.sqrMagnitude >= thresholdDist )
			{
				// 내가 상대방을 떠나가는 방향으로는 루트모션 적용해준다.
				if( Vector3.Dot(transform.forward, currDir) > 0.0f )
				{
					transform.Translate( deltaPos, Space.World );
				}
			}
		}
		else
		{
        	transform.Translate( deltaPos, Space.World );
		}
	}
	
	/// <summary>
	/// Only records the goal; Update does the walking. Ignored once the character is dead.
	/// </summary>
	public void SetMove( Vector3 goalPos )
    {
        if( _charState == eCharState.e_Dead )
        	return;
		
		_moveDestPos = goalPos;
	}
	
	/// <summary>
	/// Scales the run animation by the same speed modifier used for the movement speed so feet and
	/// ground speed stay matched, and stops every other animation.
	/// </summary>
	void startMove(eCharState state, float blendTime)
    {
        _charState = state;
		animation[ _animContext.runAnim.name ].speed = _animContext.runAnimPlayRate * _affect_SpeedModifier;
		animation.CrossFade(_animContext.runAnim.name, blendTime, PlayMode.StopAll);
    }
	
	/// <summary>
	/// Restarting by name keeps exactly one move coroutine alive, since only coroutines started by
	/// name can be stopped by name.
	/// </summary>
	public override void MoveChar_Simulated( Vector3 goalPos )
	{
		SetMove( goalPos );
		
		StopCoroutine("Process_MoveChar_Simulated");
		StartCoroutine("Process_MoveChar_Simulated");
	}
	
	/// <summary>
	/// Decides how the character leaves its current action before it starts running. A melee combo
	/// is allowed to play until 0.2 seconds before its end, or until another animation takes over,
	/// and is then cancelled. A hit state gets up to MAX_ATTACK_PACKET_WAIT_TIME seconds before
	/// being forced off. Both cases then start the run with no blend.
	/// </summary>
	private IEnumerator Process_MoveChar_Simulated()
	{
		float blendTime = 0.1f;
		
		if( _charState == eCharState.e_SkillAttack_Melee )
		{
			// 어택 상태일 때
			TorchPCSkillTable.Skill skill = _skillList[ _selectedSkillIndex ];
			if( null == skill || _currMeleeComboIndex == -1 ) // 어택이 취소됐다면
				yield break;

			TorchPCSkillTable.ComboData combo = skill._meleeContext._combos[ _currMeleeComboIndex ];
			if( null == combo ) // 어택이 취소됐다면
            	yield break;
		
			// For a combo 1.0 animation-seconds long, the wait ends once its time passes 0.8; a
			// weight below 0.01 means the combo was already replaced, so waiting further is
			// pointless.
			while( animation[combo._anim.name].time < combo._anim.length - 0.2f )
			{
				if( animation[combo._anim.name].weight < 0.01f )
					break;

				yield return null;
			}
			
			StopAttackCoroutine();
			ResetSkillAttackState( true );

			blendTime = 0.0f;
		}
		else if( IsHitState() )
		{
			float accumTime = 0.0f;
			while( IsHitState() && accumTime < MAX_ATTACK_PACKET_WAIT_TIME )
			{
				yield return null;
				accumTime += Time.deltaTime;
			}
			
			if( IsHitState() ) // 히트상태일 때
			{
				StopCoroutine("Process_PCHit");
				ResetPCHitState();
			}
			
			blendTime = 0.0f;
		}
		
        // A character whose death is pending is never put back into the run state.
        if(!IsDeadReserved())
			startMove( eCharState.e_Move_Running, blendTime );
	}
	
	/// <summary>
	/// Reports whether a move may cut the current attack: true when nothing is queued, no skill is
	/// selected, the skill or combo entry is null or no combo is active; projectile skills always
	/// answer false, and otherwise the combo's _isCancelable_ByMove flag decides.
	/// </summary>
	private bool isCancelableAttackByMove()
	{
		if( 0 == _meleeSkillQ.Count && 0 == _projectileSkillQ.Count )
			return true;
		
		if( -1 == _selectedSkillIndex )
			return true;
		
		TorchPCSkillTable.Skill skill = _skillList[ _selectedSkillIndex ];
		if( null == skill )
			return true;
		
		if( TorchPCSkillTable.SkillCategory.e_Projectile == skill._skillCategory )
			return false;
		
		if( -1 == _currMeleeComboIndex )
			return true;

		TorchPCSkillTable.ComboData combo = skill._meleeContext._combos[ _currMeleeComboIndex ];
		if( null == combo )
			return true;
		
		return combo._isCancelable_ByMove;
	}
	
	/// <summary>
	/// With a main target the character faces it on the horizontal plane and the given rotation is
	/// ignored; otherwise the rotation is used as a yaw in degrees.
	/// </summary>
	void lookMainTarget ( float rotation )
    {
		if( null != _mainTarget )
        {
            Vector3 heading = _mainTarget.position - transform.position;
            heading.y = 0.0f;
            transform.rotation = Quaternion.LookRotation(heading);
        }
		else
		{
        	transform.rotation = Quaternion.Euler( 0.0f, rotation, 0.0f ); // 방향 셋팅
		}
	}
	
	public bool IsBlocking()
	{
		return _isBlocking;
	}
    
	/// <summary>
	/// The category is read from the shared skill table, not from _skillList, and an unknown index
	/// does nothing. Projectile commands also update the walk goal to pos, while melee commands
	/// ignore pos and projectile commands ignore comboIndex. If the matching coroutine is idle it
	/// starts with this command; otherwise the command is appended to the queue that coroutine is
	/// draining.
	/// </summary>
	public void Skill_Simulated( Vector3 pos, Transform target, Vector3 skillPos, float rotation, int skillIndex, uint comboIndex )
    {
		// 스킬 인덱스에 해당하는 스킬 찾는다.
		TorchPCSkillTable.Skill skill = TorchPCSkillTable.Instance.GetSkill( _objectType, skillIndex );
		// 스킬 인덱스에 해당하는 스킬이 테이블에 없으면 에러로 셋팅해준다.
		if( null == skill )
			return;
		
		switch( skill._skillCategory )
		{
		case TorchPCSkillTable.SkillCategory.e_Projectile:
			SetMove( pos );
			
			if( !_isSkillAttackProjectile )
			{
				// These are set at once so the selected skill is visible before the coroutine's
				// first frame; the coroutine writes them again from the context when the entry
				// starts.
				_selectedSkillIndex = skillIndex;
				_currMeleeComboIndex = 0;
				_projSkillTargetPos = skillPos;
				
				_mainTarget = target;
				
				ProjectileSkillContext projectileContext = new ProjectileSkillContext();
				projectileContext.mainTarget = target;
				projectileContext.skillIndex = skillIndex;
				projectileContext.skillPos = skillPos;
				projectileContext.rotation = rotation;
				projectileContext.hideWeapon = skill._projContext._hideWeapon;
				
				// Started by name with a single argument so StopAttackCoroutine can stop it by
				// name.
				StartCoroutine( "ProcessSkillAttack_Projectile", projectileContext );
			}
			else
			{
				ProjectileSkillContext projectileContext = new ProjectileSkillContext();
				projectileContext.mainTarget = target;
				projectileContext.skillIndex = skillIndex;
				projectileContext.skillPos = skillPos;
				projectileContext.rotation = rotation;
				projectileContext.hideWeapon = skill._projContext._hideWeapon;
				
				_projectileSkillQ.Add( projectileContext );
			}
			break;
		default:
			if( !_isSkillAttackMelee )
			{
				MeleeSkillContext meleeContext = new MeleeSkillContext();
				meleeContext.mainTarget = target;
				meleeContext.skillIndex = skillIndex;
				meleeContext.comboIndex = comboIndex;
				meleeContext.rotation = rotation;
				
				StopCoroutine( "ProcessSkillAttack_Melee" );
				StartCoroutine( "ProcessSkillAttack_Melee", meleeContext );
			}
			else
			{
				MeleeSkillContext meleeContext = new MeleeSkillContext();
				meleeContext.mainTarget = target;
				meleeContext.skillIndex = skillIndex;
				meleeContext.comboIndex = comboIndex;
				meleeContext.rotation = rotation;
				
				_meleeSkillQ.Add( meleeContext );
			}
			break;
		}
    }
	
	/// <summary>
	/// Handles the end of a melee skill like a move command: pos becomes the goal and the move
	/// coroutine lets the current combo finish before running toward it.
	/// </summary>
	public void MeleeSkillEnd_Simulated( Vector3 pos, float rot_y )
	{
		SetMove( pos );
		
		StopCoroutine("Process_MoveChar_Simulated");
		StartCoroutine("Process_MoveChar_Simulated");
	}
	
	/// <summary>
	/// True while the matching coroutine is alive. Each coroutine sets its flag first and clears it
	/// on every exit it reaches, and StopAttackCoroutine clears both because a stopped coroutine
	/// never reaches its own exit lines.
	/// </summary>
	bool _isSkillAttackMelee = false;
	bool _isSkillAttackProjectile = false;
	
	/// <summary>
	/// Waits out any hit state, with a PvP limit of MAX_ATTACK_PACKET_WAIT_TIME seconds after which
	/// the hit is forced off and no limit in PvE. It then snaps to the goal if far away and
	/// force-resets attack state, which empties both queues, so commands queued during the wait are
	/// dropped. Afterwards it plays entries from _projectileSkillQ until the queue is empty or
	/// death is pending.
	/// </summary>
	private IEnumerator ProcessSkillAttack_Projectile( ProjectileSkillContext projectileContext )
    {
		_isSkillAttackProjectile = true;
		
		if( IsDeadReserved() )
		{
			_isSkillAttackProjectile = false;
			yield break;
		}
		
		if( JDConfig.Instance.IsPVP() )
		{
			float accumTime = 0.0f;
			while( IsHitState() && accumTime < MAX_ATTACK_PACKET_WAIT_TIME )
			{
				yield return null;
				accumTime += Time.deltaTime;
			}
			
			if( IsHitState() ) // 히트상태일 때
			{
				StopCoroutine("Process_PCHit");
				ResetPCHitState();
			}
		}
		else
		{
			while( IsHitState() ) // 히트상태일 때
			{
				yield return 0;
			}
		}
		
		// Order matters: the snap and force reset run before this command is added, otherwise the
		// reset would remove it from the queue.
		SnapToDestSyncPos();
		ResetSkillAttackState( true );
		ZeroOutMoveAnimWeights();
		
		_projectileSkillQ.Add( projectileContext );
		// 큐가 비워질 때까지 큐에 있는걸 반복해서 쓴다.
		while( _projectileSkillQ.Count > 0 )
		{
			if( IsDeadReserved() ) // 캐릭터가 죽었다면 끝낸다.
			{
				_isSkillAttackProjectile = false;
				yield break;
			}
			
			// Entry 0 stays in the queue while it plays and is removed only at the end of the
			// iteration, so Skill_Simulated appends new entries behind it.
			var context = _projectileSkillQ[0];

			_charState = eCharState.e_SkillAttack_Projectile;
			
			_mainTarget = context.mainTarget;
			
			_selectedSkillIndex = context.skillIndex;
			_currMeleeComboIndex = 0;
			_projSkillTargetPos = context.skillPos;
			
			lookMainTarget( context.rotation );
			
			// 스킬 세팅
			TorchPCSkillTable.Skill selectedSkill = _skillList[ _selectedSkillIndex ];

			_applyRootMotion = selectedSkill._projContext._isRootMotion;
			
			Transform skillWarmUp	= null;
			Transform skillFire		= null;
			
			string animName = selectedSkill._projContext._anim.name;
			// Layer 1 lets the skill animation override layer 0 locomotion; time 0 restarts it
			// even if it was still playing.
			animation[ animName ].layer = 1;
			animation[ animName ].time = 0.0f;
			animation[ animName ].speed = _affect_SpeedModifier * selectedSkill._projContext._animPlaySpeed;
			animation.CrossFade( animName, 0.15f, PlayMode.StopAll );
			
			// 투사체 발사시 들고있는 무기
			if( context.hideWeapon )
			{
				if ( null != _leftWeapon )
				{
					MeshRenderer renderer = _leftWeapon.GetComponentInChildren<MeshRenderer>();
					renderer.enabled = false;
					if ( null != _leftWeaponElemental )
					{
						_leftWeaponElemental.gameObject.SetActiveRecursively(false);
					}
				}
				if ( null != _rightWeapon )
				{
					MeshRenderer renderer = _rightWeapon.GetComponentInChildren<MeshRenderer>();
					renderer.enabled = false;
					if ( null != _rightWeaponElemental )
					{
						_rightWeaponElemental.gameObject.SetActiveRecursively(false);
					}
				}
			}
			
			// Weapon index 0 fires from the left weapon and any other value from the right one;
			// warm-up and casting effects and the projectile spawn there.
			Transform currWeapon = ( 0 == selectedSkill._projContext._weaponIndex ) ? _leftWeapon : _rightWeapon;

			
			if( null != selectedSkill._projContext._prefab_WarmUp )
			{
				skillWarmUp = Instantiate( selectedSkill._projContext._prefab_WarmUp, Vector3.zero, Quaternion.identity ) as Transform;
				skillWarmUp.parent = currWeapon;
				skillWarmUp.localPosition = Vector3.zero;
				skillWarmUp.localRotation = Quaternion.identity;
			}
			
			// The spawn delay is in animation time, so dividing by the playback speed gives real
			// seconds: a 0.3 delay at speed 1.5 waits 0.2 seconds.
			yield return new WaitForSeconds( selectedSkill._projContext._spawnDelay / animation[ animName ].speed );
			
			// The warm-up effect is detached from the weapon before being destroyed.
			if( null != skillWarmUp )
			{
				skillWarmUp.parent = null;
				skillWarmUp.gameObject.active = false;
				Destroy( skillWarmUp.gameObject );
			}
			
			// Only the skill-specific play speed is dropped here; the speed modifier stays, and
			// the waits below divide by this new speed.
			animation[ animName ].speed = _affect_SpeedModifier * 1.0f; // 다음 애니에 영향 안가도록 스피드 원래대로 돌려주다.
			
			Vector3 skillFrontVec = _projSkillTargetPos - transform.position;
			skillFrontVec.y = 0.0f;
			
			if( null != selectedSkill._projContext._prefab_Casting )
			{
				Instantiate( selectedSkill._projContext._prefab_Casting, currWeapon.position, transform.rotation );
			}
			
			if( null != selectedSkill._projContext._prefab_Projectile )
			{
				// The spawn offset is rotated by the character's facing and added to the weapon
				// position; every ProjectileBase in the spawned hierarchy receives the skill
				// damage, this transform as owner and the skill index.
				Transform projectile = Instantiate( selectedSkill._projContext._prefab_Projectile, currWeapon.position + transform.rotation * selectedSkill._projContext._spawnOffset, transform.rotation ) as Transform;
				ProjectileBase[] projectileScripts = projectile.GetComponentsInChildren<ProjectileBase>();
				foreach( ProjectileBase script in projectileScripts )
				{
					// 발사체 적용.
					script.Initialize( selectedSkill._projContext._damage, transform, null, (uint)_selectedSkillIndex, selectedSkill._projContext._applyAttr, null, false );
				}
			}
			
			// 공격 딜레이 구현
			float blendOutTime = 0.15f;
			
			// Remaining animation time minus the blend-out: with a length of 1.2, a current time
			// of 0.4 and a blend-out of 0.15 the wait is 0.65 animation-seconds, divided by the
			// speed to get real seconds.
			float waitTime = animation[ animName ].length - animation[ animName ].time - blendOutTime;
			if( waitTime > 0.01f )
				yield return new WaitForSeconds( waitTime / animation[ animName ].speed );
			
			// Lets LateUpdate flatten the pelvis while the root-motion animation blends out into
			// idle.
			_isEasingOutRootMotion	= _applyRootMotion;
			
			animation[ _animContext.idleAnim.name ].time = 0.0f;
			
			animation[animName].layer = 0;
			
			// The 0.15 blend-out is given in animation time and converted to real seconds at the
			// current speed.
			float adjustedBlendOutTime = blendOutTime / animation[animName].speed;
			animation.CrossFade( _animContext.idleAnim.name, adjustedBlendOutTime, PlayMode.StopAll );

			if( adjustedBlendOutTime > 0.01f )
				yield return new WaitForSeconds( adjustedBlendOutTime );

			
			// 투사체 발사시 들고있는 무기
			if( context.hideWeapon )
			{
				if ( null != _leftWeapon )
				{
					MeshRenderer renderer = _leftWeapon.GetComponentInChildren<MeshRenderer>();
					renderer.enabled = true;
					if ( null != _leftWeaponElemental )
					{
						_leftWeaponElemental.gameObject.SetActiveRecursively(true);
					}
				}
				if ( null != _rightWeapon )
				{
					MeshRenderer renderer = _rightWeapon.GetComponentInChildren<MeshRenderer>();
					renderer.enabled = true;
					if ( null != _rightWeaponElemental )
					{
						_rightWeaponElemental.gameObject.SetActiveRecursively(true);
					}
				}
			}
			
			// Root motion flags are cleared before the non-forced reset below returns the state to
			// idle.
			_applyRootMotion		= false;
			_isEasingOutRootMotion	= false;
			_isPushResistTarget		= false;
			
			ResetSkillAttackState(false);
			
			// The queue can be emptied from elsewhere while this coroutine waits, for example by a
			// force reset; then the loop stops here instead of removing from an empty list.
			if( 0 == _projectileSkillQ.Count )
				break;
			
			_projectileSkillQ.RemoveAt( 0 );
		}
		
		_isSkillAttackProjectile = false;
	}
	
	/// <summary>
	/// Switches the emitting flag of the left trail, the right trail or both; a trail that is not
	/// assigned is skipped.
	/// </summary>
	private void SetMeleeWeaponTrail( TorchPCSkillTable.WeaponUseCase trailType, bool bActive )
	{
		if ( TorchPCSkillTable.WeaponUseCase.e_Left == trailType )
		{
			if ( null != _leftWeaponTrail )
				_leftWeaponTrail.Emit = bActive;
		}
		else if ( TorchPCSkillTable.WeaponUseCase.e_Right == trailType )
		{
			if ( null != _rightWeaponTrail )
				_rightWeaponTrail.Emit = bActive;
		}
		else if ( TorchPCSkillTable.WeaponUseCase.e_Both == trailType )
		{
			if ( null != _leftWeaponTrail )
				_leftWeaponTrail.Emit = bActive;
			if ( null != _rightWeaponTrail )
				_rightWeaponTrail.Emit = bActive;
		}
	}
	
	/// <summary>
	/// Teleports horizontally to the goal only when it is more than 9 units away, so 10 units snaps
	/// and 5 does not. The height taken is _prevPos.y, the last position stored before a move.
	/// </summary>
	void SnapToDestSyncPos()
	{
		Vector3 prevDir = _moveDestPos - transform.position;
		prevDir.y = 0.0f;
		
		float maxDestDistThreshold = 9.0f;
		
		if( prevDir.sqrMagnitude > maxDestDistThreshold * maxDestDistThreshold )
		{
			_prevPos.x = _moveDestPos.x;
			_prevPos.z = _moveDestPos.z;
			transform.position = _prevPos;
		}
	}
	
	// Melee_Combo 공격인 경우.
	private IEnumerator ProcessSkillAttack_Melee( MeleeSkillContext meleeContext )
    {
		// Plays queued melee combos from _meleeSkillQ. In PvP a hit state is waited for up to
		// MAX_ATTACK_PACKET_WAIT_TIME seconds and then forced off. In PvE a standing hit is waited
		// out only for skill index 0 and cancelled at once for any other skill, while a knockdown
		// is always waited out. Each combo then waits for its hit-detect windows, its combo switch
		// time and either the next queued combo or the end of its animation.
		_isSkillAttackMelee = true;
		
		if( IsDeadReserved() )
		{
			_isSkillAttackMelee = false;
			yield break;
		}
		
		if( JDConfig.Instance.IsPVP() )
		{
			float accumTime = 0.0f;
			while( IsHitState() && accumTime < MAX_ATTACK_PACKET_WAIT_TIME )
			{
				yield return null;
				accumTime += Time.deltaTime;
			}
			
			if( IsHitState() ) // 히트상태일 때
			{
				StopCoroutine("Process_PCHit");
				ResetPCHitState();
			}
		}
		else // PVE여서 일단 기다려준다.
		{
			while( eCharState.e_Hit_Standing == _charState )
			{
				if( 0 == meleeContext.skillIndex )
				{
					yield return 0;
				}
				else
				{
					StopCoroutine("Process_PCHit");
					ResetPCHitState();
					break;
				}
			}
			
			while( IsKnockdowned() ) // 히트상태일 때
			{
				yield return 0;
			}
		}
		
		
		SnapToDestSyncPos();
		ResetSkillAttackState( true );
		ZeroOutMoveAnimWeights();
		
		// Added after the force reset above, which would otherwise remove it.
		_meleeSkillQ.Add( meleeContext );
		
		TorchPCSkillTable.Skill_Melee currMeleeData = null;
		TorchPCSkillTable.ComboData currCombo = null;
		
		string animName = null;
		float blendOutTime = _isBlocking ? 0.25f : 0.15f;
		bool isManuallyCutoutAnim = false;
		float animSpeed = 1.0f;
		
		bool DidntRecvNextComboPacket = false;
		bool isOccuredLaggedAnimEnd = false;
		
		while( _meleeSkillQ.Count > 0 )
		{
			var context = _meleeSkillQ[0];
			
			// Set again each iteration because the combo before it may have returned the state to
			// idle.
			_charState = eCharState.e_SkillAttack_Melee;
			
			DidntRecvNextComboPacket = false;
			isOccuredLaggedAnimEnd	= false;
			
			_mainTarget = context.mainTarget;
			_selectedSkillIndex = context.skillIndex;
			_currMeleeComboIndex = (int)context.comboIndex;
			
			lookMainTarget( context.rotation );
			
			// 스킬 세팅
			currMeleeData = _skillList[ _selectedSkillIndex ]._meleeContext;
			
			if( currMeleeData == null )
			{
				TorchLogger.LogError("cannot find melee skill context...");
				_isSkillAttackMelee = false;
				yield break;
			}
			
			// In PvP, an ultimate-group skill used while the CoolBall buff is active ends that
			// buff before the combo plays.
			if(JDConfig.Instance.IsPVP() && ( _skillList[ _selectedSkillIndex ]._levelData.SkillGroup == ULTIMATE_SKILL_GROUPINDEX && _curBuffBall != null ) && _curBuffBall.id == TorchItemDef.ItemType.CoolBall)
				removeItemAbnormal();
			
			_applyRootMotion = currMeleeData._isRootMotion;
			
			blendOutTime = 0.15f;
			isManuallyCutoutAnim = false;
			
			currCombo = currMeleeData._combos[ _currMeleeComboIndex ];
			
			if( currCombo == null )
			{
				TorchLogger.LogError("cannot find melee skill combo data...");
				_isSkillAttackMelee = false;
				yield break;
			}
			
			// Without a target or its controller, the target priority stays zero and the target is
			// treated as not attacking.
			ResistPriority targetResistPriority = ResistPriority.zero;
			bool isTargetAttackState = false;
			if( null != _mainTarget )
			{
	            TorchCharacterController targetController = _mainTarget.GetComponent<TorchCharacterController>();
				if( null != targetController )
				{
					targetResistPriority = targetController.GetResistPriority(-1);
					isTargetAttackState	= targetController.IsAttackState();
				}
			}
			
			// Boss rooms treat the target as push-resistant whenever it is attacking; elsewhere it
			// is push-resistant only when its push priority is strictly higher than the combo's,
			// so combo 2 against target 3 is resistant while 3 against 3 is not.
			if ( obritia.Game.RoomType.Boss == JDConfig.Instance._roomType )
				_isPushResistTarget = isTargetAttackState;
			else if ( false == (currCombo._resistPriority._pushResistPriority < targetResistPriority._pushResistPriority) )
				_isPushResistTarget = false;
			else
				_isPushResistTarget = true;
			
			animSpeed = _affect_SpeedModifier * currCombo._animPlaySpeed;
			
			// A manual cut-out time replaces the default blend-out, and the final blend to idle
			// then runs the animation at speed 50.
			if( currCombo._manualCutOutTime > 0.0f )
			{
				blendOutTime			= currCombo._manualCutOutTime;
				isManuallyCutoutAnim	= true;
			}
			else
			{
				blendOutTime			= _isBlocking ? 0.25f : 0.15f;
				isManuallyCutoutAnim	= false; 
			}
			
			animName = currCombo._anim.name;
			
			animation[ animName ].layer		= 1;
			animation[ animName ].time		= 0.0f;
			animation[ animName ].speed		= animSpeed;
			
			// A negative blend-in time in the combo data means the 0.1 second default.
			float blendInTime				= (currCombo._blendInTime >= 0.0f) ? currCombo._blendInTime : 0.1f;
			
			animation.CrossFade( animName, blendInTime, PlayMode.StopAll );
			
			if( null != currCombo._attackStartEffect )
			{
				// The start effect follows the character, keeps the prefab's local offset and
				// rotation, and its handler gets the combo play speed.
				Transform effect = Instantiate(currCombo._attackStartEffect, transform.position, transform.rotation ) as Transform;
                effect.parent		= transform;
                effect.localPosition = currCombo._attackStartEffect.localPosition;
                effect.localRotation = currCombo._attackStartEffect.localRotation;
									
				EscapeEffectHandler handler = effect.GetComponent<EscapeEffectHandler>();
				if( null != handler )
					handler.Initialize( animSpeed );
            }
			
			
			// Enqueue illusions
			if( currCombo._illusionContexts.Length > 0 )
			{
				// The illusion animation name is overwritten, so entries still queued from the
				// previous combo are timed against this new animation.
				_illusionAnimName = animName;
				foreach( var ctx in currCombo._illusionContexts )
				{
					_queueIllusions.Enqueue( ctx );
				}
			}
			
	        // Each hit-detect window waits for its start frame, fires its effect and camera shake,
	        // then detects and hits targets every frame until its end frame.
	        for( int i=0; i<currCombo._hitDetects.Length; ++i )
	        {
				if( isOccuredLaggedAnimEnd )
					break;
				
	            TorchPCSkillTable.HitDetectContext hitDetect = currCombo._hitDetects[i];
				
				// Example: a hit frame start of 0.5 with the animation at 0.2 and a speed of 1.5
				// waits 0.2 real seconds.
				float remainedTimeToHitDetect = hitDetect._hitFrameStart - animation[ animName ].time;
				
	            // 8. 다음 히트딜이 정해진 경우 히트딜이 실행될 때까지 기다린다.
				if( remainedTimeToHitDetect > 0.0f )
					yield return new WaitForSeconds( remainedTimeToHitDetect / animSpeed );
				
				// Hit Effect 나오고..
				if ( null != hitDetect._hitEffect )
				{
					Instantiate( hitDetect._hitEffect,
						transform.position + transform.rotation * hitDetect._hitEffectSpawnOffset,
						transform.rotation );
				}
				
				// 히트시 카메라 쉐이킹
				if ( hitDetect._hitShakeCamDuration > 0.01f )
				{
					_camController.ShakeCamera_iTweenPath( hitDetect._hitShakeCamPathName, hitDetect._hitShakeCamDuration );
				}
				
                // Counts victims of this window only; after 15 valid victims further detections in
                // the window are ignored.
                int targetCount = 0;
				
                // 기존 _currMeleeVictims에 담긴 타겟들은 모두 무시하고 진행되는 구문이다..
				float hitDetectRadii = hitDetect._hitDetectRadii;
                Vector3 frontVec = transform.TransformDirection(Vector3.forward);
				
				// A do-while, so detection runs at least once even when the window's end has
				// already passed.
				do
				{
				    // 7. hitDetect 위치에 충돌체크를 진행한다.
					ProcessHitDetect_MeleeCombo(hitDetect);
					
					for( int j=0; j<_currHitDetects.Count; ++j )
					{
						if( null == _currHitDetects[j] ) continue;
						// The weapon-tip and overlap queries search every character layer, so the
						// character's own transform can appear and is skipped here.
						if( transform == _currHitDetects[j] ) continue;

						// 이전에 이미 처리가 된 대상이라면 패스
						bool isProcessedHit = false;
						// Targets already in _currMeleeVictims for this window are skipped, so
						// each victim takes one hit per window.
						for( int k=0; k<MAX_TARGET_COUNT; ++k )
						{
							if( null == _currMeleeVictims[k] )
								continue;
							
							if( _currHitDetects[j] == _currMeleeVictims[k] )
							{
								isProcessedHit = true;
								break;
							}
						}
						if( isProcessedHit ) continue;
						
						// 히트 타겟
						if( targetCount < MAX_TARGET_COUNT )
						{
							TorchCharacterController victimController = _currHitDetects[j].GetComponent<TorchCharacterController>();
							
							if( null != victimController && victimController.IsValidLocalAttackTarget( this ) )
							{
								_currMeleeVictims[targetCount++] = _currHitDetects[j];
								
								Quaternion attackRot = Quaternion.LookRotation( _currHitDetects[j].position - transform.position );
								
								// The hit passes the combo and window indices and the yaw from
								// this character toward the victim, which ProcessHit_Local uses as
								// the push rotation.
								victimController.ProcessHit_Local( transform, (uint)_selectedSkillIndex, (uint)_currMeleeComboIndex, (uint)i, hitDetect._damage, hitDetect._applyAttr, false, false, transform.position, attackRot.eulerAngles.y );
							}
						}
					}
					
					yield return null;
					
					// A weight near zero after the frame means something else, such as a hit
					// reaction, replaced this animation; the remaining windows are abandoned and
					// the blend-out is cut to zero.
					if( animation[ animName ].weight < 0.001f ) // 강제로 캔슬당한 애니(no use)
					{
						isOccuredLaggedAnimEnd = true;
						blendOutTime = 0.0f;
						break;
					}
				}
				while( animation[ animName ].time < hitDetect._hitFrameEnd );
				
				// 타겟 초기화
				for( int j=0; j<MAX_TARGET_COUNT; ++j )
					_currMeleeVictims[j] = null;
			}
			
			// 콤보가 최대이거나 패킷이 안 들어 왔을 때..

			if( _currMeleeComboIndex != currMeleeData._combos.Length - 1 && false == _isBlocking )
			{
                // 9. combo 전환 가능 시간까지 기다린다.
				float waitTimeForNextCombo = currCombo._nextFrameTime - animation[ animName ].time;
				// Not the last combo: wait until the combo switch frame, for example (0.7 − 0.55)
				// / speed seconds, or skip the blend-out when that point has passed or the
				// animation was cut.
				if( waitTimeForNextCombo > 0.01f && false == isOccuredLaggedAnimEnd )
					yield return new WaitForSeconds( waitTimeForNextCombo / animSpeed );
				else
					blendOutTime = 0.0f;

                // 10. combo 전환 가능 시간일 때 새로운 packet이 들어오지 않았으면 combo 공격을 멈춘다.
                if( 1 == _meleeSkillQ.Count ) // _meleeSkillQ에 이번 콤보의 패킷 1개만 있다면 더이상 들어오지 않는 상황
                {
					// Only the current combo is queued: play to the end minus the blend-out, then
					// flag DidntRecvNextComboPacket if still nothing arrived; the after-loop block
					// then cuts straight to idle. When a next combo is queued, no idle blend
					// happens and the next iteration cross-fades from this combo into it.
					float waitTimeForComboEnd = animation[ animName ].length - animation[ animName ].time - blendOutTime;
					if( waitTimeForComboEnd > 0.01f && false == isOccuredLaggedAnimEnd )
						yield return new WaitForSeconds( waitTimeForComboEnd / animSpeed );
					else
						blendOutTime = 0.0f;
					
					DidntRecvNextComboPacket = ( 1 == _meleeSkillQ.Count );
                }
			}
            else
            {
				// Last combo, or blocking: play to the end minus the blend-out, then blend to idle
				// and reset.
				float waitTimeForComboEnd = animation[ animName ].length - animation[ animName ].time - blendOutTime;
				if( waitTimeForComboEnd > 0.01f && false == isOccuredLaggedAnimEnd )
					yield return new WaitForSeconds( waitTimeForComboEnd / animSpeed );
				else
					blendOutTime = 0.0f;
				
				// Blocking ends with the final combo, and its effect is removed.
				if( _isBlocking )
				{
					_isBlocking = false;
					DestroySkillEffect();
				}
				
				// complete combo
                // 9-1. 완충 동작 시작
				animation[ _animContext.idleAnim.name ].time = 0.0f;
				// With a manual cut-out the animation runs at speed 50, so a 0.5 cut-out takes
				// 0.01 seconds, which is not over 0.01, so no wait happens; otherwise the blend
				// runs at the current speed, for example 0.15 / 1.5 = 0.1 seconds.
				float cutoutSpeed = isManuallyCutoutAnim ? 50.0f : animation[ animName ].speed;
				animation[ animName ].speed = cutoutSpeed;
				
				float waitTime = blendOutTime / cutoutSpeed;
				
				_isEasingOutRootMotion = currMeleeData._isRootMotion;
				animation[animName].layer = 0;
				
				animation.CrossFade( _animContext.idleAnim.name, waitTime, PlayMode.StopAll );
				
				if( waitTime > 0.01f )
					yield return new WaitForSeconds( waitTime );
					
				// Forces the finished combo's weight to zero so it cannot bleed into idle.
				animation[ animName ].weight = 0.0f;

                // 10.
				_isEasingOutRootMotion	= false;
				_applyRootMotion		= false;
				
                // 11. skill 관련 변수들 reset
                ResetSkillAttackState( false );
            }
			
			_meleeSkillQ.RemoveAt(0);
		}
		
		// 앞쪽은 meleeSkillQ의 스킬들이 처리될 때까지 기다리는 과정이고 이 구문은 다 됐음에도
		// 계속 패킷이 들어 오지 않았을 경우의 처리 부분이다.
        if( DidntRecvNextComboPacket )
        {
            // No follow-up combo arrived: the last combo animation is dropped and idle starts with
            // no blend.
            animation[animName].weight = 0.0f;
            animation[animName].layer = 0;
            _isEasingOutRootMotion = false;
            _applyRootMotion = false;
            animation.CrossFade(_animContext.idleAnim.name, 0.0f, PlayMode.StopAll);
			
            ResetSkillAttackState(false);
        }
		
		_isSkillAttackMelee = false;
	}
	
	/// <summary>
	/// Detects victims along the weapon from the trail's base to its tip. The base is taken at the
	/// trail base's height above the character position. Every character collider within the weapon
	/// length plus 5 units, except the local PC, has isTrigger toggled before the sphere cast and
	/// toggled again afterwards, so each ends with its earlier value. The cast starts three
	/// half-depths behind the base along the flattened weapon direction and runs the weapon length
	/// plus 3.3 half-depths, for example 1.2 behind and 2.52 long for a length of 1.2 and a
	/// half-depth of 0.4.
	/// </summary>
	private void HitDetectBy_WeaponTip( TorchPCSkillTable.HitDetectContext hitDetect )
	{
		MeleeWeaponTrail weaponTrail;
		if( TorchPCSkillTable.WeaponUseCase.e_Left == hitDetect._currUsedWeapon )
			weaponTrail = _leftWeaponTrail;
		else
			weaponTrail = _rightWeaponTrail;

        // 기존 소스에 타겟이 base에서 히트가 되는 경우가 있는 듯해 y거리를 유지할 수 있도록 수정...
		Vector3 weaponBasePos = transform.position + ( weaponTrail._base.position.y - transform.position.y ) * Vector3.up;
        
		// maxDist is taken before y is zeroed, so it is the full 3D weapon length even though the
		// cast direction is flat.
		Vector3 dir = weaponTrail._tip.position - weaponBasePos; // (tip - base);; // _currDir
		float maxDist = dir.magnitude; // (tip - base).magnitude; // _currDir.magnitude
		dir.y = 0.0f;
		dir.Normalize();

		// 반경 (tip - base).magnitude 인 구를 그리고 주변의 캐릭터는 배제한다..
		Collider[] colliders = Physics.OverlapSphere( weaponBasePos, maxDist + 5.0f, charLayerMask );
		foreach( Collider hitObj in colliders ) // 나는 안걸리게.
		{
			if( hitObj.transform == ObjectManager.Instance.GetLocalPC() )
				continue;

			hitObj.isTrigger = !hitObj.isTrigger;
		}

		// 캐릭터들이 완전히 배제된 상태에서 hit 태깅을 한다..
		float eachConstraintRadii = collider.bounds.extents.z;
		Vector3 correctedPos = weaponBasePos - ( 3.0f * eachConstraintRadii ) * dir;
		correctedPos.y = weaponBasePos.y;
		RaycastHit[] victims = Physics.SphereCastAll(
		                               correctedPos, hitDetect._hitDetectRadii
		                             , dir, maxDist + 3.3f * eachConstraintRadii, charLayerMask
		);

		// 원래 상태로 돌려놓는다..
		foreach( Collider hitObj in colliders ) // 나는 안걸리게.
		{
			if( hitObj.transform == ObjectManager.Instance.GetLocalPC() )
				continue;

			hitObj.isTrigger = !hitObj.isTrigger;
		}
		
        // 히트 타겟 저장
		foreach( RaycastHit hitInfo in victims )
			_currHitDetects.Add( hitInfo.transform );
	}

	/// <summary>
	/// Detects every character inside a sphere placed at the rotated combo offset plus one radius
	/// forward and 1 unit up; its radius adds this character's half-depth, so a detect radius of 1
	/// and a half-depth of 0.4 give 1.4.
	/// </summary>
	void HitDetectBy_OverlapSphere( TorchPCSkillTable.HitDetectContext hitDetect )
	{
		Vector3 spawnPos = transform.rotation * hitDetect._hitDetectOffset
			+ hitDetect._hitDetectRadii * transform.forward + Vector3.up;
		
		Vector3 checkPos = transform.position + spawnPos;
		Collider[] victims 
			= Physics.OverlapSphere(
			      checkPos, collider.bounds.extents.z + hitDetect._hitDetectRadii
			    , charLayerMask
			);

		foreach( Collider victim in victims )
			_currHitDetects.Add( victim.transform );
	}

	/// <summary>
	/// Method index 1 uses the overlap sphere; any other value uses the weapon-tip cast.
	/// </summary>
	void ProcessHitDetect_MeleeCombo( TorchPCSkillTable.HitDetectContext hitDetect )
    {
        // 히트 타겟방식을 결정한다..
		_currHitDetects.Clear();

		// OverlapSphere의 경우 Hit Target을 한번에 처리하고자 함..
		if( 1 == hitDetect._hitDetectMethodIdx )
			HitDetectBy_OverlapSphere( hitDetect );
		else
			HitDetectBy_WeaponTip( hitDetect );	
    }

	/// <summary>
	/// Ends a block: stops the melee coroutine by name, clears root motion and the skill effect,
	/// and returns to idle with a 0.15 blend unless death is pending or the state is no longer an
	/// attack.
	/// </summary>
	private void CancelBlockState()
	{
		StopCoroutine("ProcessSkillAttack_Melee");
		
		_isBlocking = false;
		_currMeleeComboIndex = -1;
		
		_isEasingOutRootMotion	= false;
		_applyRootMotion		= false;
		
		DestroySkillEffect();
		
		if( false == IsDeadReserved() && IsAttackState() )
		{
	   		_charState = eCharState.e_Idle;
			animation.CrossFade( _animContext.idleAnim.name, 0.15f, PlayMode.StopAll );
		}
	}

	/// <summary>
	/// With bForceCancel, both queues are emptied and the selected skill's animations, combo index,
	/// trails, victims and effects are reset. For melee skills the illusions are cleared and hidden
	/// in either case. A forced projectile reset shows the weapons again. _selectedSkillIndex
	/// itself is left as it is, and an attack state becomes idle unless death is pending.
	/// </summary>
	void ResetSkillAttackState( bool bForceCancel )
	{
		if( bForceCancel )
		{
			_meleeSkillQ.Clear();
			_projectileSkillQ.Clear();
		}
		
		if( -1 != _selectedSkillIndex )
		{
			TorchPCSkillTable.Skill skill = _skillList[_selectedSkillIndex];

			if( TorchPCSkillTable.SkillCategory.e_Melee == skill._skillCategory )
			{
				if( bForceCancel )
				{
					TorchPCSkillTable.ComboData[] combos = skill._meleeContext._combos;

					foreach( TorchPCSkillTable.ComboData combo in combos )
					{
						animation[ combo._anim.name ].layer = 0;
						animation[ combo._anim.name ].weight = 0.0f;
					}
					_currMeleeComboIndex = -1;
					
					_isEasingOutRootMotion = false;
					_applyRootMotion = false;

					if ( null != _leftWeaponTrail )
					{
						_leftWeaponTrail.Emit = false;
						_leftWeaponTrail.Clear();
					}
					if ( null != _rightWeaponTrail )
					{
						_rightWeaponTrail.Emit = false;
						_rightWeaponTrail.Clear();
					}
					
					for( int i=0;i<MAX_TARGET_COUNT;++i )
						_currMeleeVictims[i] = null;
					DestroySkillEffect();
				}
				
				_queueIllusions.Clear();
				foreach( Transform illusion in _illusionMeshes )
				{
					illusion.gameObject.SetActiveRecursively(false);
				}
			}
			else if( TorchPCSkillTable.SkillCategory.e_Projectile == skill._skillCategory )
			{
				if( bForceCancel )
				{
					animation[ skill._projContext._anim.name ].layer = 0;
					animation[ skill._projContext._anim.name ].weight = 0.0f;

					// 투사체 발사시 들고있는 무기
					if ( null != _leftWeapon )
					{
						MeshRenderer renderer = _leftWeapon.GetComponentInChildren<MeshRenderer>();
						renderer.enabled = true;
						if ( null != _leftWeaponElemental )
						{
							_leftWeaponElemental.gameObject.SetActiveRecursively(true);
						}
					}
					if ( null != _rightWeapon )
					{
						MeshRenderer renderer = _rightWeapon.GetComponentInChildren<MeshRenderer>();
						renderer.enabled = true;
						if ( null != _rightWeaponElemental )
						{
							_rightWeaponElemental.gameObject.SetActiveRecursively(true);
						}
					}
				}
			}
		}
		
		if( false == IsDeadReserved() && IsAttackState() ) // 캐릭터가 죽지 않았고 캐릭터가 공격 상태일 때
		{
	   		_charState = eCharState.e_Idle;
		}
	}
	
	/// <summary>
	/// Resurrection jumps to idle with no fade and grants the same three second invincibility
	/// coroutine as the PvP start.
	/// </summary>
	public override void Resurrect( int resultHp, int resultMp )
	{
		base.Resurrect( resultHp, resultMp );
		
		SmoothTransitToIdle( 0.0f, true );
		
		StartCoroutine( "Process_ResurrectInvincible", 3.0f );
	}
	
	/// <summary>
	/// Optionally zeroes the move animation weights so idle does not blend from a run.
	/// </summary>
	private void SmoothTransitToIdle( float fadeInTime, bool bZeroOutMoveWeights )
	{
		if( bZeroOutMoveWeights )
			ZeroOutMoveAnimWeights();

		animation.CrossFade( _animContext.idleAnim.name, fadeInTime, PlayMode.StopAll );
	}
	
	/// <summary>
	/// Death handling runs as a coroutine so it can wait for a hit reaction to finish first.
	/// </summary>
	public override void Kill( Transform attacker, Vector3 attackPos )
	{
		base.Kill( attacker, attackPos );
		
		StartCoroutine( Process_PCDeath() );
	}
	
	/// <summary>
	/// In boss rooms, a PC on a different team from the local PC shows an HP bar like a monster.
	/// </summary>
	public override void ChangeHp( Transform attacker, int hpDelta, bool bCritical, int resultHp )
	{
		base.ChangeHp( attacker, hpDelta, bCritical, resultHp );
		
		if( JDConfig.Instance._roomType == RoomType.Boss )
		{
			var pc = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
			
			if( pc.GetTeamID() != GetTeamID() )
			{	
				_uiController.ShowMobHP( transform );
			}
		}
	}
	
	/// <summary>
	/// Frees the first victim slot that holds the destroyed character, so the array keeps no
	/// reference to it.
	/// </summary>
	public override void OnDestoryChar( Transform deadChar )
	{
		base.OnDestoryChar( deadChar );
		
		for( int i=0; i<MAX_TARGET_COUNT; ++i )
		{
			if( null != _currMeleeVictims[i] && _currMeleeVictims[i] == deadChar )
			{
				_currMeleeVictims[i] = null;
				break;
			}
		}
	}
	
	/// <summary>
	/// Any state other than idle, attack and move states included, is forced to idle at once with
	/// the hit animations zeroed; root motion is switched off in every case.
	/// </summary>
	void ResetPCHitState()
	{
		_applyRootMotion = false;
		
		if( eCharState.e_Idle != _charState )
		{
			animation[_animContext.hit_knockdownAnim.name].layer = 0;
			animation[_animContext.hit_standingAnim.name].layer = 0;
			animation[_animContext.hit_knockdownAnim.name].weight = 0.0f;
			animation[_animContext.hit_standingAnim.name].weight = 0.0f;
			
			_charState = eCharState.e_Idle;
			animation.CrossFade(_animContext.idleAnim.name, 0.0f, PlayMode.StopAll);
		}
	}
	
	/// <summary>
	/// Arguments are read from _pcHitArg right away, before the first yield, so a later
	/// StartHitState can overwrite them safely. A knockdown turns the character toward the attacker
	/// and moves it by root motion. A block that was active when the hit landed swaps in the
	/// blocked knockdown animation and play rate.
	/// </summary>
	private IEnumerator Process_PCHit()
	{
		Transform attacker		= _pcHitArg.attacker;
		HitStatusAttr attr		= _pcHitArg.attr;
		float pushRotation		= _pcHitArg.pushRotation;
		
		bool isKnockdowned		= attr.isKnockdowned;
		
		// When the needed hit animation is missing, the coroutine ends without touching the state
		// or the blocking flag.
		if( ( isKnockdowned && null == _animContext.hit_knockdownAnim ) || ( !isKnockdowned && null == _animContext.hit_standingAnim ) )
			yield break;
		
		bool isPrevBlockingState = _isBlocking;
		_isBlocking				= false;
		
		_applyRootMotion		= isKnockdowned;
		if( isKnockdowned )
		{
			Vector3 attackDir = transform.position - attacker.position;
			attackDir.y = 0.0f;
			transform.rotation = Quaternion.LookRotation( -attackDir );
		}
		
		_charState				= isKnockdowned ? eCharState.e_Hit_Knockdowned : eCharState.e_Hit_Standing;
		
		var hitAnimName			= isKnockdowned ? _animContext.hit_knockdownAnim.name : _animContext.hit_standingAnim.name;
		
		if( isPrevBlockingState )
		{
			hitAnimName = _animContext.blocked_KnockdownAnim.name;
		}
		
		var hitAnimState		= animation[ hitAnimName ];
		
		// Start point for the legacy root-motion path in LateUpdate, which adds the bone offset to
		// this position.
		_animContext.rootMotionStartPos = transform.position;
		
		hitAnimState.layer		= 1;
		hitAnimState.time		= 0.0f;
		
		float hitAnimSpeed = isKnockdowned ? _animContext.hit_knockdownAnimPlayRate : _animContext.hit_standingAnimPlayRate;
		if( isPrevBlockingState )
			hitAnimSpeed = _animContext.blocked_KnockdownAnimPlayRate;
		
		// A play rate of zero means 1; with a modifier of 1.2 and rate 0 the speed becomes 1.2.
		hitAnimState.speed		= _affect_SpeedModifier * ( ( hitAnimSpeed == 0.0f ) ? 1.0f : hitAnimSpeed );

		animation.CrossFade( hitAnimState.name, 0.1f, PlayMode.StopAll );		
		
		// The blend-out is 0.2 animation-seconds; for a 1.0 length at speed 2 the blend takes 0.1
		// seconds and the first wait 0.4 seconds.
		float animBlendOutTime	= 0.2f / hitAnimState.speed;
		yield return new WaitForSeconds( hitAnimState.length / hitAnimState.speed - animBlendOutTime );
		
		// If another animation has already replaced the hit animation, idle is entered without a
		// blend.
		bool isOccuredLagAnimEnd = animation[ hitAnimState.name ].weight < 0.01f;
		
		_applyRootMotion = false;
		_isEasingOutRootMotion = isKnockdowned;
		
		animation[ hitAnimState.name ].layer = 0;

		animation[ _animContext.idleAnim.name ].time = 0.0f;
		
		if( isOccuredLagAnimEnd )
		{
			animation.CrossFade( _animContext.idleAnim.name, 0.0f, PlayMode.StopAll );
		}
		else
		{
			animation.CrossFade( _animContext.idleAnim.name, animBlendOutTime, PlayMode.StopAll );
			
			yield return new WaitForSeconds( animBlendOutTime );
		}
		
		animation[ hitAnimState.name ].weight = 0.0f;
		
		_isEasingOutRootMotion = false;
		_charState = eCharState.e_Idle;
	}
	
	/// <summary>
	/// Starts from the character's own priorities and raises each one with Mathf.Max to the skill's
	/// value; the skill is hitSkillIndex when given, otherwise the selected skill while attacking.
	/// Projectile skills use their context, melee skills use the current combo when one is active;
	/// for example an own push priority of 1 and a combo value of 3 give 3.
	/// </summary>
	public override ResistPriority GetResistPriority( int hitSkillIndex )
	{
		ResistPriority priority = new ResistPriority( _resistPriority._hitStateResistPriority, _resistPriority._pushResistPriority );

		int skillIndex = -1;
		if( -1 != hitSkillIndex )
			skillIndex = hitSkillIndex;
		else if( IsAttackState() )
			skillIndex = _selectedSkillIndex;
		
		if( -1 == skillIndex )
			return priority;
		
		TorchPCSkillTable.Skill skill = _skillList[skillIndex];

		if( null == skill )
			return priority;
		
		if( TorchPCSkillTable.SkillCategory.e_Projectile == skill._skillCategory )
		{
			priority._hitStateResistPriority = Mathf.Max
				( priority._hitStateResistPriority, skill._projContext._resistPriority._hitStateResistPriority);
			priority._pushResistPriority = Mathf.Max
				( priority._pushResistPriority, skill._projContext._resistPriority._pushResistPriority);
		}
		else if( -1 != _currMeleeComboIndex )
		{
			TorchPCSkillTable.ComboData combo = skill._meleeContext._combos[_currMeleeComboIndex];
			
			if( null == combo )
				return priority;
			
			priority._hitStateResistPriority =
				Mathf.Max( priority._hitStateResistPriority, combo._resistPriority._hitStateResistPriority );
			priority._pushResistPriority = 
				Mathf.Max( priority._pushResistPriority, combo._resistPriority._pushResistPriority );
		}
		
		return priority;
	}
	
	/// <summary>
	/// Blocking shows the block effect turned toward the attacker and plays the block sound. A hit
	/// state is entered for a hit-state hit while not blocking, or a knockdown while blocking, but
	/// never while already knocked down. Entering stops the attack coroutines and any running hit
	/// coroutine before starting a fresh Process_PCHit; other hits from a known attacker only run
	/// the hit reaction coroutine.
	/// </summary>
	private void StartHitState( bool isGoToHitState, Transform attacker, HitStatusAttr attr, float pushRotation )
	{
	   	if( _isBlocking && null != _blockEffect )
    	{
        	_blockEffect.gameObject.SetActiveRecursively( true );
        	Vector3 hitToDefenceVec = attacker.position - transform.position;
        	hitToDefenceVec.y = 0.0f;
        	_blockEffect.rotation = Quaternion.LookRotation( attacker.position - transform.position );

			if( null != _blockSound )
				PlaySound( _blockSound, 0.6f );
    	}
		
		// Example: a knockdown hit while blocking enters the hit state even if isGoToHitState is
		// false, while a non-knockdown hit while blocking never does.
		bool isEnterHitState = ( isGoToHitState && !_isBlocking || ( attr.isKnockdowned && _isBlocking ) );
		
		if( isEnterHitState && _charState != eCharState.e_Hit_Knockdowned )
		{
			StopAttackCoroutine();
			
			StopCoroutine("Process_PCHit");
			ResetPCHitState();

			_pcHitArg.attacker		= attacker;
			_pcHitArg.attr			= attr;
			_pcHitArg.pushRotation	= pushRotation;

			StartCoroutine("Process_PCHit");
		}
		else if( !isEnterHitState && null != attacker )
		{
			StartCoroutine( Process_HitReaction( _isBlocking ) );
		}
	}
	
	/// <summary>
	/// Applies a landed hit's reaction. In PvP a hit from the local PC without a local response
	/// applies only the elemental effect. Otherwise PvE decides hit state and push-back through
	/// CalcResist, while PvP reads them from the attributes with exceptions. Then the colour flash,
	/// hit state, push-back and elemental effect follow.
	/// </summary>
	public override void HitEffect( Transform attacker, int hitSkillIndex, HitStatusAttr attr, float pushRotation, bool applyLocalHitResponse )
	{
		Vector3 attackerPos = attacker.position;
		
		bool gotoHitState = false;
		bool pushBack = false;
		
        bool isInvincible		= false;
		
		bool isPVP				= JDConfig.Instance.IsPVP();
		
		bool isLocalAttacker	= false;
		
		if( null != attacker )
		{
			TorchPCLocalController localCC = attacker.GetComponent<TorchPCLocalController>();
			if( null != localCC ) isLocalAttacker = true;
		}
		
		// isInvincible is still false at this point, so that part of the elemental condition
		// always passes here.
		if( isPVP && isLocalAttacker && !applyLocalHitResponse )
		{
			if( ( TorchCharacterController.ElementalType.Elemental_None != attr._elementalType )
					&& !isInvincible && attr._isStartElemental )
				SetElementalAttr( attacker, attr );
				
			return;
		}
		
		if( !isPVP ) // 보스 나 일반몬스터의 경우는 히트 리소스를 사용하고 있다..
			CalcResist( attacker, hitSkillIndex, attr, ref gotoHitState, ref pushBack );
		else
		{
			gotoHitState	= attr.isGotoHitState;
			pushBack			= ( attr.pushBackDist > 0.01f ) ? true : false;
			
			// In PvP, an attack using any skill above index 0 keeps the character in its attack
			// instead of entering the hit state, and so does skill 1 from an Assassin attacker.
			if( IsAttackState() && _selectedSkillIndex > 0 )
				gotoHitState = false;
			
			if( null != attacker )
			{
				TorchCharacterController attackerCC = attacker.GetComponent<TorchCharacterController>();
				if( null != attackerCC && attackerCC.GetObjectType() == TorchRaceContext.eRaceID.e_Assassin && 1 == hitSkillIndex )
					gotoHitState = false;
			}
		}
		
		if( IsAttackState() && -1 != _selectedSkillIndex )
		{
			// Skill invincibility applies only outside PvP.
			if( !isPVP )
				isInvincible = _skillList[_selectedSkillIndex]._isInvincible;
		}
		
		bool bSlowDown = false; 
		
		if ( !isInvincible && !_isBlocking )
		{
			// Hits that carry a slow skip the hit colour flash and the hit effect wait coroutine.
			if ( attr.slowDuration > 0.01f )
			{
				// Elemental의 느려지는 상태는 hit animation이 중첩되어서는 안된다.
				bSlowDown = true;
			}
			else
			{
				StopCoroutine("UpdateCharHitColor");
            	StartCoroutine("UpdateCharHitColor", attr );
            	
				StartCoroutine( WaitForHitEffectEnd() );
			}

			if( null != attr )
			{
				// gotostate에 들어가거나 blocking중일때 state 전환, gotostate에 들어가는 경우와 blocking중일 때 넉다운되서    
					// 맞는 경우가 있다. 전자는 밀리는 것 없이, 후자는 밀림. boss pc에서 들어오기 때문에 isPushResistTarget는 통과
				if ( _isBlocking || !isInvincible )
            		StartHitState( gotoHitState, attacker, attr, pushRotation );
            
	            // Process_PCHit runs up to its first yield inside StartCoroutine, so a knockdown
	            // hit has already set e_Hit_Knockdowned here and gets no push-back.
	            if( eCharState.e_Hit_Knockdowned != _charState
    	   			&& pushBack )
        		{
           	 		TorchCharacterController cc = attacker.GetComponent<TorchCharacterController>();
					
			   		if( null != cc )
			   		{
			       		uint objId = cc.GetObjectId();

                       	PushBackContext pushBackContext
			           		= new PushBackContext( objId, pushRotation
													, attr.pushBackDist, attr.pushBackDuration, transform );
			       		// Push-back is registered once per attacker id, and the push coroutine
			       		// starts only if no push is already running.
			       		if( false == _pushBackList.ContainsKey(objId) )
			           		_pushBackList.Add( objId, pushBackContext );

						if ( !_isPushedByHit ) StartCoroutine( Process_PushByHit(attacker) );
			   		}
        		}
			
				// Reached with isPVP, isLocalAttacker and !applyLocalHitResponse never all true,
				// because that case returned earlier; the elemental effect is skipped only for a
				// PvP hit from the local PC with a local response.
				if( !isPVP || !isLocalAttacker || !applyLocalHitResponse )
				{
		            if( ( TorchCharacterController.ElementalType.Elemental_None != attr._elementalType )
						&& !isInvincible && attr._isStartElemental )
						SetElementalAttr( attacker, attr );
				}
            }
		}
	}
	
	/// <summary>
	/// Sync movement is cleared by making the current position the goal.
	/// </summary>
	protected override void ClearSyncMove()
	{
		ClearPosSync();
	}
	
	/// <summary>
	/// Stopped coroutines never reach their closing lines, so their flags are cleared here before
	/// the forced reset.
	/// </summary>
	void StopAttackCoroutine()
	{
		StopCoroutine("ProcessSkillAttack_Melee");
		_isSkillAttackMelee = false;
		
		StopCoroutine("ProcessSkillAttack_Projectile");
		_isSkillAttackProjectile = false;
		
		ResetSkillAttackState( true );
	}
	
	/// <summary>
	/// Stops attacks, waits until any hit state or hit reaction ends, removes effects and the buff,
	/// and plays the standing death animation on layer 20 clamped on its last frame so it overrides
	/// and outlasts every other animation.
	/// </summary>
	IEnumerator Process_PCDeath()
	{
		StopAttackCoroutine();
		
		while( IsHitState() || _isHitReacting )
		{
			yield return 0;
		}
		
		StopAllElementalAffects();
		
		turnOffAllInGameEffects();
			
		removeItemAbnormal();
		
		_charState = eCharState.e_Dead;
		_moveSpeed = 0.0f;

		_mainTarget = null;

		_isUpdatingElementalHitColor = false;

		string deadAnim = _animContext.dead_standingAnim.name;

		animation[deadAnim].layer = 20;
		animation[deadAnim].speed = _animContext.deadAnimPlayRate;
		animation[deadAnim].wrapMode = WrapMode.ClampForever;
		animation.CrossFade(deadAnim, 0.2f, PlayMode.StopAll);
		
		yield return new WaitForSeconds ( animation[ deadAnim ].length / animation[ deadAnim ].speed + 8.0f );
	}
	
	#region LevelUp
	public Transform _levelUpEffectPrefab = null;
	
	/// <summary>
	/// The effect follows the character, 0.1 units above its origin.
	/// </summary>
	public void LevelUpEffect()
	{
		Transform effect = Instantiate(_levelUpEffectPrefab, transform.position, transform.rotation) as Transform;
		effect.parent = transform;
		effect.localPosition = Vector3.zero + 0.1f * Vector3.up;
	}	
	#endregion
	
	
	/// <summary>
	/// After the base check passes, a hit by the local PC while online is also reported through
	/// Network.Instance.SendHitReq. The hit effect indices are reset and HitEffect receives
	/// isLocalAttacker as applyLocalHitResponse, so in this path a local attacker's hit is never
	/// cut short by HitEffect's early PvP return.
	/// </summary>
	public override bool ProcessHit_Local( Transform attacker
			, uint skillIndex, uint comboIndex, uint hitDetectIndex
			, int damage, HitStatusAttr applyAttr
			, bool isProjectile, bool isCritical
			, Vector3 skillStartPos, float skillStartRotY )
	{
		if( false == base.ProcessHit_Local( attacker, skillIndex, comboIndex, hitDetectIndex
			, damage, applyAttr, isProjectile, isCritical, skillStartPos, skillStartRotY ) )
		{
			return false;
		}
		
		bool isLocalAttacker = false;
		
		if( !Network.Instance._offlineMode )
		{
			isLocalAttacker = ( attacker == ObjectManager.Instance.GetLocalPC() );
			if( isLocalAttacker )
			{
				TorchCharacterController targetController = attacker.GetComponent<TorchCharacterController>();
				if( null != targetController )
					Network.Instance.SendHitReq( targetController, this
						, skillIndex, comboIndex, hitDetectIndex, skillStartRotY, isCritical );
			}
		}
		
		PlayHitSound( attacker, (int)skillIndex, -1 );
		
		_currHitEffectIdx1 = 0;
		_currHitEffectIdx2 = 0;
		HitEffect( attacker, (int)skillIndex, applyAttr, skillStartRotY, isLocalAttacker );
		
		return true;
	}
	
	/// <summary>
	/// Elemental effects from an unknown attacker are refused; otherwise the stored elemental
	/// context gets zero damage and the hit attributes before the base call.
	/// </summary>
	protected override bool SetElementalAttr( Transform attacker, HitStatusAttr attr )
	{
		if( null == attacker )
			return false;
		
		_elementalAttackerContext.damage = 0;
		_elementalAttackerContext.attr = attr;
		
		return base.SetElementalAttr( attacker, attr );
	}
	
	/// <summary>
	/// Health and mana balls change nothing here. Any other ball first removes the current buff's
	/// effect, then applies its own and becomes the single active buff. ArmorBall scales max and
	/// current HP by (100 + unionValueMin) / 100, so 20 turns 500 into 600; SpeedBall sets the
	/// speed factor the same way, so 20 gives 1.2.
	/// </summary>
	public override void UseItem(TorchItemDef.ItemData itemData, float elapsedTime)
	{
		switch( itemData.id )
		{
		case TorchItemDef.ItemType.HealthBall:
		case TorchItemDef.ItemType.ManaBall:
			break;
		default:
			if( _curBuffBall != null )
				removeItemAbnormal();
			
			switch( itemData.id )
			{
			case TorchItemDef.ItemType.PowerBall:
				SetActivate_RageMode(true);
				AddItemAbnormal(itemData, elapsedTime);
				break;
			case TorchItemDef.ItemType.ArmorBall:
				_MaxHP *= (100 + itemData.unionValueMin) / 100.0f;
				_currHP *= (100 + itemData.unionValueMin) / 100.0f;
				Show_PVPEffect(PVPEffectIndex.e_DefenseUp, true );
				AddItemAbnormal(itemData, elapsedTime);
				break;
			case TorchItemDef.ItemType.SpeedBall:
				_moveSpeedFactor = (100 + itemData.unionValueMin) / 100.0f;
				AddItemAbnormal(itemData, elapsedTime);
				break;
			case TorchItemDef.ItemType.CoolBall:
				Show_PVPEffect(PVPEffectIndex.e_PowerUp, true );
				AddItemAbnormal(itemData, elapsedTime);
				break;
			}
			
			break;
		}
	}
	
	/// <summary>
	/// Undoes the active buff: ArmorBall divides by the same factor it multiplied by, so 600
	/// returns to 500, SpeedBall resets the factor to exactly 1, and the buff slot and timer are
	/// cleared.
	/// </summary>
	void removeItemAbnormal()
	{
		if(_curBuffBall == null)
			return;
		
		switch( _curBuffBall.id )
		{
		case TorchItemDef.ItemType.PowerBall:
			SetActivate_RageMode(false);
			break;
		case TorchItemDef.ItemType.ArmorBall:
			_MaxHP /= (100 + _curBuffBall.unionValueMin) / 100.0f;
			_currHP /= (100 + _curBuffBall.unionValueMin) / 100.0f;
			Show_PVPEffect(PVPEffectIndex.e_DefenseUp, false );
			break;
		case TorchItemDef.ItemType.SpeedBall:
			_moveSpeedFactor = 1.0f;
			break;
		case TorchItemDef.ItemType.CoolBall:
			Show_PVPEffect(PVPEffectIndex.e_PowerUp, false );
			break;
		}
		
		_curBuffBall = null;
		_curBuffBallElapsedTime = 0.0f;
	}
	
	/// <summary>
	/// The single active buff and the seconds it has already run; only one buff can be active at a
	/// time.
	/// </summary>
	TorchItemDef.ItemData	_curBuffBall;
	float					_curBuffBallElapsedTime 	= 0.0f;
	
	/// <summary>
	/// elapsedTime lets a buff start partway through its duration, for example one already 4
	/// seconds old.
	/// </summary>
	void AddItemAbnormal(TorchItemDef.ItemData itemData, float elapsedTime)
	{
		_curBuffBall = itemData;
		_curBuffBallElapsedTime = elapsedTime;
	}
	
	/// <summary>
	/// Advances the buff timer each frame and removes the buff once the elapsed time passes its
	/// duration; a 10 second buff started at 4 seconds lasts about 6 more.
	/// </summary>
	void UpdateItemAbnormal()
	{
		if(_curBuffBall == null)
			return;
		
		_curBuffBallElapsedTime += Time.deltaTime;
		if(_curBuffBallElapsedTime > _curBuffBall.duration)
			removeItemAbnormal();
	}
	
	/// <summary>
	/// Only the first equipped weapon is used. Each fire, poison or ice resist option on it calls
	/// DisplayWeaponElemental in order, None is shown when it has no such option, and the enchant
	/// display uses the item grade and enchant level.
	/// </summary>
	public override void ShowWeaponEffect(bool isInvenOrShop)
	{
		foreach(var item in _info.items)
		{
			TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)(int)item.info.itemType);

			if (itemData != null && itemData.IsWeapon() && item.equiped)
			{
				// elemental weapon
				bool isElemental = false;
				foreach(var opt in item.info.options)
				{
					switch((TorchItemDef.ItemData.OptionName)(int)opt.index)
					{
					case TorchItemDef.ItemData.OptionName.FIRE_RESIST:
						DisplayWeaponElemental(ElementalType.Elemental_Fire, false);
						isElemental = true;
						break;
					case TorchItemDef.ItemData.OptionName.POISON_RESIST:
						DisplayWeaponElemental(ElementalType.Elemental_Poison, false);
						isElemental = true;
						break;
					case TorchItemDef.ItemData.OptionName.ICE_RESIST:
						DisplayWeaponElemental(ElementalType.Elemental_Ice, false);
						isElemental = true;
						break;
					default:
						break;
					}
				}
				if(isElemental == false)
					DisplayWeaponElemental(ElementalType.Elemental_None, false);
				
				// enchant effect
				DisplayWeaponEnchant(itemData.grade, (int)item.info.enchantLevel);
				break;
			}
		}
	}
}
