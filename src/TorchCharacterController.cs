/*
 * Shared base behaviour for every character: it holds the character state, team, HP and mana, and
 * turns incoming hits into HP changes, colour flashes, particle effects, push-back and elemental
 * damage-over-time. Hits arrive on two paths. ProcessHit_Local applies damage itself only in
 * offline mode, while ProcessHit_Simulated applies HP values delivered in a damage notification;
 * both end in ChangeHp. Several coroutines share the skinned-mesh colour arrays, and
 * _isUpdatingElementalHitColor decides which of them may tint the body. Start must run first,
 * because it collects the meshes, camera and UI controller those routines rely on. Recycle and
 * OnPreDestroy stop every coroutine and reset the shared flags.
 */
using UnityEngine;
using System.Collections;
using System;

public class TorchCharacterController : MonoBehaviour
{
	protected const float _RAGE_MODE_SPEEDMODIFIER	= 1.1f;
	protected const float sqr_MaxSyncDistThreshold	= 0.04f;

	/// <summary>
	/// Fired from Start with this character's transform, after which the animation and mesh setup
	/// runs.
	/// </summary>
	public	delegate		void				OnCharCreated(Transform charTransform);
	/// <summary>
	/// Fired by DestroyChar. SetOnDestroy assigns a handler only when none is set yet.
	/// </summary>
	public	delegate		void				OnCharDestroyed(Transform charTransform);

	/// <summary>
	/// IsValidLocalAttackTarget and IsLocalPCTeam compare these values only for equality, so any
	/// two characters sharing a value cannot hit each other through that check.
	/// </summary>
	public enum TeamID
	{
		e_NoTeam			= 0,
		e_SingleTeam		= 1,
		e_RedTeam			= 2,
		e_BlueTeam			= 3,

		e_Mob				= 9,
		e_BgObject			= 10,
	}

	/// <summary>
	/// The Is*State predicates below group these values. Num_of_CharState is a count sentinel, not
	/// a real state.
	/// </summary>
	public	enum			eCharState
	{
		e_Idle				= 0,
		e_Move_Sync			= 1,
		e_Move_Running		= 2,
		e_SkillAttack_Melee	= 3,
		e_SkillAttack_Projectile= 4,
		e_Hit_Standing		= 5,
		e_Hit_Knockdowned	= 6,
		e_Stunned			= 7,
		e_Dead				= 8,
		Num_of_CharState
	}
	/// <summary>
	/// Read by every state predicate. OnPreDestroy sets it to e_Dead, and Resurrect and Recycle set
	/// it back to e_Idle.
	/// </summary>
	public	eCharState		_charState;

	/// <summary>
	/// Clip names are used as keys into the legacy Animation component. Start refuses to continue
	/// without idleAnim and runAnim, and it sets idle, run and stun to loop.
	/// </summary>
	[System.Serializable]
	public class AnimContext
	{
		public	AnimationClip	idleAnim;
		public	AnimationClip	runAnim;
		public	AnimationClip	runToIdleAnim;
		public	AnimationClip	stunAnim;
		public	AnimationClip	spawnAnim;
		public	float			spawnAnimPlayRate				= 1f;
		public	AnimationClip	hit_standingAnim;
		public	AnimationClip	hit_knockdownAnim;
		public	AnimationClip	dead_standingAnim;
		public	float			deadAnimBlendOutTime			= 0.3f;
		public	AnimationClip	dead_FlyAnim;
		public	AnimationClip	blockAnim;
		public	AnimationClip	blocked_HitNormalAnim;
		public	AnimationClip	blocked_KnockdownAnim;

		/// <summary>
		/// ResetSpeedModifier restores runAnimPlayRate on the run state when the character is still
		/// running.
		/// </summary>
		public	float			runAnimPlayRate;
		public	float			deadAnimPlayRate;
		public	float			hit_standingAnimPlayRate;
		public	float			hit_knockdownAnimPlayRate;
		public	float			blockedAnimPlayRate;
		public	float			blocked_KnockdownAnimPlayRate;

		public	float			runSpeed;
		public	float			speedSmoothing;
		public	float			rotateSpeed;
	
		public bool applyLegacyRootMotion;
		public Transform rootMotionBone_1;
		public Transform rootMotionBone_2;
		[HideInInspector]
		public Vector3 rootMotionStartPos;
	}
	public	AnimContext		_animContext;

	/// <summary>
	/// Start configures this component, when present, to be driven externally in XZ-translation
	/// mode with applyMotion turned off.
	/// </summary>
	protected	RootMotionComputer	_rootMotionComputer;
	protected	bool			_applyRootMotion;
	protected	bool			_knockdownStandUp;
	protected	bool			_isEasingOutRootMotion;

	/// <summary>
	/// Returned by GetMainTarget.
	/// </summary>
	protected	Transform		_mainTarget;

#region RESIST_HIT_CONTROL
	/// <summary>
	/// CalcResist compares the attacker's values against the defender's, and the attacker wins ties
	/// because the test is &gt;=. For example, attacker 3 against defender 3 still lets the hit
	/// state through.
	/// </summary>
	[System.Serializable]
	public class ResistPriority
	{
		public	ResistPriority(int hitStateResistPriority, int pushResistPriority)
		{
			_hitStateResistPriority	= hitStateResistPriority;
			_pushResistPriority		= pushResistPriority;
		}
		public	int				_hitStateResistPriority;
		public	int				_pushResistPriority;

		/// <summary>
		/// Returns an independent copy, so changing the copy leaves the original priority
		/// untouched.
		/// </summary>
		public	ResistPriority	Clone()
		{
			return new	ResistPriority(_hitStateResistPriority, _pushResistPriority);
		}
		/// <summary>
		/// Builds a new instance on every read, so callers may modify the result without affecting
		/// other users.
		/// </summary>
		public	static	ResistPriority	zero
		{
			get
			{
				return	new	ResistPriority(0, 0);
			}
		}
	}
#endregion

	[System.Serializable]
	public enum ElementalType
	{
		Elemental_None		= 0,
		Elemental_Fire		= 1,
		Elemental_Ice		= 2,
		Elemental_Poison	= 3,
	}

	/// <summary>
	/// Interval is the seconds between damage ticks and duration is the total active time. For ice,
	/// _elementalAffectVal becomes the movement speed factor passed to SetSpeedModifier.
	/// </summary>
	[System.Serializable]
	public class ElementalContext
	{
		public	float			_elementalDuration;
		public	float			_elementalAffectInterval;
		public	float			_elementalAffectVal;

		/// <summary>
		/// Used so that running elemental coroutines and _tweakedAttr never share a context with
		/// the attribute data they were copied from.
		/// </summary>
		public	ElementalContext Clone()
		{
			return new ElementalContext()
			{
				_elementalDuration			= _elementalDuration,
				_elementalAffectInterval	= _elementalAffectInterval,
				_elementalAffectVal			= _elementalAffectVal
			};
		}
	}

	/// <summary>
	/// One hit's side effects. idxEffect1 and idxEffect2 index _hitEffects, with -1 meaning no
	/// effect. A _customHitColorDuration of 0.01 or less means the default hit colour and duration
	/// are used.
	/// </summary>
	[System.Serializable]
	public class HitStatusAttr
	{
		public	int				idxEffect1					= -1;
		public	int				idxEffect2					= -1;

		public	bool			isGotoHitState;
		public	bool			isKnockdowned;

		public	bool			isStunned;
		public	float			stunDuration;

		public	float			pushBackDist;
		public	float			pushBackDuration;

		public	float			slowDuration;
		public	float			slowFactor;

		public	ElementalType	_elementalType;
		public	ElementalContext _elementalContext;
		/// <summary>
		/// SetElementalAttr ignores attributes with this flag cleared. The damage-over-time ticks
		/// clear it.
		/// </summary>
		public	bool			_isStartElemental			= true;

		public	float			_customHitColorDuration		= -1f;
		public	Color			_customHitColor				= Color.white;

		/// <summary>
		/// Copies every field and deep-clones the elemental context, so _tweakedAttr can be edited
		/// without changing shared skill data. The source's _elementalContext must not be null,
		/// because Clone is called on it.
		/// </summary>
		public	void			CopyTo(HitStatusAttr target)
		{
			target.idxEffect1					= idxEffect1;
			target.idxEffect2					= idxEffect2;
			target.isGotoHitState				= isGotoHitState;
			target.isKnockdowned				= isKnockdowned;
			target.isStunned					= isStunned;
			target.stunDuration					= stunDuration;
			target.pushBackDist					= pushBackDist;
			target.pushBackDuration				= pushBackDuration;
			target.slowDuration					= slowDuration;
			target.slowFactor					= slowFactor;
			target._customHitColorDuration		= _customHitColorDuration;
			target._customHitColor				= _customHitColor;
			target._elementalType				= _elementalType;
			target._elementalContext			= _elementalContext.Clone();
			target._isStartElemental			= _isStartElemental;
		}
	}

	/// <summary>
	/// Show_PVPEffect maps each value to one of the three _pvpEffect transforms.
	/// </summary>
	public				enum	PVPEffectIndex
	{
		e_PowerUp		= 0,
		e_DefenseUp		= 1,
		e_CoolTimeDown	= 2,
	}

	protected	IsometricCameraController
							_camController;				

	public	int					_objectId;
	public	TeamID				_teamID;
	public	TorchRaceContext.eRaceID
								_objectType;

	public bool _isPC;

	/// <summary>
	/// Plain backing field for _OwnerNetId, which adds no checks.
	/// </summary>
	private	string				_owner_netid;
	public	string				_OwnerNetId
	{
		get
		{
			return	_owner_netid;
		}
		set
		{
			_owner_netid	= value;
		}
	}

	public		event			OnCharCreated			EvtCharCreate;
	public		event			OnCharDestroyed			EvtCharDestroy;

	/// <summary>
	/// ChangeHp treats _currHP below 0.01 as dead. AddHP and AddMana clamp to the maxima, and
	/// Resurrect overwrites the maxima.
	/// </summary>
	public	float				_MaxHP;
	public	float				_currHP;
	public	float				_MaxMana;
	public	float				_currMana;

	/// <summary>
	/// When true, the meshes carry the shared X-ray material, and colour resets return to
	/// _baseColorXRay instead of the saved per-part colours.
	/// </summary>
	protected	bool			_isXRayed;

	public	TorchCharacterController.eCharState GetCharState()
	{
		return	_charState;
	}

	/// <summary>
	/// The id is stored as a signed int. In C#'s default unchecked context the casts keep the bits,
	/// so GetObjectId returns the same uint even above int.MaxValue.
	/// </summary>
	public		void			SetObjectId(uint objectId)
	{
		_objectId		= (int)objectId;
	}
	public		uint			GetObjectId()
	{
		return	(uint)_objectId;
	}
	public		void			SetObjectType(TorchRaceContext.eRaceID	objectType)
	{
		_objectType		= objectType;
	}
	public	TorchRaceContext.eRaceID	GetObjectType()
	{
		return	_objectType;
	}
	public		void			SetTeamID(TeamID	teamId)
	{
		_teamID		= teamId;
	}
	public		TeamID			GetTeamID()
	{
		return	_teamID;
	}
	/// <summary>
	/// Requires a local PC carrying TorchPCLocalController, because the result of GetComponent is
	/// used without a null check.
	/// </summary>
	public		bool			IsLocalPCTeam()
	{
		if(ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>().GetTeamID() == GetTeamID())
			return	true;

		return	false;
	}
	/// <summary>
	/// Stops every coroutine on this behaviour, including hit colour, elemental, push-back and
	/// X-ray checking. Marking the character e_Dead makes IsDeadReserved, IsTargetable and
	/// IsValidLocalAttackTarget reject it from then on.
	/// </summary>
	public		virtual	void	OnPreDestroy()
	{
		StopAllCoroutines();

		_charState	= eCharState.e_Dead;
	}

	public		Transform		GetMainTarget()
	{
		return	_mainTarget;
	}

	/// <summary>
	/// Used by Process_HitReaction and CalcResist to stop hit reactions and PVP knockback while a
	/// skill is playing.
	/// </summary>
	public		bool			IsAttackState()
	{
		return	(_charState == eCharState.e_SkillAttack_Melee
				|| _charState == eCharState.e_SkillAttack_Projectile);
	}

	public		bool			IsHitState()
	{
		return	_charState == eCharState.e_Hit_Standing || _charState == eCharState.e_Hit_Knockdowned;
	}

	public		bool			IsKnockdowned()
	{
		return	_charState == eCharState.e_Hit_Knockdowned;
	}

	/// <summary>
	/// Same test as e_Dead. ProcessHit_Simulated uses it to drop notifications for a character that
	/// is already dead.
	/// </summary>
	public		bool			IsDeadReserved()
	{
		if(_charState == eCharState.e_Dead)
			return	true;

		return	false;
	}
	public		virtual	void	OnDestoryChar(Transform deadChar)
	{
	}

	/// <summary>
	/// Hides all effect objects before the first frame, so prefab instances never start with a
	/// visible effect.
	/// </summary>
	protected virtual void	Awake()
	{
		turnOffAllInGameEffects();
	}

	/// <summary>
	/// Called from Awake and Recycle. _hitEffects must be assigned, even if empty, because it is
	/// enumerated without a null check; null entries inside it are skipped.
	/// </summary>
	protected		void			turnOffAllInGameEffects()
	{
		foreach(Transform hitEffect in _hitEffects)
		{
			if(null != hitEffect)
				hitEffect.gameObject.SetActiveRecursively(false);
		}
		ShowRageEffect(false);
		TurnOffElementalEffects();
		TurnOffPVPEffects();

		if(null != _blockEffect)
			_blockEffect.gameObject.SetActiveRecursively(false);
	}

	public		Transform		_rageModeEffect;
	/// <summary>
	/// Supports both particle APIs: legacy emitters are toggled through their emit flag, and
	/// ParticleSystems are played or stopped. Stopping only ends emission, so existing particles
	/// can finish their lifetime while the object stays active.
	/// </summary>
	protected		void		ShowRageEffect(bool bShow)
	{
		if(null == _rageModeEffect)
			return;
		ParticleEmitter[] emitters = _rageModeEffect.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter emitter in emitters)
		{
			emitter.emit = bShow;
		}
		ParticleSystem[] particleSystems = _rageModeEffect.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in particleSystems)
		{
			if(bShow)
				ps.Play();
			else
				ps.Stop();
		}
	}

	public		Transform		_elementalEffect_Ice;
	public		Transform		_elementalEffect_Fire;
	public		Transform		_elementalEffect_Poison;
	/// <summary>
	/// Deactivates the whole hierarchy of each assigned elemental effect. Null slots are skipped.
	/// </summary>
	protected		void		TurnOffElementalEffects()
	{
		if(null != _elementalEffect_Fire)
			_elementalEffect_Fire.gameObject.SetActiveRecursively(false);
		if(null != _elementalEffect_Ice)
			_elementalEffect_Ice.gameObject.SetActiveRecursively(false);
		if(null != _elementalEffect_Poison)
			_elementalEffect_Poison.gameObject.SetActiveRecursively(false);
	}

#region HITCOLOR_MEMBER
	/// <summary>
	/// Seconds between raycasts in Process_CheckXRay.
	/// </summary>
	public		float			_intervalForXRayCheck		= 0.3f;
	/// <summary>
	/// Overwritten in Start with the colour of the global X-ray material.
	/// </summary>
	protected	Color			_baseColorXRay				= Color.white;
	public		float			_criticalProb	= 0.25f;

	/// <summary>
	/// MAX_PART_CNT is a static field, so it is already 5 when this instance initializer runs, even
	/// though it is declared further down. The mesh, material and colour arrays therefore all have
	/// 5 slots.
	/// </summary>
	protected	Transform[]		_skinnedMeshes				= new Transform[MAX_PART_CNT];
	private static	int			MAX_PART_CNT				= 5;		// 액체괴물 몬스터만 파츠가 5개이고, 다른 캐릭터들은 기본적으로 파츠 개수가 3개 이하임. 다른 몬스터 중에는 파츠가 많은 것이 몇 개 있을 수 있는데 그건 파츠 하나에서 submesh를 여러개 만들어서 SkinnedMeshRenderer을 1개만 가지게끔 해결하는 것으로 진행.
	/// <summary>
	/// Time the hit colour is held. The fade back afterwards lasts half of it, so the default of
	/// 0.6 gives a 0.6 s hold and a 0.3 s fade.
	/// </summary>
	public		float			_hitColorUpdateDuration		= 0.6f;
	/// <summary>
	/// Multiplies the whole hit colour. Values above 1 produce an over-bright flash.
	/// </summary>
	public		float			_charHitColorBoost			= 1f;
	public		Color			_charHitColor;

	protected	Material[]		_skinnedMeshMaterials		= new Material[MAX_PART_CNT];
	protected	Color[]			_skinnedMeshColors			= new Color[MAX_PART_CNT];

	public		Transform[]		_hitEffects;
	/// <summary>
	/// Set by ProcessHit_Local from the hit's attribute and read by WaitForHitEffectEnd. -1 means
	/// no effect.
	/// </summary>
	protected	int				_currHitEffectIdx1			= -1;
	protected	int				_currHitEffectIdx2			= -1;

	/// <summary>
	/// Plays the standing-hit clip, or the blocked clip, on animation layer 10 over the current
	/// motion. By operator precedence the gate reads (not attacking and not reacting) or blocking,
	/// so a blocking hit passes it even during an attack. The inner !_isHitReacting test still
	/// prevents a second reaction from overlapping.
	/// </summary>
	protected		System.Collections.IEnumerator		Process_HitReaction(bool isBlocking)
	{
		bool	canHitReacting = false;
		if(false == IsAttackState() && !_isHitReacting || isBlocking)
			canHitReacting = true;

		if(canHitReacting)
		{
			if(!_isHitReacting)
			{
				_isHitReacting = true;

				// A normal hit mixes only from _hitReactionParentBone downward, so the rest of the
				// body keeps its current animation. A blocked hit drives the whole rig and
				// cross-fades faster (0.03 s instead of 0.1 s).
				AnimationState hitAnimState = animation[(isBlocking) ? _animContext.blocked_HitNormalAnim.name : _animContext.hit_standingAnim.name];
				hitAnimState.layer	= 10;
				hitAnimState.time	= 0f;
				if(false == isBlocking)
					hitAnimState.AddMixingTransform(_hitReactionParentBone);

				animation.CrossFade(hitAnimState.name, isBlocking ? 0.03f : 0.1f);

				// The flag clears halfway through the clip so a new hit can retrigger. For an 0.8
				// s clip the flag clears at 0.4 s and the coroutine ends at 0.8 s.
				yield return new WaitForSeconds(0.5f * hitAnimState.length);
				_isHitReacting = false;

				yield return new WaitForSeconds(0.5f * hitAnimState.length);
			}
		}
	}

	/// <summary>
	/// Shows the one or two hit effects selected by the _currHitEffectIdx fields, waits for the
	/// longest particle lifetime, then hides them. If both indexes are equal, the effect is shown
	/// and hidden only once.
	/// </summary>
	protected		IEnumerator	WaitForHitEffectEnd()
	{
		// An index of -1 means the hit asked for no effect. An empty _hitEffects array also skips
		// the effect, because no index would be valid.
		if(_hitEffects.Length == 0 || _currHitEffectIdx1 == -1)
			yield break;

		Transform hitEffect1 = _hitEffects[_currHitEffectIdx1];
		Transform hitEffect2 = _currHitEffectIdx2 >= 0 ? _hitEffects[_currHitEffectIdx2] : null;

		if(null == hitEffect1 && null == hitEffect2)
			yield break;

		// Lower bound for the wait. EmitHitEffect can only raise it.
		float	hitEffectDuration = 0.1f;

		if(null != hitEffect1)
		{
			hitEffect1.gameObject.SetActiveRecursively(true);
			EmitHitEffect(hitEffect1, ref hitEffectDuration);
		}
		if(null != hitEffect2 && _currHitEffectIdx1 != _currHitEffectIdx2)
		{
			hitEffect2.gameObject.SetActiveRecursively(true);
			EmitHitEffect(hitEffect2, ref hitEffectDuration);
		}

		yield return new WaitForSeconds(hitEffectDuration);

		if(null != hitEffect1)
			hitEffect1.gameObject.SetActiveRecursively(false);
		if(null != hitEffect2 && _currHitEffectIdx1 != _currHitEffectIdx2)
			hitEffect2.gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// Restarts every emitter and ParticleSystem under the effect from a cleared state, and raises
	/// hitEffectDuration to the longest maxEnergy or duration found. For example, an emitter with
	/// maxEnergy 0.6 and a system with duration 1.2 produce a 1.2 s wait.
	/// </summary>
	private	void			EmitHitEffect(Transform hitEffect, ref float hitEffectDuration)
	{
		hitEffectDuration		= Mathf.Max(0.1f, hitEffectDuration);

		ParticleEmitter[] particleEmitters = hitEffect.GetComponentsInChildren<ParticleEmitter>();
		foreach(ParticleEmitter pe in particleEmitters)
		{
			pe.ClearParticles();
			pe.Emit();
			hitEffectDuration = Mathf.Max(hitEffectDuration, pe.maxEnergy);
		}

		ParticleSystem[] particleSystems = hitEffect.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem particleSystem in particleSystems)
		{
			particleSystem.Clear();
			particleSystem.Play();
			hitEffectDuration = Mathf.Max(hitEffectDuration, particleSystem.duration);
		}
	}

	/// <summary>
	/// Flashes the body in the hit colour, holds it, fades it back over half the hold time, and
	/// then snaps to the exact resting colour. Elemental hits return at once because the elemental
	/// coroutines own the body colour while they run. _isUpdatingElementalHitColor blocks the flash
	/// for the same reason.
	/// </summary>
	protected		IEnumerator		UpdateCharHitColor(HitStatusAttr hitAttr)
	{
		float	colorUpdateDuration		= _hitColorUpdateDuration;
		Color	hitColor				= _charHitColor;

		if(null != hitAttr)
		{
			if(ElementalType.Elemental_None != hitAttr._elementalType)
				yield break;

			// A custom colour applies only when its duration exceeds 0.01, so the default of -1
			// keeps _charHitColor and _hitColorUpdateDuration.
			if(hitAttr._customHitColorDuration > 0.01f)
			{
				colorUpdateDuration		= hitAttr._customHitColorDuration;
				hitColor				= hitAttr._customHitColor;
			}
		}

		if(colorUpdateDuration < 0.01f || _isUpdatingElementalHitColor)
			yield break;

		for(int i = 0; i < _skinnedMeshes.Length; ++i)
		{
			if(null == _skinnedMeshes[i])
				continue;

			_skinnedMeshes[i].renderer.material.color = _charHitColorBoost * hitColor;
		}

		yield return new WaitForSeconds(colorUpdateDuration);

		// The fade yields before each step, so the first lerp already has a nonzero t. Color.Lerp
		// clamps t to 1, so an overshooting final frame is harmless.
		float	accumTime = 0;
		float	duration    = colorUpdateDuration * 0.5f;

		while (accumTime < duration) {
			yield return null;
			accumTime += Time.deltaTime;
			for(int i = 0; i < _skinnedMeshes.Length; ++i)
			{
				if(null == _skinnedMeshes[i])
					continue;

				// The fade target follows the current X-ray state, so the body fades to the X-ray
				// base colour while the character is occluded.
				_skinnedMeshes[i].renderer.material.color = Color.Lerp(_charHitColorBoost * hitColor, _isXRayed ? _baseColorXRay : _skinnedMeshColors[i], accumTime / duration);
			}
		}

		// Guarantees the exact resting colour even if the last fade frame stopped short of t = 1.
		ResetBodyHitColor();
	}

	/// <summary>
	/// Restores each collected part to its colour saved in CollectAllSkinnedMeshes, or to the X-ray
	/// base colour while occluded. Empty slots are skipped.
	/// </summary>
	private		void			ResetBodyHitColor()
	{
		for(int i = 0; i < _skinnedMeshes.Length; ++i)
		{
			if(null == _skinnedMeshes[i])
				continue;

			_skinnedMeshes[i].renderer.material.color = _isXRayed ? _baseColorXRay : _skinnedMeshColors[i];
		}
	}
#endregion

	/// <summary>
	/// Only attackers resolved to a PC race get a sound. The race comes from
	/// TorchPCLocalController, and in PVP a TorchPCSimulatedController overrides it. Anything else
	/// leaves the race at e_None, and nothing plays.
	/// </summary>
	protected		void			PlayHitSound(Transform attacker, int skillIndex, int multiHitIndex)
	{
		if(skillIndex == -1 || null == attacker)
			return;

		TorchRaceContext.eRaceID	attackerRace = TorchRaceContext.eRaceID.e_None;
		TorchPCLocalController attackerPC = attacker.GetComponent<TorchPCLocalController>();
		if(null != attackerPC)
		{
			attackerRace = attackerPC.GetObjectType();
		}
		if(JDConfig.Instance.IsPVP())
		{
			TorchPCSimulatedController attackerSimPC = attacker.GetComponent<TorchPCSimulatedController>();
			if(null != attackerSimPC)
			{
				attackerRace = attackerSimPC.GetObjectType();
			}
		}
		if(attackerRace != TorchRaceContext.eRaceID.e_None)
		{
			TorchPCSkillTable.Skill attackerSkill = TorchPCSkillTable.Instance.GetSkill(attackerRace, skillIndex);
			SoundData[]	hitSounds = attackerSkill._hitSounds;
			if(hitSounds.Length > 0)
			{
				// Random.Range with integers excludes its maximum, so every clip in hitSounds can
				// be picked.
				SoundData	soundToPlay = hitSounds[UnityEngine.Random.Range(0, hitSounds.Length)];
				// A volumeMultiplier of exactly 0 means a random 0.8 to 1.2 volume is used
				// instead.
				float channelScale = soundToPlay.volumeMultiplier == 0 ? UnityEngine.Random.Range(0.8f, 1.2f) : soundToPlay.volumeMultiplier;

				// Later hits of a multi-hit get quieter: index 0 or below plays at 0.7, index 1 at
				// 0.5, and later indexes at 0.3. For example, a multiplier of 1.5 on index 1 gives
				// 0.75.
				float	multiHitScale = 1f;
				if(multiHitIndex <= 0)
					multiHitScale = 0.7f;
				else if(multiHitIndex == 1)
					multiHitScale = 0.5f;
				else
					multiHitScale = 0.3f;
				PlaySound(soundToPlay.clipToPlay, multiHitScale * channelScale);
			}
		}
	}

#region HITCALC
	/// <summary>
	/// Rejects same-team attackers and dead targets. attackerController must not be null.
	/// </summary>
	public		virtual	bool	IsValidLocalAttackTarget(TorchCharacterController attackerController)
	{
		if(_teamID == attackerController.GetTeamID())
			return	false;

		if(_charState == eCharState.e_Dead)
			return	false;

		return	true;
	}

	/// <summary>
	/// Only idle and running count. e_Move_Sync is deliberately not cancelable here, even though
	/// IsMovingState includes it.
	/// </summary>
	public		bool			IsCancelableState()
	{
		if(_charState == eCharState.e_Idle || _charState == eCharState.e_Move_Running)
			return	true;

		return	false;
	}

	public		bool			IsMovingState()
	{
		if(_charState == eCharState.e_Move_Running || _charState == eCharState.e_Move_Sync)
			return	true;

		return	false;
	}

	/// <summary>
	/// The base version rejects hits only during resurrection invincibility. Derived controllers
	/// can override it to add more checks.
	/// </summary>
	public virtual bool		ProcessHit_Local_ByObj(Transform attacker, int damage, HitStatusAttr applyAttr)
	{
		if(_isResurrectInvincible)
			return	false;

		return	true;
	}

	public virtual bool		ProcessHit_Simulated_ByObj()
	{
		if(_isResurrectInvincible)
			return	false;
		
		return	true;
	}

	/// <summary>
	/// Handles a hit detected on this client. Dead or invincible targets return false. The attacker
	/// is recorded for later stun and knockback damage. A hit from a simulated PC returns true
	/// before any effect index, camera shake or damage is applied.
	/// </summary>
	public	virtual	bool	ProcessHit_Local(	Transform				attacker,
												uint					skillIndex,
												uint					comboIndex,
												uint					hitDetectIndex,
												int						damage,
												HitStatusAttr			applyAttr,
												bool					isProjectile,
												bool					isCritical,
												Vector3					skillStartPos,
												float					skillStartRotY)
	{
		if(_charState == eCharState.e_Dead)
		{
			return	false;
		}
		if(_isResurrectInvincible)
			return	false;

		_currAttacker	= attacker;

		TorchPCSimulatedController	attackerPC = null;
		if(null != attacker)
			attackerPC = attacker.GetComponent<TorchPCSimulatedController>();
		if(null != attackerPC)
		{
			return	true;
		}

		if(applyAttr != null)
		{
			// Only the upper bound is clamped, so an index past the end becomes the last effect
			// while -1 stays -1.
			_currHitEffectIdx1		= Mathf.Min(applyAttr.idxEffect1,	_hitEffects.Length-1);
			_currHitEffectIdx2		= Mathf.Min(applyAttr.idxEffect2,	_hitEffects.Length-1);
		}

		// The shake is skipped when this character is itself a simulated PC, so only hits on local
		// characters shake the camera.
		if(isCritical)
		{
			TorchPCSimulatedController pcSimulatedPC = this as TorchPCSimulatedController;
			if(null == pcSimulatedPC && null == attackerPC && null != _camController)
				_camController.ShakeCamera_iTweenPath("Critical", 0.45f);
		}

		// In offline mode this client computes the damage itself. Otherwise this method changes no
		// HP. applyAttr and its elemental context must be non-null here, because both are
		// dereferenced.
		if(Network.Instance._offlineMode)
		{
			ElementalType	hitElementalType = applyAttr._elementalType;
			if(ElementalType.Elemental_None != hitElementalType && applyAttr._elementalContext._elementalDuration < 0.01f)
			{
				TorchLogger.LogWarning("[WARNING] elemental " + hitElementalType + " is set. but duration is zero. -> normal attack!!!!!! (attacker = " + attacker.name + " , skillIndex = " + skillIndex + " )");
				hitElementalType = ElementalType.Elemental_None;
			}

			// CalcDamage can rewrite both damage and isCritical by reference. The final value is
			// then negated into an HP delta.
			CalcDamage(attacker, ref damage, ref isCritical, applyAttr);

			ChangeHp(attacker, -damage, isCritical);
		}

		return	true;
	}

	/// <summary>
	/// Applies a damage notification to this character. First it resolves which HitStatusAttr
	/// caused the hit: from the PC skill table in PVP, from the mob's attack context, or from a
	/// breakable object, with later sources overriding earlier ones. Then it changes HP, and either
	/// kills the character or plays the hit effect, trimmed by the notification's pushed and
	/// gotoHitState flags.
	/// </summary>
	public		virtual	bool		ProcessHit_Simulated(	Transform					attacker,
															Vector3						attackPos,
															uint						skillIndex,
															uint						comboIndex,
															uint						hitDetectIndex,
															obritia.Game.DamageNoti.TargetInfo	targetInfo)
	{
		Vector3	resultPos	= Network.ToVector(targetInfo.pos);
		Vector3	pushPos		= Network.ToVector(targetInfo.resultPos);

		int	resultHp		= targetInfo.hpDelta;
		bool bCritical		= targetInfo.critical;
		bool bDead			= targetInfo.dead;

		bool	isPushed	= false;

		HitStatusAttr		hitAttr			= null;

		if(_isResurrectInvincible)
			return	false;

		_currAttacker		= attacker;

		if(JDConfig.Instance.IsPVP())
		{
			TorchCharacterController	attackerController = attacker.GetComponent<TorchCharacterController>();
			if(null != attackerController && attackerController._isPC)
			{
				TorchPCSkillTable.Skill attackerSkill = TorchPCSkillTable.Instance.GetSkill(attackerController.GetObjectType(), (int)skillIndex);
				if(null == attackerSkill)
				{
					TorchLogger.LogError(string.Format("DamageNoti: not exist skill - skillIndex {0}", skillIndex));
					return	false;
				}
				// Melee skills store attributes per combo and per hit detector, so both indexes
				// are bounds-checked and an unknown one rejects the whole notification. Projectile
				// skills have a single attribute.
				if(attackerSkill._skillCategory == TorchPCSkillTable.SkillCategory.e_Melee)
				{
					if(comboIndex >= attackerSkill._meleeContext._combos.Length)
					{
						TorchLogger.LogError(string.Format("DamageNoti: not exist combo - skillIndex {0}, comboIndex {1}, hitDetectIndex {2}", skillIndex, comboIndex, hitDetectIndex));
						return	false;
					}

					TorchPCSkillTable.ComboData	combo = attackerSkill._meleeContext._combos[comboIndex];
					if(hitDetectIndex >= combo._hitDetects.Length)
					{
						TorchLogger.LogError(string.Format("DamageNoti: not exist hitDetector - skillIndex {0}, comboIndex {1}, hitDetectIndex {2}", skillIndex, comboIndex, hitDetectIndex));
						return	false;
					}

					TorchPCSkillTable.HitDetectContext	hitDetect = combo._hitDetects[hitDetectIndex];
					hitAttr				= hitDetect._applyAttr;
				}
				else
				{
					hitAttr				= attackerSkill._projContext._applyAttr;
				}

				// Zero means no elemental effect. Otherwise the scaled integer fields are decoded.
				// For example, interval10 = 5 gives 0.5 s, duration10 = 30 gives 3 + 1 = 4 s, and
				// for type 2 (ice) value100 = 60 gives a 0.6 speed factor. Other types use the
				// value unscaled.
				if(0 != targetInfo.elementalType)
				{
					hitAttr.CopyTo(_tweakedAttr);
					_tweakedAttr._elementalType				= (ElementalType)targetInfo.elementalType;
					_tweakedAttr._elementalContext._elementalAffectInterval
															= ((float)targetInfo.elementalInterval10) / 10f;
					_tweakedAttr._elementalContext._elementalDuration
															= ((float)targetInfo.elementalDuration10) / 10f + 1f;
					_tweakedAttr._isStartElemental			= true;
					if(2 == targetInfo.elementalType)
						_tweakedAttr._elementalContext._elementalAffectVal
															= ((float)targetInfo.elementalValue100) / 100f;
					else
						_tweakedAttr._elementalContext._elementalAffectVal
															= ((float)targetInfo.elementalValue100);
					// Runs before the HP change and the dead check, so the elemental effect is
					// started even for a notification that later returns false.
					SetElementalAttr(attacker, _tweakedAttr);
				}
			}
		}

		TorchMobAIController attackerMob = attacker.GetComponent<TorchMobAIController>();
		if(null != attackerMob)
		{
			TorchMobAIController.AttackContext	attackContext = attackerMob.GetAttackContextBySkillIndex(skillIndex);
			if(attackContext == null)
			{
				return	false;
			}
			// Mob melee and projectile attacks keep separate attribute lists, each indexed by
			// hitDetectIndex.
			if(attackContext.attackType == TorchMobAIController.AIAttackType.Melee)
			{
				hitAttr				= attackContext.hitDetects[hitDetectIndex].applyAttr;
			}
			else
			{
				hitAttr				= attackContext.projDetectors[hitDetectIndex].applyAttr;
			}
		}

		BgBreakableBehaviour	breakableObj = attacker.GetComponent<BgBreakableBehaviour>();
		if(null != breakableObj)
		{
			hitAttr = breakableObj._hitStatusAttr;
		}

		// Checked after the attribute lookup but before any HP change, so a duplicate notification
		// for a dead character changes nothing.
		if(IsDeadReserved())
		{
			TorchLogger.LogError(string.Format("DamageNoti: already dead - objectId : {0}, name : {1}", GetObjectId(), name));
			return	false;
		}

		ChangeHp(attacker, resultHp, bCritical);
		if(bDead)
		{
			Kill(attacker, attackPos);
		}
		else
		{
			if(null != hitAttr)
			{
				// The shared attribute is copied into the per-character _tweakedAttr only when
				// something must be removed, so skill-table data is never changed. A missing
				// pushed flag zeroes the push, and a missing gotoHitState flag clears both the hit
				// state and the knockdown.
				if(!targetInfo.pushed || !targetInfo.gotoHitState)
				{
					hitAttr.CopyTo(_tweakedAttr);
					if(!targetInfo.pushed)
					{
						_tweakedAttr.pushBackDist = 0f;
						_tweakedAttr.pushBackDuration = 0f;
					}
					if(!targetInfo.gotoHitState)
					{
						_tweakedAttr.isGotoHitState = false;
						_tweakedAttr.isKnockdowned = false;
					}
					hitAttr = _tweakedAttr;
				}

				float	hitRotation = 0f;
				// The push yaw points from the attack position toward this character's reported
				// position.
				hitRotation		= Quaternion.LookRotation(resultPos - attackPos).eulerAngles.y;

				HitEffect(attacker, (int)skillIndex, hitAttr, hitRotation, false);
			}
		}

		// The notification's resultHp is authoritative and replaces whatever ChangeHp computed
		// from the delta.
		_currHP	= targetInfo.resultHp;
		return	true;
	}
	/// <summary>
	/// Hook for derived controllers. The base class does nothing with the hit.
	/// </summary>
	public	virtual	void		HitEffect(	Transform				attacker,
											int						hitSkillIndex,
											HitStatusAttr			attr,
											float					pushRotation,
											bool					applyLocalHitResponse)
	{

	}
	/// <summary>
	/// Decides whether a hit puts the character into a hit state and whether it pushes it back,
	/// writing the answers through the ref parameters. In PVP, attacking characters resist both,
	/// but a knockdown always forces the hit state. Outside PVP, each result is taken from attr
	/// only when the attacker's priority is at least the defender's; otherwise the caller's
	/// incoming value is kept.
	/// </summary>
	public	virtual	void		CalcResist(	Transform				attacker,
											int						hitSkillIndex,
											HitStatusAttr			attr,
											ref bool				isGotoHitState,
											ref bool				isPushBack)
	{
		if(JDConfig.Instance.IsPVP())
		{
			if(true == IsAttackState())
			{
				isGotoHitState			= false;
				isPushBack				= false;
			}
			else
			{
				isGotoHitState			= attr.isGotoHitState;
				isPushBack				= attr.pushBackDist > 0.01f ? true : false;
			}

			if(attr.isKnockdowned)
				isGotoHitState			= true;

			return;
		}

		// Without an attacker or attacker controller there is nothing to compare, so attr decides
		// directly. Push needs both a positive distance and a positive duration.
		if(null == attacker)
		{
			isGotoHitState	= attr.isGotoHitState;
			isPushBack		= attr.pushBackDist > 0f && attr.pushBackDuration > 0f;

			return;
		}

		ResistPriority	defenderRP = GetResistPriority(-1);

		TorchCharacterController	attackerController = attacker.GetComponent<TorchCharacterController>();
		if(null == attackerController)
		{
			isGotoHitState	= attr.isGotoHitState;
			isPushBack		= attr.pushBackDist > 0f && attr.pushBackDuration > 0f;

			return;
		}
		ResistPriority attackerRP = attackerController.GetResistPriority(hitSkillIndex);

		// For example, attacker hit-state priority 2 against defender 3 leaves isGotoHitState as
		// the caller passed it, while push priority 3 against 3 applies a push when its duration
		// exceeds 0.01.
		if(attackerRP._hitStateResistPriority >= defenderRP._hitStateResistPriority)
		{
			isGotoHitState	= attr.isGotoHitState;
		}
		if(attackerRP._pushResistPriority >= defenderRP._pushResistPriority)
		{
			isPushBack		= (attr.pushBackDuration > 0.01f) ? true : false;
		}
	}
	/// <summary>
	/// The base version returns its input unchanged.
	/// </summary>
	public	virtual	int			CalcAttack(int		skillDamagePercOrDamage)
	{
		return	skillDamagePercOrDamage;
	}
	protected virtual	void	CalcDamage(		Transform					attacker,
												ref int						damage,
												ref bool					isCritical,
												HitStatusAttr				attr)
	{

	}
#endregion

	/// <summary>
	/// The resurrected values also become the new maxima, so later AddHP and AddMana calls clamp to
	/// them.
	/// </summary>
	public	virtual	void		Resurrect(int resultHp, int resultMp)
	{
		_charState		= eCharState.e_Idle;
		_currHP			= resultHp;
		_currMana		= resultMp;

		_MaxHP			= _currHP;
		_MaxMana		= _currMana;
	}

	/// <summary>
	/// Applies an HP delta, or an explicit resultHp when one of 0 or more is given, and shows the
	/// damage number. A character already below 0.01 HP is treated as dead and is left unchanged.
	/// </summary>
	public	virtual	void		ChangeHp(Transform	attacker, int hpDelta, bool bCritical, int resultHp = -1)
	{
		if(_currHP < 0.01f)
		{
			TorchLogger.LogWarning(string.Format("[DEBUG] cannot change hp because char {0}:{1} is dead", GetObjectId(), name));
			return;
		}

		// The amount credited to the attacker is capped at the HP actually remaining. For example,
		// 30 HP and a delta of -50 credit 30 damage and leave HP at max(0, -20) = 0.
		int	damage = Mathf.Min((int)_currHP, -hpDelta);
		if(resultHp < 0)
			_currHP = Mathf.Max(0f, _currHP + hpDelta);
		else
			_currHP = resultHp;

		// Damage numbers need the UI controller found in Start and are shown only for non-positive
		// deltas. Hits from a simulated PC are shown only in DeathMatch rooms.
		if(hpDelta <= 0 && null != _uiController)
		{
			bool	isShowDamageMine = true;

			TorchPCSimulatedController attackerSimPC = null;
			TorchPCLocalController attackerLocalPC = null;
			if(null != attacker)
			{
				attackerSimPC = attacker.GetComponent<TorchPCSimulatedController>();
				attackerLocalPC = attacker.GetComponent<TorchPCLocalController>();
			}
			if(null != attackerSimPC)
			{
				if(JDConfig.Instance._roomType == obritia.Game.RoomType.DeathMatch)
				{
					isShowDamageMine = true;			//PVP에서는 내가 맞거나 때린 것은 항상 보여야 됨.
				}
				else
				{
					isShowDamageMine = false;
				}
			}
			bool	isBlockingState = false;
			TorchPCLocalController thisLocalPC = (this as TorchPCLocalController);
			if(null != thisLocalPC)
				isBlockingState		= thisLocalPC.IsBlocking();

			// The damage total is credited to the attacker's game result only when the attacker is
			// the local PC.
			if(null != attackerLocalPC)
				attackerLocalPC._gameResult.totalDamage += damage;

			if(isShowDamageMine)
				_uiController.ShowHitDamage(transform, -hpDelta, _hitDamageColor, bCritical, isBlockingState, false);
		}
	}
	/// <summary>
	/// Only the absolute resultMp is used.
	/// </summary>
	public	virtual	void		ChangeMp(int mpDelta, int resultMp)
	{
		_currMana	= resultMp;
	}
	/// <summary>
	/// Clears the hit reaction, all speed slowdowns and the remaining ice time, and leaves X-ray
	/// mode so the normal materials return. The base version leaves _charState unchanged.
	/// </summary>
	public	virtual	void		Kill(Transform attacker, Vector3 attackPos)
	{
		_currHP						= 0;
		_isHitReacting				= false;
		_affect_SpeedModifier		= 1f;
		_moveSpeedFactor			= 1f;
		_curr_SpeedModifiedAccumTime= 0f;

		SetXRayState(false);
	}

#region ELEMENTAL
	/// <summary>
	/// Read at the start of the fire and poison coroutines. Because they clone the context, later
	/// changes here do not affect a tick loop that is already running.
	/// </summary>
	public class		ElementalAttackerContext
	{
		public int	damage;
		public HitStatusAttr attr;
	}
	/// <summary>
	/// Damage-over-time loop. After one interval the fire effect appears. Each tick turns the body
	/// red, applies damage offline through ProcessHit_Local, and restores the colours halfway
	/// through the interval. For example, an interval of 1 and a duration of 3 give ticks at about
	/// 1, 2 and 3 s.
	/// </summary>
	protected System.Collections.IEnumerator Process_Elemental_Fire()
	{
		int	damage = _elementalAttackerContext.damage;
		HitStatusAttr	attr = _elementalAttackerContext.attr;
		ElementalContext	ctx = attr._elementalContext.Clone();
		HitStatusAttr	dotDamageAttr = new HitStatusAttr();
		// The ticks use effect slots 0 and 1 and are marked as non-starting, so SetElementalAttr
		// ignores them.
		dotDamageAttr.idxEffect1					= 0;
		dotDamageAttr.idxEffect2					= 1;
		dotDamageAttr._elementalType				= attr._elementalType;
		dotDamageAttr._elementalContext				= ctx;
		dotDamageAttr._isStartElemental				= false;

		// Set before the first wait, so normal hit flashes cannot overwrite the body colour during
		// the whole effect.
		_isUpdatingElementalHitColor			= true;
		yield return new WaitForSeconds(ctx._elementalAffectInterval);
		if(null != _elementalEffect_Fire)
		{
			RepositionElementalEffect(_elementalEffect_Fire);
			_elementalEffect_Fire.gameObject.SetActiveRecursively(true);
		}

		float		accumTime = 0;
		float		currTime = 0;
		while(accumTime < ctx._elementalDuration)
		{
			for(int i = 0; i < _skinnedMeshes.Length; ++i)
			{
				if(null == _skinnedMeshes[i])
					continue;

				_skinnedMeshes[i].renderer.material.color = _elementalFireColor;
			}

			if(Network.Instance._offlineMode)
				ProcessHit_Local(null, 0, 0, 0, damage, dotDamageAttr, false, false, transform.position, 0f);

			currTime = Time.time;

			yield return new WaitForSeconds(0.5f * ctx._elementalAffectInterval);
			for(int i = 0; i < _skinnedMeshes.Length; ++i)
			{
				if(null == _skinnedMeshes[i])
					continue;

				_skinnedMeshes[i].renderer.material.color = _skinnedMeshColors[i];
			}

			yield return new WaitForSeconds(0.5f * ctx._elementalAffectInterval);

			// Elapsed time is measured with Time.time across both half-interval waits, so frame
			// overshoot counts toward the duration.
			accumTime += Time.time - currTime;
		}

		if(null != _elementalEffect_Fire)
		{
			_elementalEffect_Fire.gameObject.SetActiveRecursively(false);
		}
		_isUpdatingElementalHitColor			= false;
	}
	/// <summary>
	/// Same timing and colour pattern as the fire coroutine, using the poison colour and the poison
	/// effect.
	/// </summary>
	protected System.Collections.IEnumerator Process_Elemental_Poison()
	{
		int	damage = _elementalAttackerContext.damage;
		HitStatusAttr	attr = _elementalAttackerContext.attr;
		ElementalContext	ctx = attr._elementalContext.Clone();
		HitStatusAttr	dotDamageAttr = new HitStatusAttr();
		dotDamageAttr.idxEffect1					= 0;
		dotDamageAttr.idxEffect2					= 1;
		dotDamageAttr._elementalType				= attr._elementalType;
		dotDamageAttr._elementalContext				= ctx;
		dotDamageAttr._isStartElemental				= false;

		_isUpdatingElementalHitColor				= true;

		yield return new WaitForSeconds(ctx._elementalAffectInterval);
		if(null != _elementalEffect_Poison)
		{
			RepositionElementalEffect(_elementalEffect_Poison);
			_elementalEffect_Poison.gameObject.SetActiveRecursively(true);
		}

		float		accumTime = 0;
		float		currTime = 0;
		while(accumTime < ctx._elementalDuration)
		{
			for(int i = 0; i < _skinnedMeshes.Length; ++i)
			{
				if(null == _skinnedMeshes[i])
					continue;

				_skinnedMeshes[i].renderer.material.color = _elementalPoisonColor;
			}

			if(Network.Instance._offlineMode)
				ProcessHit_Local(null, 0, 0, 0, damage, dotDamageAttr, false, false, transform.position, 0f);

			currTime = Time.time;

			yield return new WaitForSeconds(0.5f * ctx._elementalAffectInterval);
			for(int i = 0; i < _skinnedMeshes.Length; ++i)
			{
				if(null == _skinnedMeshes[i])
					continue;

				_skinnedMeshes[i].renderer.material.color = _skinnedMeshColors[i];
			}

			yield return new WaitForSeconds(0.5f * ctx._elementalAffectInterval);

			accumTime += Time.time - currTime;
		}

		_isUpdatingElementalHitColor				= false;
		if(null != _elementalEffect_Poison)
		{
			_elementalEffect_Poison.gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// StopCoroutine by name stops only coroutines started by name, which covers fire and poison.
	/// The ice coroutine is started from an IEnumerator. Zeroing its remaining time makes its
	/// countdown drop below 0 on the next frame, and it then hides its own effect and resets speed.
	/// </summary>
	protected		void		StopAllElementalAffects()
	{
		StopCoroutine("Process_Elemental_Fire");
		StopCoroutine("Process_Elemental_Poison");
		_curr_SpeedModifiedAccumTime	= 0f;
		if(null != _elementalEffect_Fire)
			_elementalEffect_Fire.gameObject.SetActiveRecursively(false);
		if(null != _elementalEffect_Poison)
			_elementalEffect_Poison.gameObject.SetActiveRecursively(false);
		_isUpdatingElementalHitColor	= false;
		ResetBodyHitColor();
	}
	protected	ElementalAttackerContext	_elementalAttackerContext	= new ElementalAttackerContext();
	/// <summary>
	/// Starts the elemental effect described by attr. Null, none and non-starting attributes return
	/// true and do nothing. Fire and poison are stopped and restarted, so a new hit restarts their
	/// full duration. Ice goes to SetElemental_Ice.
	/// </summary>
	protected	virtual	bool			SetElementalAttr(Transform			attacker,
															HitStatusAttr		attr
															)
	{
		if(null == attr)
			return	true;

		if(ElementalType.Elemental_None == attr._elementalType)
			return	true;

		if(!attr._isStartElemental)
			return	true;

		if(attr._elementalType == ElementalType.Elemental_Ice)
		{
			SetElemental_Ice(attr);
		}
		else if(attr._elementalType == ElementalType.Elemental_Fire)
		{
			StopCoroutine("Process_Elemental_Fire");			
			StartCoroutine("Process_Elemental_Fire");
		}
		else if(attr._elementalType == ElementalType.Elemental_Poison)
		{
			StopCoroutine("Process_Elemental_Poison");			
			StartCoroutine("Process_Elemental_Poison");
		}
		else
		{
			TorchLogger.LogWarning("invalid elemental type: " + attr.ToString());
			return	false;
		}
		return	true;
	}

	protected TorchItemDef.ItemData.OptionName _currWeaponElementalOption;
	public void SetWeaponElementalOption(TorchItemDef.ItemData.OptionName elementalOption)
	{
		_currWeaponElementalOption = elementalOption;
	}

	/// <summary>
	/// Speed multiplier, where 1 is normal. Kill, Recycle and ResetSpeedModifier all restore it.
	/// </summary>
	protected	float		_affect_SpeedModifier	= 1f;
	protected	float		_moveSpeedFactor		= 1f;
	/// <summary>
	/// Remaining ice time, counted down by Process_Elemental_Ice. A positive value means an ice
	/// coroutine is running.
	/// </summary>
	protected	float		_curr_SpeedModifiedAccumTime;
	/// <summary>
	/// In PVP slows are floored at 0.7. For example, 0.4 becomes 0.7 in PVP and stays 0.4
	/// elsewhere.
	/// </summary>
	public		void		SetSpeedModifier(float val)
	{
		if(JDConfig.Instance.IsPVP() && val < 0.7f)
			val = 0.7f;

		_affect_SpeedModifier	= val;
	}
	public		void		ResetSpeedModifier()
	{
		_affect_SpeedModifier = 1f;
		if(_charState == eCharState.e_Move_Running)
		{
			animation[_animContext.runAnim.name].speed				= _animContext.runAnimPlayRate;
		}
	}
	/// <summary>
	/// The modifier is updated on every ice hit. If ice is already active, only the remaining time
	/// is refreshed, so a second coroutine is never started.
	/// </summary>
	public	virtual	void	SetElemental_Ice(HitStatusAttr attr)
	{
		SetSpeedModifier(attr._elementalContext._elementalAffectVal);

		if(_curr_SpeedModifiedAccumTime > 0f)
		{
			_curr_SpeedModifiedAccumTime		= attr._elementalContext._elementalDuration;
			return;
		}

		StartCoroutine(Process_Elemental_Ice(attr));
	}

	/// <summary>
	/// Places the effect along local X by how many other elemental effects are active: 0.3 with
	/// none, -0.3 with one and 0.9 with two, so simultaneous effects do not overlap. The effect
	/// itself is excluded from the count.
	/// </summary>
	protected void					RepositionElementalEffect(Transform		elementalEffect)
	{
		if(null == elementalEffect)
			return;

		int	numOfTypeMixing = 0;
		if(null != _elementalEffect_Ice	&& _elementalEffect_Ice.gameObject.active	&& _elementalEffect_Ice != elementalEffect)
		{
			++numOfTypeMixing;
		}
		if(null != _elementalEffect_Fire	&& _elementalEffect_Fire.gameObject.active	&& _elementalEffect_Fire != elementalEffect)
		{
			++numOfTypeMixing;
		}
		if(null != _elementalEffect_Poison	&& _elementalEffect_Poison.gameObject.active	&& _elementalEffect_Poison != elementalEffect)
		{
			++numOfTypeMixing;
		}

		Vector3	localPosition = elementalEffect.localPosition;
		if(numOfTypeMixing == 0)
			localPosition.x = 0.3f;
		else if(numOfTypeMixing == 1)
			localPosition.x = -0.3f;
		else if(numOfTypeMixing == 2)
			localPosition.x = 0.9f;
		elementalEffect.localPosition = localPosition;
	}
	/// <summary>
	/// Tints the body ice-coloured and holds it while _curr_SpeedModifiedAccumTime counts down. The
	/// loop runs while the value is 0 or more, so zeroing it ends the effect on the next frame.
	/// Afterwards the effect, colours and speed are restored.
	/// </summary>
	protected System.Collections.IEnumerator Process_Elemental_Ice(HitStatusAttr attr)
	{
		if(null != _elementalEffect_Ice)
		{
			RepositionElementalEffect(_elementalEffect_Ice);
			_elementalEffect_Ice.gameObject.SetActiveRecursively(true);
		}

		_isUpdatingElementalHitColor			= true;

		for(int i = 0; i < _skinnedMeshes.Length; ++i)
		{
			if(null == _skinnedMeshes[i])
				continue;

			_skinnedMeshes[i].renderer.material.color = _elementalIceColor;
		}

		_curr_SpeedModifiedAccumTime	= attr._elementalContext._elementalDuration;
		while(_curr_SpeedModifiedAccumTime >= 0f)
		{
			yield return	null;
			_curr_SpeedModifiedAccumTime	-= Time.deltaTime;
		}

		if(null != _elementalEffect_Ice)
		{
			_elementalEffect_Ice.gameObject.SetActiveRecursively(false);
		}

		_isUpdatingElementalHitColor			= false;

		for(int i = 0; i < _skinnedMeshes.Length; ++i)
		{
			if(null == _skinnedMeshes[i])
				continue;

			_skinnedMeshes[i].renderer.material.color = _skinnedMeshColors[i];
		}

		ResetSpeedModifier();
	}

	/// <summary>
	/// While true, UpdateCharHitColor skips its flash so the elemental colours stay visible.
	/// </summary>
	protected		bool			_isUpdatingElementalHitColor;

	protected static Color			_elementalFireColor		= Color.red;
	/// <summary>
	/// Component values are given on the 0 to 255 scale and divided down to Unity's 0 to 1 range.
	/// </summary>
	protected static Color			_elementalIceColor		= new Color(135f/255f, 241f/255f, 1f);
	protected static Color			_elementalPoisonColor	= new Color(104f/255f, 162f/255f, 68f/255f);
#endregion

	/// <summary>
	/// An hp of 0 means both HP and mana start full. Non-zero values are clamped to the maxima.
	/// _prevPos is reset to the current position.
	/// </summary>
	public void InitStatus(uint hp, uint mp)
	{
		if(hp == 0)
		{
			hp	= (uint)_MaxHP;
			mp	= (uint)_MaxMana;
		}
		_currHP		= Mathf.Min(hp, _MaxHP);				// 서버에서 0으로 들어오기도 하나 봄.
		_currMana	= Mathf.Min(mp, _MaxMana);			// 서버에서 0으로 들어오기도 하나 봄.

		_prevPos	= transform.position;
	}

	/// <summary>
	/// Returns an instance to its initial state. StopAllCoroutines runs before the flags are reset,
	/// so no running coroutine can set them again afterwards. The X-ray check is restarted by name
	/// because the stop also ended it.
	/// </summary>
	public	virtual	void	Recycle()
	{
		_charState		= eCharState.e_Idle;

		StopAllCoroutines();

		animation.Stop();
		for(int i = 0; i < _skinnedMeshes.Length; ++i)
		{
			if(null == _skinnedMeshes[i])
				continue;

			_skinnedMeshes[i].renderer.material.color = _skinnedMeshColors[i];
		}

		turnOffAllInGameEffects();
		_isHitReacting					= false;
		_isPushedByHit					= false;
		_pushBackList.Clear();
		_isResurrectInvincible			= false;
		_isUpdatingElementalHitColor	= false;
		_curr_SpeedModifiedAccumTime	= 0f;
		_affect_SpeedModifier			= 1f;

		StartCoroutine("Process_CheckXRay");
	}

	protected		void			PlaySound(AudioClip sound, float volumeScale)
	{
		if(null == sound)
			return;

		// Pitch varies randomly by up to 2% so repeated sounds do not sound identical.
		AudioManager.Instance.Play3DSound(sound, transform.position, volumeScale, /*pitch*/UnityEngine.Random.Range(0.98f, 1.02f), /*delay*/0f);
	}

	/// <summary>
	/// Clamps only at the maximum.
	/// </summary>
	public	virtual	void	AddHP(float hp)
	{
		_currHP = Mathf.Min(_currHP + hp, _MaxHP);
	}
	public	virtual	void	AddMana(float mana)
	{
		_currMana = Mathf.Min(_currMana + mana, _MaxMana);
	}
	public	virtual	void	Update_ItemUI(TorchItemDef.ItemType	itemId, int	itemCount, bool isUsed)
	{
	}

#region KnockState
	/// <summary>
	/// Returns a copy, so callers cannot change _resistPriority. The base version ignores the skill
	/// index.
	/// </summary>
	public	virtual	ResistPriority	GetResistPriority(int	hitSkillIndex)
	{
		return	new ResistPriority(_resistPriority._hitStateResistPriority, _resistPriority._pushResistPriority);
	}
	public	ResistPriority		_resistPriority;
#endregion

	/// <summary>
	/// While the flag is set, every ProcessHit method returns false. The body alternates between
	/// boosted white and the base colour every 0.1 s, so a duration of 1 gives 10 steps, 5 of them
	/// white, and then the colours are reset.
	/// </summary>
	protected	System.Collections.IEnumerator	Process_ResurrectInvincible(float	duration)
	{
		_isResurrectInvincible		= true;

		float	accumTime		= 0f;
		float	flickerInterval	= 0.1f;
		Color	colorWhite		= Color.white;
		bool	isFlickering	= true;

		for(;accumTime < duration;)
		{
			for(int i = 0; i < _skinnedMeshes.Length; ++i)
			{
				if(null == _skinnedMeshes[i])
					continue;

				_skinnedMeshes[i].renderer.material.color = isFlickering ? _charHitColorBoost * colorWhite : _skinnedMeshColors[i];
			}

			yield return	new WaitForSeconds(flickerInterval);

			accumTime		+= flickerInterval;
			isFlickering	= !isFlickering;
		}

		ResetBodyHitColor();

		_isResurrectInvincible		= false;
	}
	protected	bool			_isResurrectInvincible;

	//----------------------------------------------------------------------
#region PUSH_BACK_MEMBER
	public class PushBackContext
	{
		public	uint			_attackerObjectId;
		public	float			_pushRotation;
		public	float			_pushDist;
		public	float			_pushDuration;
		public	Vector3			_pushDirection;
		
		public	float			_accumTime;
		public	Vector3			_pushAmount;
	
		public	PushBackContext(uint attackerId, float pushRotation, float pushDist, float pushDuration, Transform mob)
		{
			_attackerObjectId				= attackerId;

			_pushRotation					= pushRotation;
			_pushDist						= pushDist;
			_pushDuration					= pushDuration;

			_pushDirection					= Quaternion.AngleAxis(_pushRotation, Vector3.up) * Vector3.forward;
			_pushDirection.y				= 0;

			_pushAmount						= pushDist * Vector3.forward;
		}
	}

	/// <summary>
	/// Keys must be boxed uint values, because Process_PushByHit casts them back to uint and
	/// removes them with a boxed uint.
	/// </summary>
	public				System.Collections.Hashtable		_pushBackList	= new System.Collections.Hashtable();
#endregion

	protected			bool			_isPushedByHit;
	protected			bool			_isPushResistTarget;

	/// <summary>
	/// Set by both ProcessHit methods.
	/// </summary>
	protected			Transform		_currAttacker;			//pc, mob, obj에서 스턴, 넉백 효과 나올때 데미지 계산 함수 인자로 쓰려고 저장

	public	Transform				_charShadow;
	public	Transform				_hitReactionParentBone;
	protected	bool				_isHitReacting;
	public	float					_footStepTime_Left;
	public	float					_footStepTime_Right;
	public	AudioClip[]				_footStepSounds;

	public	Transform[]				_clothParts;

	public	Transform				_blockEffect;

	/// <summary>
	/// Runs all queued pushes together, one instance at a time, guarded by _isPushedByHit. Each
	/// frame adds every active push's eased progress since the last frame, and expired pushes are
	/// removed. The body stops at the first obstacle, and its height is snapped to the floor. The
	/// loop ends when the list is empty or a collision occurs.
	/// </summary>
	protected		System.Collections.IEnumerator	Process_PushByHit(Transform attacker)
	{
		if(_isPushedByHit)
			yield break;

		_isPushedByHit				= true;

		float accumTime = 0;
		Vector3 originalPos			= transform.position;
		Vector3 newPos				= transform.position;
		bool isCollide				= false;
		bool localPush				= false;
		while(_pushBackList.Count > 0)
		{
			yield return null;
			float	deltaTime = Time.deltaTime;

			newPos					= transform.position;

			System.Collections.Generic.List<uint>	removeList = new System.Collections.Generic.List<uint>();
			foreach(System.Collections.DictionaryEntry entry in _pushBackList)
			{
				PushBackContext	context = (PushBackContext)entry.Value;

				if(ObjectManager.Instance.IsLocalPC(context._attackerObjectId))
					localPush = true;

				if(context._accumTime < context._pushDuration)
				{
					// Moving by the difference of consecutive eased values means the per-frame
					// steps add up to the eased curve over the whole push, independent of frame
					// rate.
					float	easeBefore	= TorchEaseFunctions.easeOutQuad(0f, 1f, context._accumTime / context._pushDuration);
					context._accumTime	+= deltaTime;
					float	easeAfter	= TorchEaseFunctions.easeOutQuad(0f, 1f, context._accumTime / context._pushDuration);

					Quaternion lookRotation = Quaternion.Euler(0f, context._pushRotation, 0f);
					newPos	+= lookRotation * ((easeAfter - easeBefore) * context._pushAmount);

					// Only the local PC reports its push to the server. accumTime is passed by
					// reference, with false while the push is running and true once an entry
					// finishes.
					if(GetObjectId() == ObjectManager.Instance.GetLocalPCObjectId())
					{
						accumTime	+= deltaTime;

						TorchPCLocalController localController = this as TorchPCLocalController;
						if(localController)
							localController.SendPushSyncToServer(ref accumTime, false);
					}
				}
				else
				{
					removeList.Add((uint)entry.Key);
					if(GetObjectId() == ObjectManager.Instance.GetLocalPCObjectId() && accumTime > 0.01f)
					{
						TorchPCLocalController localController = this as TorchPCLocalController;
						if(localController)
							localController.SendPushSyncToServer(ref accumTime, true);
					}
				}
			}

			foreach(uint objectId in removeList)
			{
				_pushBackList.Remove((object)objectId);
			}
			removeList.Clear();

			Vector3 moveDir = newPos - transform.position;

			// PCs additionally collide with a layer reserved for them, so pushes cannot carry a PC
			// through the objects on that layer.
			int	collisionLayerMask = bgObjLayerMask | bgVerticalCollisionLayerMask | bgDynamicObstacleLayerMask;
			if(_isPC)
				collisionLayerMask |= pcCheckVerticalCollisionLayerMask;

			RaycastHit	hit;
			// The ray starts 0.1 above the feet and reaches past the step by the collider's half
			// depth along Z, so the body stops before touching the obstacle. A hit ends every push
			// at once.
			if(Physics.Raycast(transform.position + 0.1f * Vector3.up,
						moveDir, out hit,
						moveDir.magnitude + transform.collider.bounds.extents.z,
						collisionLayerMask)
				)
			{
				isCollide = true;
				break;
			}

			_prevPos = transform.position;
			transform.position = newPos;

			// If no floor is found within the GetFloor range, the pushed height is kept.
			if(GetFloor(out hit))
			{
				_floorConfirmationPos.x	= transform.position.x;
				_floorConfirmationPos.y	= hit.point.y;
				_floorConfirmationPos.z	= transform.position.z;

				transform.position		= _floorConfirmationPos;
			}
		}

		// Pushes left over after a collision are discarded.
		_pushBackList.Clear();

		// A push caused by the local PC that ended in a collision sends the corrected position
		// online.
		if(localPush && isCollide && !Network.Instance._offlineMode)
		{
			Network.Instance.SendSyncPosRotReq(GetObjectId(), transform.position, transform.rotation);
		}

		ClearSyncMove();

		_isPushedByHit				= false;
		if(_pushBackList.Count > 0)
		{
			StartCoroutine(Process_PushByHit(attacker));
		}
	}
	/// <summary>
	/// Hook called after every push. The base version does nothing.
	/// </summary>
	protected	virtual	void		ClearSyncMove()
	{
	}

	/// <summary>
	/// Removes any current weapon elemental effect and spawns a new one for the type on each
	/// assigned weapon, 3.6 units up the weapon's local Y axis. The particle renderer is disabled
	/// first because Destroy takes effect only after the current frame.
	/// </summary>
	public		void				DisplayWeaponElemental(ElementalType elementalType, bool needToScaleUp)
	{
		if(null != _leftWeaponElemental)
		{
			ParticleRenderer	pr = _leftWeaponElemental.GetComponent<ParticleRenderer>();
			if(null != pr)
			{
				pr.enabled = false;
			}
			Destroy(_leftWeaponElemental.gameObject);
		}
		if(null != _rightWeaponElemental)
		{
			ParticleRenderer	pr = _rightWeaponElemental.GetComponent<ParticleRenderer>();
			if(null != pr)
			{
				pr.enabled = false;
			}
			Destroy(_rightWeaponElemental.gameObject);
		}

		// Elemental_None only clears the effect.
		if(ElementalType.Elemental_None == elementalType)
			return;

		Transform	prefabElemental = null;
		if(elementalType == ElementalType.Elemental_Fire)
		{
			prefabElemental = needToScaleUp ? TorchGlobalPrefabs.Instance._swordElemental_Fire_ScaleUp : TorchGlobalPrefabs.Instance._swordElemental_Fire;
		}
		else if(elementalType == ElementalType.Elemental_Ice)
		{
			prefabElemental = needToScaleUp ? TorchGlobalPrefabs.Instance._swordElemental_Ice_ScaleUp : TorchGlobalPrefabs.Instance._swordElemental_Ice;
		}
		else if(elementalType == ElementalType.Elemental_Poison)
		{
			prefabElemental = needToScaleUp ? TorchGlobalPrefabs.Instance._swordElemental_Poison_ScaleUp : TorchGlobalPrefabs.Instance._swordElemental_Poison;
		}	

		if(null != _leftWeapon)
		{
			_leftWeaponElemental		= Instantiate(prefabElemental, _leftWeapon.position, _leftWeapon.rotation) as Transform;
			_leftWeaponElemental.parent	= _leftWeapon;
			_leftWeaponElemental.localPosition	= 3.6f * Vector3.up;
		}
		if(null != _rightWeapon)
		{
			_rightWeaponElemental		= Instantiate(prefabElemental, _rightWeapon.position, _rightWeapon.rotation) as Transform;
			_rightWeaponElemental.parent = _rightWeapon;
			_rightWeaponElemental.localPosition = 3.6f * Vector3.up;
		}
	}
	protected	Transform			_leftWeaponElemental;
	protected	Transform			_rightWeaponElemental;

	public	virtual	void		UseItem(TorchItemDef.ItemData	itemData, float	elapsedTime)
	{

	}

	public	virtual	void		ShowWeaponEffect(bool isInvenOrShop)
	{

	}

	/// <summary>
	/// Stops the X-ray check when one of the two listed scenes loads.
	/// </summary>
	private	void				OnLevelWasLoaded(int	level)
	{
		if(Application.loadedLevelName == "JawDropper_Menu" || Application.loadedLevelName == "JawDropper_Start")
		{
			StopCoroutine("Process_CheckXRay");
		}
	}

	/// <summary>
	/// Runs until it is stopped. A ray from the main camera to the collider centre against the
	/// X-ray layer decides occlusion. SetXRayState ignores repeated values, so materials change
	/// only on transitions.
	/// </summary>
	private	IEnumerator			Process_CheckXRay()
	{
		for(;;)
		{
			Vector3		dirVec	= this.transform.collider.bounds.center - Camera.mainCamera.transform.position;
			if(Physics.Raycast(Camera.mainCamera.transform.position, dirVec, dirVec.magnitude, bgXRayCollisionLayerMask))
			{
				SetXRayState(true);
			}
			else
			{
				SetXRayState(false);
			}

			yield return new WaitForSeconds(_intervalForXRayCheck);
		}
	}

	/// <summary>
	/// Swaps the mesh and weapon materials to the shared X-ray material, or back to the saved
	/// per-part materials and _weaponMat. Every assigned weapon needs a MeshRenderer in its
	/// hierarchy, because the result is used unchecked.
	/// </summary>
	protected void				SetXRayState(bool	isOcculded)
	{
		if(_isXRayed == isOcculded)
		{
			return;
		}

		_isXRayed		= isOcculded;

		if(_isXRayed)
		{
			for(int i = 0; i < _skinnedMeshes.Length; ++i)
			{
				if(null == _skinnedMeshes[i])
					continue;

				_skinnedMeshes[i].renderer.material = TorchGlobalPrefabs.Instance._xRayMat;
			}

			if(null != _leftWeapon)
			{
				MeshRenderer	mr = _leftWeapon.GetComponentInChildren<MeshRenderer>();
				mr.material		   = TorchGlobalPrefabs.Instance._xRayMat;
			}
			if(null != _rightWeapon)
			{
				MeshRenderer	mr = _rightWeapon.GetComponentInChildren<MeshRenderer>();
				mr.material		   = TorchGlobalPrefabs.Instance._xRayMat;
			}
		}
		else
		{
			for(int i = 0; i < _skinnedMeshes.Length; ++i)
			{
				if(null == _skinnedMeshes[i])
					continue;

				_skinnedMeshes[i].renderer.material = _skinnedMeshMaterials[i];
			}
			// Restoring the materials does not restore the colours, so the saved colours are
			// reapplied.
			ResetBodyHitColor();

			if(null != _leftWeapon)
			{
				MeshRenderer	mr = _leftWeapon.GetComponentInChildren<MeshRenderer>();
				mr.material		   = _weaponMat;
			}
			if(null != _rightWeapon)
			{
				MeshRenderer	mr = _rightWeapon.GetComponentInChildren<MeshRenderer>();
				mr.material		   = _weaponMat;
			}
		}
	}

	/// <summary>
	/// Sets the weapon shader's colour, rim colour and rim power from the grade (0 to 3) and
	/// enchant level. Levels 1 and 2 have their own rim power, and any higher level shares the
	/// third. For example, grade 1 at level 5 uses rim power 0.1. Level 0 or an unknown grade
	/// returns without touching the materials.
	/// </summary>
	public		void		DisplayWeaponEnchant(int itemGrade, int enchantLevel)
	{
		if(enchantLevel == 0)
			return;

		Color	weaponColor = Color.white;
		Color	rimColor	= Color.black;
		float	rimPower	= 1f;

		if(itemGrade == 0)
		{
			weaponColor		= new Color(171/255.0f,   1f,   220/255.0f);
			rimColor		= new Color(  0/255.0f, 158/255.0f,  59/255.0f);

			if(enchantLevel == 1)
				rimPower	= 2f;
			else if(enchantLevel == 2)
				rimPower	= 1f;
			else
				rimPower	= 0.5f;
		}
		else if(itemGrade == 1)
		{
			weaponColor		= new Color(112/255.0f, 135/255.0f,   1f);
			rimColor		= new Color( 34/255.0f,   0/255.0f, 158/255.0f);

			if(enchantLevel == 1)
				rimPower	= 2f;
			else if(enchantLevel == 2)
				rimPower	= 0.4f;
			else
				rimPower	= 0.1f;
		}
		else if(itemGrade == 2)
		{
			weaponColor		= new Color(252/255.0f,   1f,   139/255.0f);
			rimColor		= new Color(179/255.0f, 179/255.0f,   0/255.0f);

			if(enchantLevel == 1)
				rimPower	= 2f;
			else if(enchantLevel == 2)
				rimPower	= 1f;
			else
				rimPower	= 0.6f;
		}
		else if(itemGrade == 3)
		{
			weaponColor		= new Color(255/255.0f, 214/255.0f, 211/255.0f);
			rimColor		= new Color(255/255.0f,  87/255.0f,  76/255.0f);

			if(enchantLevel == 1)
				rimPower	= 4f;
			else if(enchantLevel == 2)
				rimPower	= 2f;
			else
				rimPower	= 1f;
		}
		else
			return;

		if(null != _leftWeapon)
		{
			MeshRenderer	mr = _leftWeapon.GetComponentInChildren<MeshRenderer>();
			mr.material.SetColor("_Color", weaponColor);
			mr.material.SetColor("_RimColor", rimColor);
			mr.material.SetFloat("_RimPower", rimPower);
		}
		if(null != _rightWeapon)
		{
			MeshRenderer	mr = _rightWeapon.GetComponentInChildren<MeshRenderer>();
			mr.material.SetColor("_Color", weaponColor);
			mr.material.SetColor("_RimColor", rimColor);
			mr.material.SetFloat("_RimPower", rimPower);
		}
	}

	/// <summary>
	/// Scratch attribute reused by every ProcessHit_Simulated call, so shared attributes are never
	/// changed. Its contents are valid only until the next call.
	/// </summary>
	[HideInInspector]
	public	HitStatusAttr	_tweakedAttr = new HitStatusAttr();

	/// <summary>
	/// Destroys only the first tagged object parented directly to this transform. Other matches are
	/// left alone.
	/// </summary>
	protected		void		DestroySkillEffect()
	{
		GameObject[]	skillEffects = GameObject.FindGameObjectsWithTag("skillEffect");
		foreach(GameObject skillEffect in skillEffects)
		{
			if(skillEffect.transform.parent == transform)
			{
				Destroy(skillEffect, 0f);
				break;
			}
		}
	}

	public		Transform		_pvpEffect_PowerUp;
	public		Transform		_pvpEffect_DefenseUp;
	public		Transform		_pvpEffect_CoolTimeDown;

	private		void			TurnOffPVPEffects()
	{
		if(null != _pvpEffect_PowerUp)
			_pvpEffect_PowerUp.gameObject.SetActiveRecursively(false);
		if(null != _pvpEffect_DefenseUp)
			_pvpEffect_DefenseUp.gameObject.SetActiveRecursively(false);
		if(null != _pvpEffect_CoolTimeDown)
			_pvpEffect_CoolTimeDown.gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// Showing an effect activates it and restarts its particle systems from a cleared state.
	/// Hiding it only deactivates it.
	/// </summary>
	public		void			Show_PVPEffect(PVPEffectIndex	effectIdx, bool bShow)
	{
		Transform	targetEffect = null;

		if(effectIdx == PVPEffectIndex.e_PowerUp)
			targetEffect = _pvpEffect_PowerUp;
		else if(effectIdx == PVPEffectIndex.e_DefenseUp)
			targetEffect = _pvpEffect_DefenseUp;
		else if(effectIdx == PVPEffectIndex.e_CoolTimeDown)
			targetEffect = _pvpEffect_CoolTimeDown;

		if(null != targetEffect)
		{
			targetEffect.gameObject.SetActiveRecursively(bShow);
			if(bShow)
			{
				ParticleSystem []	uianim = targetEffect.GetComponentsInChildren<ParticleSystem>();
				foreach(ParticleSystem	pe in uianim)
				{
					pe.Clear(true);
					pe.Play();
				}
			}
		}
	}

	/// <summary>
	/// Stores up to MAX_PART_CNT skinned renderers in hierarchy order, each with its instanced
	/// material and starting colour. These are what every colour reset returns to. Extra renderers
	/// are ignored, and slots left unfilled stay null and are skipped.
	/// </summary>
	public		virtual	void	CollectAllSkinnedMeshes()
	{
		SkinnedMeshRenderer[]	skinnedMeshRenderers = transform.GetComponentsInChildren<SkinnedMeshRenderer>();
		int	smrNum = 0;
		foreach(SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRenderers)
		{
			if(smrNum == MAX_PART_CNT)
				break;

			_skinnedMeshes[smrNum] = skinnedMeshRenderer.transform;

			_skinnedMeshMaterials[smrNum]	= _skinnedMeshes[smrNum].renderer.material;
			_skinnedMeshColors[smrNum]		= _skinnedMeshes[smrNum].renderer.material.color;

			++smrNum;
		}
	}
	/// <summary>
	/// Unlike CollectAllSkinnedMeshes, this touches every skinned renderer, with no part limit.
	/// </summary>
	protected		void		showAllSkinnedMeshes(bool isShow)
	{
		SkinnedMeshRenderer[]	skinnedMeshRenderers = transform.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRenderers)
		{
			skinnedMeshRenderer.enabled = isShow;
		}
	}

	public	static	int		TransparentFXLayer		= 1;						// Builtin-layer, Not-Sticky-Layer(make shilhouette effect or ignore any raycast)
	public	static	int		charPCLayer				= 8;						// User-definable-layer, A pure PC collider-layer.
	public	static	int		weaponLayer				= 9;						// User-definable-layer
	public	static	int		charMobLayer			= 13;						// User-definable-layer
	public	static	int		charInteractiveObjLayer	= 20;						// User-definable-layer
	public	static	int		bgLayer					= 10;						// User-definable-layer
	public	static	int		uiInteractiveLayer		= 11;						// User-definable-layer.
	public	static	int		spawnLayer				= 14;						// User-definable-layer
	public	static	int		bgObjLayer				= 16;						// User-definable-layer
	public	static	int		bgVericalCollisionLayer	= 17;						// User-definable-layer
	public	static	int		uiStaticLayer			= 18;						// User-definable-layer
	public	static	int		bgFarPlaneLayer			= 21;						// User-definable-layer
	public	static	int		bgDynamicObstacleLayer	= 22;						// User-definable-layer 
	public	static	int		bgXRayCollisionLayer	= 23;						// User-definable-layer
	public	static	int		pcCheckVerticalCollisionLayer	= 24;				// User-definable-layer

	/// <summary>
	/// Each mask is computed once from the layer numbers during static initialization. Changing a
	/// layer field later does not update its mask.
	/// </summary>
	public	static	int		TransparentFXLayerMask	= 1 << TransparentFXLayer;	// raycast
	public	static	int		charPCLayerMask			= 1 << charPCLayer;			// raycast
	public	static	int		weaponLayerMask			= 1 << weaponLayer;			// toon(item)
	public	static	int		charMobLayerMask		= 1 << charMobLayer;		// toon
	public	static	int		charInteractiveObjLayerMask		= 1 << charInteractiveObjLayer;
	/// <summary>
	/// For example, bits 8, 13 and 20 give 256 + 8192 + 1048576 = 1057024.
	/// </summary>
	public	static	int		charLayerMask			= charPCLayerMask | charMobLayerMask | charInteractiveObjLayerMask;
	public	static	int		bgLayerMask				= 1 << bgLayer;				// standard(environment)
	public	static	int		uiInteractiveLayerMask	= 1 << uiInteractiveLayer;	// raycast
	public	static	int		uiStaticLayerMask		= 1 << uiStaticLayer;		// raycast
	public	static	int		uiLayerMask				= uiInteractiveLayerMask | uiStaticLayerMask;
	public	static	int		spawnLayerMask			= 1 << spawnLayer;			// not used
	public	static	int		bgObjLayerMask			= 1 << bgObjLayer;			// standard
	public	static	int		bgVerticalCollisionLayerMask	= 1 << bgVericalCollisionLayer;	// standard
	public	static	int		bgFarPlaneLayerMask		= 1 << bgFarPlaneLayer;		// standard
	public	static	int		bgDynamicObstacleLayerMask	= 1 << bgDynamicObstacleLayer;	// standard(animated obstacle for soft body collision like gate)
	public	static	int		bgXRayCollisionLayerMask	= 1 << bgXRayCollisionLayer;	// standard
	public	static	int		pcCheckVerticalCollisionLayerMask	= 1 << pcCheckVerticalCollisionLayer;	// standard(for preventing PC goes beyond breakable object)

	/// <summary>
	/// A volumeMultiplier of 0 makes PlayHitSound pick a random volume between 0.8 and 1.2.
	/// </summary>
	[System.Serializable]
	public class SoundData
	{
		public	AudioClip		clipToPlay;
		public	float			playTime;
		public	float			volumeMultiplier;
		public	float			offsetTime;
	}

	[System.Serializable]
	public class RadialBlurEvent
	{
		public	float			startTime;
		public	float			duration;
		public	Vector3			centerOffset;
		public	float			sampleDist;
	}

	public	Transform					_leftWeaponSocket;
	public	Transform					_rightWeaponSocket;

	public	Transform					_leftWeapon;
	public	Transform					_rightWeapon;
	public	Material					_weaponMat;

	protected	Vector3					_floorConfirmationPos		= Vector3.zero;
	protected	Vector3					_prevPos					= Vector3.zero;

	/// <summary>
	/// Set by ReserveHit_Local and cleared by ApplyDamage_Local or CancelReserveHit_Local. While
	/// _hitDamage is -1, no damage has arrived yet.
	/// </summary>
	protected	bool					_bLocalHitReserved;
	protected	int						_hitDamage;
	public	Color					_hitDamageColor;

	protected	UIRootController		_uiController			= null;

	public		int			GetHitDamage()
	{
		return	_hitDamage;
	}

	public		void		ReserveHit_Local()
	{
		_bLocalHitReserved		= true;
		_hitDamage				= -1;
	}
	 
	public		void		CancelReserveHit_Local()
	{
		_bLocalHitReserved		= false;
		_hitDamage				= -1;
	}

	public	virtual	void	ApplyDamage_Local(int damage, bool bDead)
	{
		_bLocalHitReserved		= false;
		_hitDamage				= damage;
	}

	/// <summary>
	/// Only the run clip's weight is cleared.
	/// </summary>
	protected		void		ZeroOutMoveAnimWeights()
	{
		animation[_animContext.runAnim.name].weight = 0f;
	}

	/// <summary>
	/// Called by the run-clip events added in Start, with index 0 for the left foot and 1 for the
	/// right. The modulo keeps any index inside the array. For example, index 1 with 3 sounds plays
	/// sound 1 at half volume, and only in a moving state.
	/// </summary>
	protected	virtual	void	OnFootStepEvt(int	footIndex)
	{
		if(IsMovingState() && _footStepSounds.Length > 0)
		{
			PlaySound(_footStepSounds[footIndex % _footStepSounds.Length], 0.5f);
		}
	}

	public	bool				GetFloor(out RaycastHit hit)
	{
		return	GetFloor(transform.position, out hit);
	}
	/// <summary>
	/// The ray starts 3 units above pos and reaches 5 down, so it finds ground between 3 above and
	/// 2 below.
	/// </summary>
	protected	bool			GetFloor(Vector3 pos, out RaycastHit hit)
	{
		return	Physics.Raycast(pos + 3 * Vector3.up, Vector3.down, out hit, 5, TorchCharacterController.bgLayerMask);
	}

	/// <summary>
	/// Uses a much longer ray, reaching 100 units above and below, for placement when the character
	/// may be far from the ground.
	/// </summary>
	public		bool			SetOnFloor()
	{
		RaycastHit	hit;
		if(Physics.Raycast(transform.position + 100 * Vector3.up, Vector3.down, out hit, 200, TorchCharacterController.bgLayerMask))
		{
			Vector3		currPos	= transform.position;
			currPos.y			= hit.point.y;
			transform.position	= currPos;
			return	true;
		}
		return	false;
	}

	/// <summary>
	/// The base version only raises EvtCharDestroy.
	/// </summary>
	public		virtual	void	DestroyChar(	Transform	charTransform,			float	delaySec)
	{
		if(EvtCharDestroy != null)
			EvtCharDestroy(charTransform);
	}

	/// <summary>
	/// Assigns the handler only if none is set. Later calls are ignored while a handler is present.
	/// </summary>
	public		void		SetOnDestroy(OnCharDestroyed	onDestroyHandler)
	{
		if(EvtCharDestroy == null)
			EvtCharDestroy = onDestroyHandler;
	}

	/// <summary>
	/// The mesh array is always allocated with MAX_PART_CNT slots, so the length test holds and
	/// only the dead state decides the result.
	/// </summary>
	public		virtual	bool	IsTargetable()
	{
		if(_charState != eCharState.e_Dead && _skinnedMeshes.Length > 0)
			return	true;

		return	false;
	}

	public	virtual	void	MoveChar_Simulated(Vector3		goalPos)
	{
	}
	public	virtual	void	ChaseTarget_Simulated(Transform		target, float		offsetToTarget)
	{
	}

	// Clips are shared by every instance of a race, so each event is added once.
	protected	static	void	AddAnimEventOnce(AnimationClip	clip, AnimationEvent	animEvt)
	{
		// Events match on function name and int parameter only, so a different foot-step time on
		// another instance cannot add a duplicate.
		foreach(AnimationEvent evt in clip.events)
		{
			if(evt.functionName == animEvt.functionName && evt.intParameter == animEvt.intParameter)
				return;
		}
		clip.AddEvent(animEvt);
	}

	/// <summary>
	/// Raises the create event, then sets up animation, the camera, the meshes, the foot-step
	/// events and root motion, and finally starts the X-ray check and finds the UI controller.
	/// Missing idle or run clips stop the setup early, and everything after that check is skipped.
	/// </summary>
	protected	virtual	void	Start()
	{
		if(EvtCharCreate != null)
			EvtCharCreate(transform);

		if(null == _animContext.idleAnim
			|| null == _animContext.runAnim
			)
		{
			TorchLogger.LogError("check out idle & run anim component.");
			return;
		}

		_animContext.idleAnim.wrapMode			= WrapMode.Loop;
		_animContext.runAnim.wrapMode			= WrapMode.Loop;
		if(null != _animContext.stunAnim)
			_animContext.stunAnim.wrapMode		= WrapMode.Loop;

		_camController	= Camera.mainCamera.transform.GetComponent<IsometricCameraController>();
		if(!_camController)
		{
			TorchLogger.LogError("Can`t find IsometricCameraController.");
		}

		// Must run before the X-ray check starts, because SetXRayState restores the materials
		// saved here.
		CollectAllSkinnedMeshes();

		AnimationEvent	footStepEvt1		= new AnimationEvent();
		footStepEvt1.functionName			= "OnFootStepEvt";
		footStepEvt1.intParameter			= 0;
		footStepEvt1.time					= _footStepTime_Left;
		AddAnimEventOnce(_animContext.runAnim, footStepEvt1);

		AnimationEvent	footStepEvt2		= new AnimationEvent();
		footStepEvt2.functionName			= "OnFootStepEvt";
		footStepEvt2.intParameter			= 1;
		footStepEvt2.time					= _footStepTime_Right;
		AddAnimEventOnce(_animContext.runAnim, footStepEvt2);

		#region	RootMotion
		_rootMotionComputer		= transform.GetComponent<RootMotionComputer>();
		if(null != _rootMotionComputer)
		{
			_rootMotionComputer.applyMotion						= false;
			_rootMotionComputer.isManagedExternally				= true;
			_rootMotionComputer.computationMode					= RootMotionComputationMode.XZTranslation;

			_rootMotionComputer.Initialize();
		}
		#endregion

		_baseColorXRay		= TorchGlobalPrefabs.Instance._xRayMat.color;
		StartCoroutine("Process_CheckXRay");

		// _uiController remains null if this lookup fails, and ChangeHp then shows no damage
		// numbers.
		Camera	uiCam		= UIManager.instance.uiCameras[0].camera;
		if(null == uiCam)
		{
			TorchLogger.LogError("invalid ui camera setting");
			return;
		}

		_uiController = uiCam.GetComponent<UIRootController>();
		if(null == _uiController)
		{
			TorchLogger.LogError("UIRootController is required in UICamera");
			return;
		}
	}
}
