/*
 * Drives one enemy character through a set of coroutine states: spawn, idle, chase, attack, hit,
 * summon, warp and death. These coroutines are started and stopped by name, while Update and
 * LateUpdate move the body each frame for chasing, position sync, path following and root motion.
 * Decisions come from the offline loop in Update, which tries melee, then ranged, then warp at
 * each decision interval, or from outside calls such as EngageTarget, AttackTarget and LostTarget.
 * Incoming hits go through ProcessHit_Local or ProcessHit_Simulated into HitEffect, which picks a
 * hit reaction, a push back or Kill; Kill ends in PlayCharDeath and DestroyChar. Per-level stats
 * are multiplied into the attack and run values when Level is first set, so a static per-race
 * snapshot taken in Awake restores them when Recycle reuses a pooled instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Pathfinding;
using PridaRix;

/**
 * Mob character controller per character.
 */
public class TorchMobAIController : TorchCharacterController
{
    //
    // Class variables
    //
    private static Dictionary<TorchRaceContext.eRaceID, ProtoMobContext> _protoObjs = new Dictionary<TorchRaceContext.eRaceID, ProtoMobContext>();		    // protoMob per objectType
    /// <summary>
    /// Offsets tried in order by DoWarpMove. Each is rotated by the target's rotation and scaled by
    /// _warpDistFromPC, so the first candidate lands behind the target, then to its left, then its
    /// right, and last in front of it. The first candidate with floor under it is used.
    /// </summary>
    private static Vector3[] warpDirs = new Vector3[]
    {
        Vector3.back, Vector3.left, Vector3.right
        , Vector3.forward
    };
    //
    // Inner classes
    //
    [System.Serializable]
    public class HitDetectContext
    {
        /// <summary>
        /// Clip time in seconds at which this hit is tested. Process_AIStateAttack sleeps
        /// (detectTime - current clip time) / clip speed before calling ProcessHitDetect.
        /// </summary>
        public float detectTime;

        /// <summary>
        /// Percentage passed to CalcAttack, so 150 with _attack 40 gives 60 offline; online
        /// CalcAttack returns 0.
        /// </summary>
        public int hitDamage;
        public Transform hitDetector;
        /// <summary>
        /// Optional effect spawned at hitDetector's position; if it carries a FollowParent
        /// component, that component is pointed at this mob's transform.
        /// </summary>
        public Transform hitDetectEffect;
        /// <summary>
        /// Radius of the Physics.OverlapSphere test around hitDetector. Below 0.01 the step only
        /// shakes the camera and hits nobody.
        /// </summary>
        public float hitRadii;
        public TorchCharacterController.HitStatusAttr applyAttr;
        public string camShakeName;
        public float camShakeDuration;

        /// <summary>
        /// Copied into _allowRotationWhenAttack when this hit fires, so it decides whether Update
        /// keeps turning the mob toward the target for the rest of the attack.
        /// </summary>
        public bool allowAttackRotation;
    }

    [System.Serializable]
    public class ProjectileSpawnContext
    {
        /// <summary>
        /// Clip time in seconds at which the projectile is created, measured the same way as
        /// HitDetectContext.detectTime.
        /// </summary>
        public float spawnTime;
        /// <summary>
        /// When true and an attack start effect was spawned, the projectile starts at that effect's
        /// position instead of at parent.
        /// </summary>
        public bool isContinuedFromAttackStartEffect;
        public Transform projectilePrefab;
        /// <summary>
        /// Spawn point when the projectile does not continue from the start effect. For
        /// Projectile_Attached it is also handed to the projectile in Initialize.
        /// </summary>
        public Transform parent;
        public TorchCharacterController.HitStatusAttr applyAttr;
        public string camShakeName;
        public float camShakeDuration;
        /// <summary>
        /// Passed as is to ProjectileBase.Initialize, unlike HitDetectContext.hitDamage, which goes
        /// through CalcAttack.
        /// </summary>
        public int damage;

        public bool allowAttackRotation;
    }

    [System.Serializable]
    public class AttackContext
    {
        /// <summary>
        /// Clip whose name keys the legacy animation state. Start also adds a sound event to it at
        /// attackSound.playTime.
        /// </summary>
        public AnimationClip attackAnim;

        /// <summary>
        /// Multiplied in place by ApplyAttackSpeedAndDelayRate on each level load, and restored
        /// from the race snapshot on Recycle.
        /// </summary>
        public float attackAnimPlayRate;
        /// <summary>
        /// Used offline only: after the attack, the return to idle waits a random 0.3x to 1.5x of
        /// this, so 2.0 waits between 0.6 and 3.0 seconds. Also scaled per level.
        /// </summary>
        public float attackDelay = 2.0f;
        /// <summary>
        /// Blend back to idle at the end of the attack, in clip seconds. At or below 0.01 a default
        /// of 0.2 is used, and either value is divided by the clip speed.
        /// </summary>
        public float attackAnimFadeOutTime;
        /// <summary>
        /// Sets _applyRootMotion for the attack so LateUpdate moves the body by the clip's root
        /// motion. It also makes the owning client send a position sync once the attack ends.
        /// </summary>
        public bool isRootMotion;

        /// <summary>
        /// Prefab whose own position and rotation serve as an offset, either local to
        /// attackStartEffectParent or relative to this mob when no parent is set.
        /// </summary>
        public Transform attackStartEffect;
        public Transform attackStartEffectParent;

        /// <summary>
        /// Melee runs hitDetects; Projectile and Projectile_Attached run projDetectors; any other
        /// value only logs a warning.
        /// </summary>
        public AIAttackType attackType;
        /// <summary>
        /// Counts the attack as ranged regardless of attackType, both for _rangeAttacks in Start
        /// and in selectAvailableRangeSkill.
        /// </summary>
        public bool forceRangeAttack;
        // for melee attack
        public HitDetectContext[] hitDetects;
        // for ranged attack
        public ProjectileSpawnContext[] projDetectors;
        
        public SoundData attackSound;
        /// <summary>
        /// GetResistPriority merges this with the mob's own priorities by taking the larger value
        /// of each field.
        /// </summary>
        public TorchCharacterController.ResistPriority resistPriority;
        /// <summary>
        /// Copied into _allowRotationWhenAttack when the attack starts. When true, the facing turn
        /// before the clip is limited to rotateSpeed per frame instead of a 45 degree step.
        /// </summary>
        public bool allowRotationUntilAttack = false;

        /// <summary>
        /// Range checked by checkTargetInSkillRange on squared distances. A maxDist of 0 makes the
        /// upper bound _minDistToTarget, so minDist 0 with maxDist 0 means within contact distance.
        /// </summary>
        public float minDist = 0.0f;
        public float maxDist = 0.0f;
        public SoundData[] hitSounds;

        /// <summary>
        /// While attacking, false lets ApplyRootMotion drop a frame's clip motion when that motion
        /// would carry the mob into or past the target.
        /// </summary>
        public bool forceApplyRootMotion = true;

        /**
         * non-zero minus indicates no boss like attack pre-delay
         */
        public float preDelayForAttackNoti = -1.0f;
    }

    [System.Serializable]
    public class SummonSpawnerContext
    {
        /// <summary>
        /// Root searched for TorchMobSpawner components by SummonMobs and KillSummonOwningMobs.
        /// </summary>
        public Transform _summonSpawner;
        /// <summary>
        /// False limits this spawner to one summon; _isSummoned records that it already fired.
        /// </summary>
        public bool _repeatSummon;
        [HideInInspector] public bool _isSummoned;
    }

    [System.Serializable]
    public class SummonContext
    {
        /// <summary>
        /// Optional cast clip. With it, the summon coroutine switches to AckEnemy_Summon_Casting
        /// and waits out the clip; without it, mobs spawn at once.
        /// </summary>
        public AnimationClip _summonMotion;
        /// <summary>
        /// Summoner mobs stand in place and flee when the target comes within 2.5 units. For them,
        /// EngageTarget restarts the summon coroutine instead of starting a chase.
        /// </summary>
        public bool _isSummonerType;
        /**
         * -1 indicates this mob never summon mobs
         */
        public float _summonCheckInterval = -1.0f;
        /// <summary>
        /// Wait in seconds after each summon before the interval timer starts again; 0 or less adds
        /// no wait.
        /// </summary>
        public float _summonCoolTime;
        /// <summary>
        /// A summon fires when this is at least the count of other living mobs, so 3 summons again
        /// with 3 or fewer alive. -1 never passes after the first summon, because the count is
        /// never negative.
        /// </summary>
        public int _summonThresMobCnt = -1;

        public SummonSpawnerContext[] _summonSpawnerContexts;

        /// <summary>
        /// Called from PlayCharDeath so the summon coroutine and KillSummonOwningMobs find nothing
        /// left to act on.
        /// </summary>
        public void Clear()
        {
            _isSummonerType = false;
            _summonCheckInterval = -1.0f;
            _summonCoolTime = 0.0f;
            _summonThresMobCnt = -1;
            _summonSpawnerContexts = null;
        }
    }

    [System.Serializable]
    public class AIContext
    {
        /// <summary>
        /// The prob_ values are compared with random rolls from 0.00 to 0.99 in steps of 0.01, so
        /// 0.2 means about a 20% chance.
        /// </summary>
        public float prob_RangeAttack;
        public float prob_AttackSpecial;
        /// <summary>
        /// Chance per decision that DoWarpMove starts a warp; it is only tried after neither a
        /// melee nor a ranged attack started.
        /// </summary>
        public float prob_Warp;
        public AttackContext[] normalAttacks;
        public AttackContext[] specialAttacks;
        /// <summary>
        /// Both the distance within which a warp is allowed and how far from the target the warp
        /// lands.
        /// </summary>
        public float _warpDistFromPC;
        //
        //
        public float decisionInterval = 2.0f;
        public float aiSightDist = 7.0f;
        /// <summary>
        /// Overwritten by LoadMobDataByLevel. It also gates normal ranged attacks in
        /// selectAvailableRangeSkill.
        /// </summary>
        public float prob_AttackActive = 0.5f;			// melee attack
        /// <summary>
        /// Offline chance for CalcDamage to block a hit entirely. A block also zeroes every hit for
        /// _attackBlockDuration seconds afterwards.
        /// </summary>
        public float prob_BlockAttack = 0.05f;			// melee attack
        /// <summary>
        /// Length in seconds of each half of the warp: dissolving out, then dissolving back in at
        /// the new spot.
        /// </summary>
        public float _warpDuration = 1.0f;
        /// <summary>
        /// The death dissolve runs only when this is set and quality is high; otherwise the body
        /// simply waits a fixed time before removal.
        /// </summary>
        public bool _deathDissolve = true;

        /* internal variables */
        [HideInInspector] public Vector3 _warpTargetPos;
        /// <summary>
        /// Set during Process_Warp. While it is true, Update and LateUpdate return early, hit
        /// flashes, hit reactions and push backs are skipped, and Update_ChaseDecision returns
        /// false.
        /// </summary>
        [HideInInspector] public bool _isWarping;
    }

    [System.Serializable]
    public class AIDefenceModeContext
    {
        public float _getAgroProbInCalmState = 0.3f;
        public float _getAgroProbInUpsetState = 0.7f;
        public float _upsetStateDuration = 5.0f;
    }

    // prototype context for the reservation of pooled objects
    //
    // There are more variables for Mobs other than TorchCharacterController.AnimContext
    // that should be restored with when the pooled mob objects are reused
    private class ProtoMobContext
    {
        /// <summary>
        /// Holds only the values that level loading rescales in place. It is captured from the
        /// first instance of a race in Awake, before any Level is set.
        /// </summary>
        private TorchCharacterController.AnimContext _animContext = new TorchCharacterController.AnimContext();
        private TorchMobAIController.AIContext _aiContext = new TorchMobAIController.AIContext();

        /// <summary>
        /// Creates new AttackContext objects instead of keeping references, because the
        /// controller's own contexts are later multiplied in place.
        /// </summary>
        public ProtoMobContext(TorchMobAIController controller)
        {
            // collect basic animation speeds
            _animContext.runSpeed = controller._animContext.runSpeed;
            _animContext.runAnimPlayRate = controller._animContext.runAnimPlayRate;
            _animContext.rotateSpeed = controller._animContext.rotateSpeed;

            // collect basic AI parameters
            _aiContext.decisionInterval = controller.aiContext.decisionInterval;

            _aiContext.normalAttacks = new AttackContext[controller.aiContext.normalAttacks.Length];
            _aiContext.specialAttacks = new AttackContext[controller.aiContext.specialAttacks.Length];

            for (int i = 0; i < controller.aiContext.normalAttacks.Length; i++)
            {
                _aiContext.normalAttacks[i] = new AttackContext();
                _aiContext.normalAttacks[i].attackAnimPlayRate = controller.aiContext.normalAttacks[i].attackAnimPlayRate;
                _aiContext.normalAttacks[i].attackDelay = controller.aiContext.normalAttacks[i].attackDelay;
            }

            for (int i = 0; i < controller.aiContext.specialAttacks.Length; i++)
            {
                _aiContext.specialAttacks[i] = new AttackContext();
                _aiContext.specialAttacks[i].attackAnimPlayRate = controller.aiContext.specialAttacks[i].attackAnimPlayRate;
                _aiContext.specialAttacks[i].attackDelay = controller.aiContext.specialAttacks[i].attackDelay;
            }
        }

        /// <summary>
        /// Writes the snapshot back into a reused controller so the next level load multiplies
        /// clean base values. Without it, a 1.2 speed rate applied over two lives would give 1.44.
        /// </summary>
        public void ToMobController(TorchMobAIController controller)
        {
            // collect basic animation speeds
            controller._animContext.runSpeed = _animContext.runSpeed;
            controller._animContext.runAnimPlayRate = _animContext.runAnimPlayRate;
            controller._animContext.rotateSpeed = _animContext.rotateSpeed;

            // collect basic AI parameters
            controller.aiContext.decisionInterval = _aiContext.decisionInterval;

            for (int i = 0; i < _aiContext.normalAttacks.Length; i++)
            {
                controller.aiContext.normalAttacks[i].attackAnimPlayRate = _aiContext.normalAttacks[i].attackAnimPlayRate;
                controller.aiContext.normalAttacks[i].attackDelay = _aiContext.normalAttacks[i].attackDelay;
            }

            for (int i = 0; i < controller.aiContext.specialAttacks.Length; i++)
            {
                controller.aiContext.specialAttacks[i].attackAnimPlayRate = _aiContext.specialAttacks[i].attackAnimPlayRate;
                controller.aiContext.specialAttacks[i].attackDelay = _aiContext.specialAttacks[i].attackDelay;
            }
        }
    }

    //
    // Enums
    //
    public enum AIState
    {
        /// <summary>
        /// Spawning is entered only when a spawn clip exists; otherwise the mob starts in Idle.
        /// </summary>
        Spawning = 0,

        Idle,
        AckEnemy_Chase_Run,
        AckEnemy_Attack,
        /// <summary>
        /// Between the end of an attack and the next idle. Update still turns the mob toward the
        /// target in this state.
        /// </summary>
        AckEnemy_IdleAfterAttack,

        /// <summary>
        /// A summoner waiting out its interval; Update_ChaseDecision treats this like Idle.
        /// </summary>
        AckEnemy_Summon_Idle,
        AckEnemy_Summon_Flee,
        AckEnemy_Summon_Casting,

        AckEnemy_Hit,
        AckEnemy_Stunned,

        /// <summary>
        /// Catch-up state after an attack or hit. Update runs toward _attackPosSyncVec at 1.2x run
        /// speed until within 0.5 units, then falls back to Idle.
        /// </summary>
        AckEnemy_SyncAfterHit,

        /// <summary>
        /// Set by PlayCharDeath. Dead_Flying also routes LateUpdate's legacy root motion through
        /// rootMotionBone_2.
        /// </summary>
        Dead_Normal,
        Dead_Flying,

        Num_Of_AIStates
    };

    public enum AIAttackType
    {
        /// <summary>
        /// Stored by number in serialized AttackContext data, so reordering changes which behaviour
        /// existing data selects.
        /// </summary>
        Melee = 0,
        Projectile = 1,
        Projectile_Attached,
        Num_Of_AIAttackTypes
    }

    //
    // Instance variables
    //
    public AIState aiState;
    /// <summary>
    /// The attack being performed. Read by GetResistPriority and LateUpdate, and handed to the
    /// spawn trigger's attacker bookkeeping.
    /// </summary>
    [HideInInspector] public AttackContext _currAttackContext;
    public AIContext aiContext;
    [HideInInspector] public SummonContext summonContext;
    public AIDefenceModeContext _defenceModeContext;
    public Transform _spawnEffect;
    public Transform _moveEffect;

    /// <summary>
    /// Reduces offline damage as damage*100/(100+2*armor); 50 armor halves it.
    /// </summary>
    public float _armor = 0.0f;
    /// <summary>
    /// Window in seconds after a block during which CalcDamage zeroes every further hit.
    /// </summary>
    protected float _attackBlockDuration = 0.3f;
    public Vector3 _uiDamageDisplayPos = Vector3.zero;
    public float _chanceToHit = 0.0f;
    public float _timeEaredWhenKill = 0.0f;
    /// <summary>
    /// Time.time of the last offline attack decision in Update.
    /// </summary>
    private float _lastDecisionTime = 0.0f;
    /// <summary>
    /// Current run speed. Update eases it toward the target speed while chasing; entering idle,
    /// spawn, hit or attack sets it to zero.
    /// </summary>
    private float _moveSpeed = 0.0f;

    /**
     * Pathfinding
     */
    private float _pathFindingThreshold = 0.2f;
    /// <summary>
    /// Seconds of wall-blocked movement accumulated by UpdatePathFinding. A path is requested once
    /// this reaches _pathFindingThreshold.
    /// </summary>
    private float _currPathFindingAccum = 0.0f;
    /// <summary>
    /// True only while this mob, as owner, is following _foundPath.
    /// </summary>
    private bool _isMoveAlongPath = false;
    /// <summary>
    /// Keeps at most one path request pending until ProcessPathFinding runs.
    /// </summary>
    private bool _isReqPathFinding = false;
    /// <summary>
    /// Index into _foundPath.vectorPath of the waypoint being approached; -1 when there is none.
    /// </summary>
    private int _currWayPointIndex = -1;
    protected Seeker _pathFinderLogic = null;
    private Path _foundPath = null;
    /// <summary>
    /// Lets Update turn the mob toward the target during AckEnemy_Attack.
    /// </summary>
    private bool _allowRotationWhenAttack = false;
    /// <summary>
    /// Set and cleared by CalcDamage, which works only offline. While true, hit flashes and hit
    /// reactions are skipped and offline decisions come 100 times as often.
    /// </summary>
    protected bool _isLastAttackBlocked = false;
    protected float _currAttackBlockTime = 0.0f;

    /**
     * Strategy
     */
    private TorchAIStrategy _aiStrategy = null;

    private Vector3 _chaseSyncVec = Vector3.zero;
    /// <summary>
    /// Position the server reported after a hit. NeedSync compares it with the current position,
    /// and AckEnemy_SyncAfterHit runs toward it.
    /// </summary>
    private Vector3 _attackPosSyncVec = Vector3.zero;
    private Transform _currTarget = null;
    /// <summary>
    /// Flat (y = 0) vector to the target, refreshed in Update, EngageTarget and the summon loop.
    /// During a chase it is bent sideways by the bias.
    /// </summary>
    private Vector3 _currTargetDir = Vector3.zero;
    /// <summary>
    /// Contact distance: the combined collider z extents plus 0.1 for fighters, or a 2.5 flee
    /// radius for summoners.
    /// </summary>
    private float _minDistToTarget = 0.0f;
    /// <summary>
    /// 0 chases in a straight line; 1 and 2 bend the path to opposite sides so several mobs do not
    /// stack on one line.
    /// </summary>
    private int _chaseDirBiasIdx = 0;
    private bool _isEngagedTarget = false;
    [HideInInspector] public Transform _defaultTarget = null;
    /// <summary>
    /// Seconds between deciding to attack and starting the clip. AttackTarget raises anything below
    /// 0.15 to 0.15.
    /// </summary>
    private float _preAttackDelay = 0.15f;

    public AudioClip _rageSoundClip;
    public AudioClip[] _deadSoundClips;
    public string _deadCamShakeName;
    /// <summary>
    /// Delay from the start of the death clip to the camera shake. The shake fires only if this is
    /// positive and shorter than the clip's playing time.
    /// </summary>
    public float _deadCamshakeDelayTime;
    public float _deadCamshakeDuration = 2.0f;

    public string _footstepCamShakeName;
    public float _footstepCamshakeDuration = 0.3f;
    /// <summary>
    /// Chance from 0 to 1 per footstep while chasing.
    /// </summary>
    public float _footstepCamshakeProb;

    /// <summary>
    /// Ranged attacks collected in Start from both the normal and the special list.
    /// </summary>
    protected AttackContext[] _rangeAttacks;
    /// <summary>
    /// Critical roll made once when an attack is chosen and applied to every hit or projectile of
    /// that attack.
    /// </summary>
    private bool _isCurrAttackCritical = false;

    /// <summary>
    /// Decides whether Update moves the mob during a chase. The chase coroutine sets it by
    /// distance, and a successful decision clears it.
    /// </summary>
    private bool _isRunningInChaseState = false;

    /// <summary>
    /// Alternatives used for about 30% of knockdowns when the array is not empty.
    /// </summary>
    public AnimationClip[] _extraHitKnockdownAnims;
    /// <summary>
    /// Alternatives used for about 25% of flying deaths when the array is not empty.
    /// </summary>
    public AnimationClip[] _extraDieAnims;

    /// <summary>
    /// Trigger that spawned this mob. When it is null every attack is allowed; otherwise
    /// IsFlockingAttackable may refuse an attack.
    /// </summary>
    protected TorchTrigger _mobSpawnTrigger = null;
    [HideInInspector] public TorchMobSpawner _mobSpawner = null;

    //
    // item spawn contexts
    //
    public List<TorchItemDef.ItemDropGroup> listItemDropGroups = new List<TorchItemDef.ItemDropGroup>();

    /**
     * level info
     */
    private int _level = 0;
    /// <summary>
    /// Setting a level loads its table data once. Later sets are ignored until Awake or Recycle
    /// reset _level to 0, and missing table data throws.
    /// </summary>
    public int Level
    {
        get { return _level; }
        set
        {
            if (_level == 0)
            {
                _level = value;
                if (!LoadMobDataByLevel())
                    throw new System.Exception();
            }
        }
    }

    /**
     * attack properties
     */
    public int _attack;
    public int _gainedExpWhenKill = 50;

    /**
     *	champion
	 */
	public bool _isChampion { get { return gameObject.name.Contains("_Champion"); } }
    /// <summary>
    /// Boss status comes from the race alone, the champion flag from the object name; Kill reports
    /// both with the kill count.
    /// </summary>
    public bool _isBoss
    {
        get
        {
            if (GetObjectType() == TorchRaceContext.eRaceID.e_TheInfernal)
                return true;
            if (GetObjectType() == TorchRaceContext.eRaceID.e_KingServant)
                return true;
            return false;
        }
    }

    //
    // Method Implementation
    //

    /**
     * Awake
     */
    protected override void Awake()
    {
        base.Awake();

        // 0 marks that no level is loaded yet, so the Level setter accepts the next value.
        _level = 0;

        // Only the first instance of each race is snapshotted, and this happens before any level
        // scaling, so ProtoMobContext holds the base values for all later instances of that race.
        if (!_protoObjs.ContainsKey(_objectType))
        {
            ProtoMobContext protoObj = new ProtoMobContext(this);
            _protoObjs.Add(this._objectType, protoObj);
        }

        // Low quality removes the move and spawn effects entirely; ShowMoveEffect and
        // ShowSpawnEffect then find null and do nothing.
        if (TorchQualitySetting.Instance.GetCurrSetting() == TorchQualitySetting.Quality.Low)
        {
            if (null != _moveEffect)
            {
                _moveEffect.parent = null;
                GameObject.Destroy(_moveEffect.gameObject);
                _moveEffect = null;
            }
            if (null != _spawnEffect)
            {
                _spawnEffect.parent = null;
                GameObject.Destroy(_spawnEffect.gameObject);
                _spawnEffect = null;
            }
        }
        else
        {
            // Other qualities keep the spawn effect hidden until Process_AIStateSpawn turns it on.
            if (null != _spawnEffect)
                _spawnEffect.gameObject.active = false;
        }
    }

    public void SetMobSpawnInfo(TorchTrigger spawnTrigger, TorchMobSpawner mobSpawner)
    {
        _mobSpawner = mobSpawner;
        _mobSpawnTrigger = spawnTrigger;
    }

    /**
     * Level information will be loaded at this stage
     */
    private bool LoadMobDataByLevel()
    {
        // Fails with a logged error when the table has no row for this race and level; the Level
        // setter turns that into an exception.
        MobLevelData levelData = TorchMobLevelTable.Instance.GetLevelData(GetObjectType(), _level);
        if (levelData == null)
        {
            TorchLogger.LogError(String.Format("[ERROR] cannot find mob/level data - {0}, {1}", GetObjectType(), _level));
            return false;
        }

        // set character data
        this._attack = levelData.attack;
        // A new level starts at full health.
        this._currHP = _MaxHP = levelData.hp;
        this._gainedExpWhenKill = levelData.gainExp;

        // set animation rate
        ApplyAttackSpeedAndDelayRate(levelData.attackSpeedRate, levelData.attackDelayRate);
        // ApplyAttackSpeedAndDelayRate above and this call both scale values in place, which is
        // why Recycle restores the race snapshot before the next level is set.
        ApplyMoveSpeed(levelData.moveSpeed);
        this._criticalProb = levelData.critProb;

        this.aiContext.prob_AttackActive = levelData.attackProb;
        this.aiContext.prob_RangeAttack = levelData.rangeAttackProb;
        this.aiContext.prob_AttackSpecial = levelData.specialAttackProb;
        // A random 0.8x to 1.2x spread keeps mobs of one level from deciding in lockstep; a table
        // value of 1.0 gives 0.8 to 1.2 seconds.
        this.aiContext.decisionInterval = UnityEngine.Random.Range(0.8f, 1.2f) * levelData.decisionInterval;

        // set properties
        this._chanceToHit = levelData.chanceToHit;

        this._armor = levelData.armor;
        this._timeEaredWhenKill = levelData.timeEarned;

        this.aiContext.prob_BlockAttack = levelData.blockProb;

        return true;
    }

    protected override void Start()
    {
        base.Start();

        // caching referenced components
        _pathFinderLogic = transform.GetComponent<Seeker>();
        // A missing Seeker only logs a warning; UpdatePathFinding then never requests a path.
        if (null == _pathFinderLogic)
            DebugConsole.LogWarning("can`t perform pathfinding you should attach pathFiner in AI");

        // Both lists are scanned, normal first, with the same rule selectAvailableRangeSkill uses:
        // a Projectile type or forceRangeAttack.
        List<AttackContext> rangeAttackList = new List<AttackContext>();
        foreach(var attack in aiContext.normalAttacks)
        {
            if (attack.attackType == AIAttackType.Projectile
                || attack.forceRangeAttack)
                rangeAttackList.Add(attack);
        }
        foreach(var attack in aiContext.specialAttacks)
        {
            if (attack.attackType == AIAttackType.Projectile
                || attack.forceRangeAttack)
                rangeAttackList.Add(attack);
        }
        this._rangeAttacks = rangeAttackList.ToArray();

        SetTeamID(TeamID.e_Mob);

        // register animation event callbacks for normal attack anims
        for (int i = 0; i < aiContext.normalAttacks.Length; i++)
        {
            // The attack's array index rides in intParameter so OnPlayNormalAttackSound can look
            // up the clip; the special loop below does the same for OnPlaySpecialAttackSound.
            var attackCtx = aiContext.normalAttacks[i];
            AnimationEvent animEvt = new AnimationEvent();
            animEvt.functionName = "OnPlayNormalAttackSound";
            animEvt.time = attackCtx.attackSound.playTime;
            animEvt.intParameter = i;
            AddAnimEventOnce(attackCtx.attackAnim, animEvt);
        }

        // register animation event callbacks for special attack anims
        for (int i = 0; i < aiContext.specialAttacks.Length; i++)
        {
            var attackCtx = aiContext.specialAttacks[i];
            AnimationEvent animEvt = new AnimationEvent();
            animEvt.functionName = "OnPlaySpecialAttackSound";
            animEvt.time = attackCtx.attackSound.playTime;
            animEvt.intParameter = i;
            AddAnimEventOnce(attackCtx.attackAnim, animEvt);
        }

        // take floor confirmed position
        RaycastHit hit;
        // Snapping to the floor once here sets the height that all later movement starts from. If
        // no floor is found, the spawn position stays.
        if (GetFloor(out hit))
        {
            _floorConfirmationPos.x = this.transform.position.x;
            _floorConfirmationPos.y = hit.point.y;
            _floorConfirmationPos.z = this.transform.position.z;
            this.transform.position = _floorConfirmationPos;
        }

        _aiStrategy = transform.GetComponent<TorchAIStrategy>();

        // clearing sync moves
        ClearSyncMove();

        // The summon coroutine starts for every mob but returns at once unless
        // _summonCheckInterval is zero or more.
        StartCoroutine("Process_AIStateSummon");

        // A spawn clip routes through Process_AIStateSpawn, which starts the idle loop itself when
        // it ends.
        if (null != _animContext.spawnAnim)
            StartCoroutine("Process_AIStateSpawn");
        else
            StartCoroutine("Process_AIStateIdle");
    }

    /**
     * executed when the gameObject is injected from the pooling
     */
    public override void Recycle()
    {
        // Repeats Start's setup for a reused instance, after first clearing the target, restoring
        // materials, restoring the race snapshot and resetting the level.
        base.Recycle();

        // clear AI states
        _currTarget = null;
        _isEngagedTarget = false;
        // If aiState still reads AckEnemy_Attack, this releases that attack from the spawn trigger
        // and strategy before reuse.
        ResetAIAttackState();

        for(int i=0; i<_skinnedMeshes.Length; i++)
        {
            if (null == _skinnedMeshes[i])
                continue;
            // Puts back the materials that a warp or death dissolve swapped out.
            _skinnedMeshes[i].renderer.material = _skinnedMeshMaterials[i];
        }

        // caching components
        _pathFinderLogic = transform.GetComponent<Seeker>();
        _aiStrategy = transform.GetComponent<TorchAIStrategy>();

        // restore variables
        ProtoMobContext protoCtx = null;
        // Must run before Level is set again, since level loading multiplies these restored base
        // values.
        if (_protoObjs.TryGetValue(_objectType, out protoCtx))
            protoCtx.ToMobController(this);

        _level = 0;

        // take floor confirmed position
        RaycastHit hit;
        if (GetFloor(out hit))
        {
            _floorConfirmationPos.x = this.transform.position.x;
            _floorConfirmationPos.y = hit.point.y;
            _floorConfirmationPos.z = this.transform.position.z;
            this.transform.position = _floorConfirmationPos;
        }

        // reset pos sync vec
        ClearSyncMove();

        StartCoroutine("Process_AIStateSummon");

        if (null != _animContext.spawnAnim)
            StartCoroutine("Process_AIStateSpawn");
        else
            StartCoroutine("Process_AIStateIdle");
    }

    public bool IsEngagedWithTaget()
    {
        return _isEngagedTarget;
    }

    private void DoAfterSpawnAnimation()
    {
        if (null != _animContext.spawnAnim)
        {
            // Only mobs with a spawn clip do this step: it enables the collider and switches to
            // renderer-based animation culling.
            transform.collider.enabled = true;

            animation.cullingType = AnimationCullingType.BasedOnRenderers;
        }

        // Below high quality, the character shadow is switched off once spawning ends.
        if (!TorchQualitySetting.Instance.IsHighQuality()
            && null != _charShadow)
        {
            _charShadow.gameObject.SetActiveRecursively(false);
        }
    }

    /**
     * It means real zero time... hmm
     */
    private IEnumerator Process_AIStateSpawn()
    {
        aiState = AIState.Spawning;
        _charState = eCharState.e_Idle;
        _moveSpeed = 0.0f;
        ShowSpawnEffect(true);

        if (null != _animContext.spawnAnim)
        {
            string spawnAnimName = _animContext.spawnAnim.name;
            animation[spawnAnimName].time = 0.0f;
            animation[spawnAnimName].speed = _animContext.spawnAnimPlayRate;

            // Meshes stay hidden during the 0.1 s blend into the spawn clip so the previous pose
            // is never seen.
            showAllSkinnedMeshes(false);

            float blendInTime = 0.1f;
            animation.CrossFade(spawnAnimName, blendInTime, PlayMode.StopAll);

            yield return new WaitForSeconds(blendInTime);
            showAllSkinnedMeshes(true);
            // Waits out the rest of the clip at its play rate: length 2.1 at rate 1 waits 2.0 s.
            yield return new WaitForSeconds((_animContext.spawnAnim.length - blendInTime) / _animContext.spawnAnimPlayRate);

            DoAfterSpawnAnimation();
        }

        ShowSpawnEffect(false);

        StartCoroutine("Process_AIStateIdle");
    }

    private void ShowMoveEffect(bool bEmit)
    {
        if (null != _moveEffect)
        {
            // Only toggles emission, so particles already emitted play out on their own.
            ParticleEmitter[] currAnimEmitters = _moveEffect.GetComponentsInChildren<ParticleEmitter>();
            foreach (ParticleEmitter emitter in currAnimEmitters)
                emitter.emit = bEmit;
        }
    }

    private void ShowSpawnEffect(bool bEmit)
    {
        if (null != _spawnEffect)
        {
            _spawnEffect.gameObject.SetActiveRecursively(bEmit);
            ParticleEmitter[] particleEmitters = _spawnEffect.GetComponentsInChildren<ParticleEmitter>();
            foreach (var emitter in particleEmitters)
                emitter.emit = bEmit;
        }
    }

    private IEnumerator Process_AIStateIdle()
    {
        // Entering idle zeroes speed and root motion so nothing keeps sliding after a hit or an
        // attack.
        aiState = AIState.Idle;
        _charState = eCharState.e_Idle;
        _moveSpeed = 0.0f;
        _applyRootMotion = false;
        _isEasingOutRootMotion = false;

        // Re-crossfades once per idle clip length. When another state changes aiState, the loop
        // exits after the current wait.
        do
        {
            animation.CrossFade(_animContext.idleAnim.name, 0.1f);

            yield return new WaitForSeconds(animation[_animContext.idleAnim.name].length);
        } while (aiState == AIState.Idle);
    }

    /// <summary>
    /// Works on squared distances to avoid square roots. With minDist 1 and maxDist 3, a squared
    /// distance of 4 passes because 1 &lt;= 4 &lt;= 9. With maxDist 0 the upper bound is
    /// _minDistToTarget squared, so 1.2 gives 1.44.
    /// </summary>
    private bool checkTargetInSkillRange(AttackContext atkContext, float sqrTargetDist)
    {
        float m_sqrMin = atkContext.minDist * atkContext.minDist;
        float m_sqrMax = atkContext.maxDist * atkContext.maxDist;
        if (sqrTargetDist >= m_sqrMin)
        {
            if (m_sqrMax < 0.0001f
                && sqrTargetDist <= _minDistToTarget*_minDistToTarget)
                return true;
            else if (sqrTargetDist <= m_sqrMax)
                return true;
        }

        return false;
    }

    public bool DoWarpMove()
    {
        // A roll from 0.00 to 0.99 against prob_Warp, so 0.2 passes about 20% of the time. The
        // target must also be closer than _warpDistFromPC.
        float prob = 0.01f * UnityEngine.Random.Range(0, 100);
        if (prob >= aiContext.prob_Warp)
            return false;

        // target will be placed in the front of character
        if (null == _currTarget)
            return false;

        if (_currTargetDir.sqrMagnitude >= aiContext._warpDistFromPC*aiContext._warpDistFromPC)
            return false;

        RaycastHit hit;
        Vector3 warpTargetPos = Vector3.zero;
        bool warpableTarget = false;
        for(var i = 0; i < warpDirs.Length; i++)
        {
            warpTargetPos = _currTarget.position + aiContext._warpDistFromPC * (_currTarget.rotation * warpDirs[i]);
            if (GetFloor(warpTargetPos, out hit))
            {
                aiContext._warpTargetPos = warpTargetPos;
                warpableTarget = true;
                break;
            }
        }

        // No candidate had floor under it, so no warp starts and the decision falls through.
        if (!warpableTarget)
            return false;

        StartCoroutine("Process_Warp");

        return true;
    }

    // to show mob HP ui
    public override void ChangeHp(Transform attacker, int hpDelta, bool bCritical, int resultHp)
    {
        // Shows the HP bar on damage (hpDelta of zero or less), but not while warping.
        base.ChangeHp(attacker, hpDelta, bCritical, resultHp);
        if (hpDelta <= 0 && null != _uiController && !aiContext._isWarping)
        {
            _uiController.ShowMobHP(transform);
        }
    }

    private IEnumerator Process_Warp()
    {
        // Chase, attack and hit coroutines are stopped and any attack is released before the mob
        // turns idle, so none of them moves it during the warp.
        StopCoroutine("Process_AIStateChase");
        StopCoroutine("Process_AIStateAttack");
        ResetAIAttackState();
        StopCoroutine("Process_AIStateHit");

        aiContext._isWarping = true;
        _charState = eCharState.e_Idle;
        
        animation.CrossFade(_animContext.idleAnim.name, 0.1f, PlayMode.StopAll);

        if (null != _aiStrategy)
            _aiStrategy.StartWarp();

        // start dissolve effect
        for (int i = 0; i < _skinnedMeshes.Length; i++)
        {
            if (null == _skinnedMeshes[i])
                continue;

            // Texture and tint are carried over to the shared dissolve material so the mob keeps
            // its look while slicing away.
            Texture mainTex = _skinnedMeshes[i].renderer.material.mainTexture;
            Color mainColor = _skinnedMeshes[i].renderer.material.GetColor("_Color");

            _skinnedMeshes[i].renderer.material = TorchGlobalPrefabs.Instance._deathDissolveMat;
            _skinnedMeshes[i].renderer.material.mainTexture = mainTex;
            _skinnedMeshes[i].renderer.material.SetColor("_Color", mainColor);
        }

        float accumTime = 0.0f;
        // Dissolve out: _SliceAmount rises with elapsed time over _warpDuration and is capped at
        // 0.7.
        while (accumTime < aiContext._warpDuration)
        {
            for (int i = 0; i < _skinnedMeshes.Length; i++)
            {
                if (null == _skinnedMeshes[i])
                    continue;

                _skinnedMeshes[i].renderer.material.SetFloat("_SliceAmount", Mathf.Min(0.7f, accumTime / aiContext._warpDuration));
            }

            yield return null;
            accumTime += Time.deltaTime;
        }

        // move
        transform.position = aiContext._warpTargetPos;

        // rotate its direction of owner target
        Vector3 targetDir = _currTarget.position - transform.position;
        // Flattening keeps the mob upright when it faces a target at a different height.
        targetDir.y = 0;
        transform.rotation = Quaternion.LookRotation(targetDir);

        // end dissolve
        float fadeOutDuration = 0.5f;
        accumTime = 0.0f;
        // Dissolve in: _SliceAmount runs from 1 down toward 0 over another _warpDuration.
        while (accumTime < aiContext._warpDuration)
        {
            for (int i = 0; i < _skinnedMeshes.Length; i++)
            {
                if (null == _skinnedMeshes[i])
                    continue;

                _skinnedMeshes[i].renderer.material.SetFloat("_SliceAmount", 1.0f - accumTime / aiContext._warpDuration);
            }

            yield return null;
            accumTime += Time.deltaTime;
        }

        ResetWarpState();
    }

    private void ResetWarpState()
    {
        if (null != _aiStrategy)
            _aiStrategy.EndWarp();

        // Restores the per-mesh materials saved by the base class. PlayCharDeath also calls this
        // to end a warp that death cut short.
        for (int i = 0; i < _skinnedMeshes.Length; i++)
        {
            if (null == _skinnedMeshes[i])
                continue;
            _skinnedMeshes[i].renderer.material = _skinnedMeshMaterials[i];
        }

        aiContext._isWarping = false;
    }

    public bool DoRangeAttack()
    {
        if (null == _currTarget) return false;

        float sqrTargetDist = _currTargetDir.sqrMagnitude;

        AttackContext selectedRangeSkill = selectAvailableRangeSkill(sqrTargetDist);
        if (selectedRangeSkill != null)
        {
            // The spawn trigger may limit how many mobs attack at once; without a trigger the
            // attack always goes ahead.
            bool isFlockingMob = (null == _mobSpawnTrigger || _mobSpawnTrigger.IsFlockingAttackable(selectedRangeSkill));
            if (isFlockingMob)
            {
                _isCurrAttackCritical = getRandomCritical();
                StartCoroutine("Process_AIStateAttack", selectedRangeSkill);
                return true;
            }
        }

        return false;
    }
    /*
     * Check if found position for the range attacks
     */
    private bool FindAnotherLocationForRangeAttack(ref Vector3 foundLocation)
    {
        if (_rangeAttacks.Length == 0)
            return false;

        float desiredDist = _rangeAttacks[0].minDist + _rangeAttacks[0].maxDist;
        float rangedOfDesiredDist = _rangeAttacks[0].maxDist;
        float distToMove = _rangeAttacks[0].minDist - _currTargetDir.magnitude;
        return true;
    }

    /**
     * check for MELEE skill
     */
    public bool DoMeleeAttack()
    {
        // Special attacks get the first roll, and a normal attack is tried only if no special
        // attack starts.
        if (aiContext.specialAttacks.Length == 0 && aiContext.normalAttacks.Length == 0)
            return false;
        if (null == _currTarget)
        {
            TorchLogger.LogWarning("DoMeleeAttack: no main target !!");
            return false;
        }

        float sqrTargetDist = _currTargetDir.sqrMagnitude;
        if (!doSpecialMeleeAttack(sqrTargetDist))
            return doNormalMeleeAttack(sqrTargetDist);

        return true;
    }

    private bool doSpecialMeleeAttack(float sqrTargetDist)
    {
        if (aiContext.specialAttacks.Length == 0)
            return false;

        // Selection starts only when the roll is strictly below prob_AttackSpecial, so 0.3 passes
        // about 30% of the time.
        float prob = 0.01f * UnityEngine.Random.Range(0, 100);
        if (prob < aiContext.prob_AttackSpecial)
        {
            AttackContext selectedAttack = selectAvailableSkillRandomly(aiContext.specialAttacks, sqrTargetDist);
            if (selectedAttack != null)
            {
                bool isFlockingMob = (null == _mobSpawnTrigger || _mobSpawnTrigger.IsFlockingAttackable(selectedAttack));
                if (isFlockingMob)
                {
                    _isCurrAttackCritical = getRandomCritical();
                    StartCoroutine("Process_AIStateAttack", selectedAttack);
                    return true;
                }
            }
        }

        return false;
    }

    private bool doNormalMeleeAttack(float sqrTargetDist)
    {
        if (aiContext.normalAttacks.Length == 0)
            return false;

        // Here a roll equal to prob_AttackActive still passes, so 0.5 passes on the rolls 0.00
        // through 0.50.
        float prob = 0.01f * UnityEngine.Random.Range(0, 100);
        if (prob > aiContext.prob_AttackActive)
            return false;

        AttackContext selectedAttack = selectAvailableSkillRandomly(aiContext.normalAttacks, sqrTargetDist);
        if (selectedAttack != null)
        {
            bool isFlockingMob = (null == _mobSpawnTrigger || _mobSpawnTrigger.IsFlockingAttackable(selectedAttack));
            if (isFlockingMob)
            {
                _isCurrAttackCritical = getRandomCritical();
                StartCoroutine("Process_AIStateAttack", selectedAttack);
                return true;
            }
        }

        return false;
    }

    private AttackContext selectAvailableRangeSkill(float sqrTargetDist)
    {
        AttackContext selectedAttack = null;

        // select attack type randomly
        float prob = 0.01f * UnityEngine.Random.Range(0, 100);
        // Picks the special or the normal list by roll, then takes the first ranged entry in
        // range, in array order rather than at random.
        bool isSpecial = (prob < aiContext.prob_AttackSpecial);
        if (!isSpecial)
        {
            prob = 0.01f * UnityEngine.Random.Range(0, 100);
            if (prob > aiContext.prob_AttackActive)
                return selectedAttack;
        }

        // select attack randomly
        AttackContext[] currAttacks = isSpecial ? aiContext.specialAttacks : aiContext.normalAttacks;
        foreach (var attack in currAttacks)
        {
            if (attack.attackType == AIAttackType.Projectile || attack.forceRangeAttack)
            {
                if (checkTargetInSkillRange(attack, sqrTargetDist))
                {
                    selectedAttack = attack;
                    break;
                }
            }
        }
        
        return selectedAttack;
    }

    /// <summary>
    /// Each later match replaces the pick with a 50% chance, so later entries are favoured: with
    /// three attacks in range, the odds are 1/4, 1/4 and 1/2.
    /// </summary>
    private AttackContext selectAvailableSkillRandomly(AttackContext[] attacks, float sqrTargetDist)
    {
        AttackContext selectedAttack = null;
        foreach (var attack in attacks)
        {
            if (checkTargetInSkillRange(attack, sqrTargetDist))
            {
                // select first adequated skill if nothing was selected
                if (selectedAttack == null)
                    selectedAttack = attack;
                // select attack randomly among skills
                else if (UnityEngine.Random.Range(0, 100) < 50)
                {
                    selectedAttack = attack;
                }
            }
        }

        return selectedAttack;
    }

    /// <summary>
    /// Returns true, allowing a chase to start, only from Idle or summon idle and never during a
    /// warp.
    /// </summary>
    public bool Update_ChaseDecision(Transform target)
    {
        if (aiState == AIState.Idle
            || aiState == AIState.AckEnemy_Summon_Idle)
            return !aiContext._isWarping;
        return false;
    }

    ///////////////////////////////////////////////////////////////////////////////////
    //
    // FSM for AI (START)
    //
    ///////////////////////////////////////////////////////////////////////////////////
    public void EngageTarget(Transform target, int targetingIdx)
    {
        // Compared before overwriting, so a summoner restarts its summon cycle only for a new
        // target.
        bool engageToNewTarget = (_currTarget != target);

        _currTarget = target;
        _currTargetDir = _currTarget.transform.position - transform.position;
        _currTargetDir.y = 0.0f;

        // The chase bias comes from the caller's targeting index offline and from the object ID
        // online, in both cases modulo 3.
        _isEngagedTarget = true;

        // random bias
        if (Network.Instance._offlineMode)
            _chaseDirBiasIdx = (targetingIdx % 3);
        else
            _chaseDirBiasIdx = ((int)GetObjectId() % 3);

        if (summonContext._isSummonerType)
        {
            if (engageToNewTarget)
            {
                // 2.5 is the flee radius used by the summon loop, not a contact distance.
                _minDistToTarget = 2.5f;
                StopCoroutine("Process_AIStateSummon");
                StartCoroutine("Process_AIStateSummon");
            }
        }
        else
        {
            // Contact distance is the two colliders' z extents plus a 0.1 gap, for example 0.5 +
            // 0.6 + 0.1 = 1.2.
            _minDistToTarget = _currTarget.collider.bounds.extents.z + transform.collider.bounds.extents.z + 0.1f;
            StartCoroutine("Process_AIStateChase");
        }
    }

    private IEnumerator Process_AIStateSummon()
    {
        // A negative interval disables summoning for this mob.
        if (summonContext._summonCheckInterval < 0.0f)
            yield break;

        bool isSummoner = summonContext._isSummonerType;
        // Stays false until a summon has fired; while false, the mob-count threshold is ignored.
        bool isFirstSummon = false;

        while (true)
        {
            float accumTime = 0.0f;
            while (true)
            {
                // Summoners hold the summon-idle pose every frame. While a hit reaction owns the
                // animation, the frame is skipped without advancing the timer.
                if (isSummoner)
                {
                    // do idle animation
                    if (aiState == AIState.AckEnemy_Hit)
                    {
                        yield return null;
                        continue;
                    }

                    aiState = AIState.AckEnemy_Summon_Idle;
                    animation.CrossFade(_animContext.idleAnim.name, 0.1f);
                }

                accumTime += Time.deltaTime;
                // ready to cast summoning for mobs
                if (accumTime > summonContext._summonCheckInterval)
                    break;

                // approached to the target so start to flee from target
                if (null != _currTarget && isSummoner)
                {
                    _currTargetDir = _currTarget.position - transform.position;
                    _currTargetDir.y = 0.0f;
                    // Within _minDistToTarget (2.5 for summoners), the mob turns away and runs;
                    // UpdateMove stops it at walls.
                    if (_currTargetDir.sqrMagnitude < _minDistToTarget * _minDistToTarget)
                    {
                        transform.rotation = Quaternion.LookRotation(-_currTargetDir);

                        // do flee
                        // update animation
                        animation.CrossFade(_animContext.runAnim.name, 0.1f);

                        // do move backward
                        float moveDelta = _animContext.runSpeed * Time.deltaTime;
                        UpdateMove(moveDelta);
                    }
                }

                yield return null;
            }

            // summon mobs with motion
            int aliveMobCount = 0;
            // Counts living mobs other than this one among all managed objects; objects without a
            // TorchMobAIController are ignored.
            foreach (DictionaryEntry entry in ObjectManager.Instance.GetObjectTable())
            {
                Transform mob = entry.Value as Transform;
                if(mob == this.transform)
                {
                    continue;
                }

                TorchMobAIController aiController = mob.GetComponent<TorchMobAIController>();
                if (null != aiController)
                {
                    if (aiController.GetCharState() != eCharState.e_Dead)
                        aliveMobCount++;
                }
            }

            // check if the mob count is satisfied
            if (summonContext._summonThresMobCnt >= aliveMobCount || isFirstSummon == false)
            {
                // Spawning starts together with the cast clip, and the state returns to summon
                // idle after one clip length at the clip's current speed.
                if (null != summonContext._summonMotion)
                {
                    aiState = AIState.AckEnemy_Summon_Casting;
                    string animName = summonContext._summonMotion.name;
                    animation[animName].time = 0.0f;
                    animation.CrossFade(animName, 0.2f);

                    SummonMobs();

                    yield return new WaitForSeconds(animation[animName].length / animation[animName].speed);

                    aiState = AIState.AckEnemy_Summon_Idle;
                }
                else
                {
                    SummonMobs();
                }

                isFirstSummon = true;

                // The cool time pauses the whole cycle, fleeing included, before the interval
                // timer restarts.
                if(summonContext._summonCoolTime > 0.0f)
                    yield return new WaitForSeconds(summonContext._summonCoolTime);
            }
        }
    }

    //
    private void SummonMobs()
    {
        if (null == summonContext._summonSpawnerContexts)
            return;

        foreach (var summonSpawnerContexts in summonContext._summonSpawnerContexts)
        {
            // Repeating spawners fire every cycle and others only once, since _isSummoned is set
            // even when the spawner transform is missing.
            if (summonSpawnerContexts._repeatSummon || summonSpawnerContexts._isSummoned == false)
            {
                if (null != summonSpawnerContexts._summonSpawner)
                {
                    TorchMobSpawner[] mobSpawners = summonSpawnerContexts._summonSpawner.GetComponentsInChildren<TorchMobSpawner>();
                    foreach (var spawner in mobSpawners)
                        spawner.SpawnMobs(null != _mobSpawnTrigger ? _mobSpawnTrigger.transform : null);
                }

                summonSpawnerContexts._isSummoned = true;
            }
        }
    }

    private void ResetAIAttackState()
    {
        // Acts only when an attack is in progress. It stops root motion, removes the mob from the
        // spawn trigger's attackers, notifies the strategy, removes the skill effect and snaps to
        // idle. Callers run it right after stopping Process_AIStateAttack, because that
        // coroutine's own end-of-attack cleanup will then never run.
        if (this.aiState == AIState.AckEnemy_Attack)
        {
            _applyRootMotion = false;
            _isEasingOutRootMotion = false;

            if (null != _mobSpawnTrigger)
                _mobSpawnTrigger.RemoveMobAttacker(_currAttackContext);

            if (null != _aiStrategy)
                _aiStrategy.CancelAttack(_currTarget);

            DestroySkillEffect();
            animation.CrossFade(_animContext.idleAnim.name, 0.0f, PlayMode.StopAll);
        }
    }

    private IEnumerator Process_AIStateChase()
    {
        // A chase can interrupt spawning, so the spawn coroutine is stopped and its end-of-spawn
        // work is done here.
        if (null != _animContext.spawnAnim)
        {
            StopCoroutine("Process_AIStateSpawn");
            DoAfterSpawnAnimation();
        }

        StopCoroutine("Process_AIStateIdle");
        StopCoroutine("Process_AIStateAttack");
        ResetAIAttackState();

        aiState = AIState.AckEnemy_Chase_Run;
        _charState = eCharState.e_Move_Running;

        // This loop only drives animation; Update moves the body while _isRunningInChaseState is
        // true.
        while (true)
        {
            float sqrDistToTarget = _currTargetDir.sqrMagnitude;
            float sqrCombatDist = _minDistToTarget * _minDistToTarget;
            if (sqrDistToTarget < sqrCombatDist)
            {
                // close enough, wait in idle pose
                _isRunningInChaseState = false;
                animation.CrossFade(_animContext.idleAnim.name, 0.1f);
                yield return new WaitForSeconds(0.3f);
            }
            else
            {
                // keep running toward the target
                _isRunningInChaseState = true;
                string chaseAnimName = _animContext.runAnim.name;
                // The run clip's speed follows the speed modifier, and each wait lasts one clip
                // cycle at that speed: length 1.0 at speed 1.25 waits 0.8 s.
                animation[chaseAnimName].speed = _animContext.runAnimPlayRate * _affect_SpeedModifier;
                animation[chaseAnimName].time = 0.0f;
                animation.CrossFade(chaseAnimName, 0.2f, PlayMode.StopAll);
                yield return new WaitForSeconds(animation[chaseAnimName].length / animation[chaseAnimName].speed);
            }
        }
    }

    public TorchMobAIController.AttackContext GetAttackContextBySkillIndex(uint skillIndex)
    {
        AttackContext[] arrAtkContexts;
        int atkIndex = 0;
        // Skill indices count normal attacks first, then specials. With 3 normals and 2 specials,
        // index 3 maps to specials[0], 4 to specials[1], and 5 or more gives null.
        if (skillIndex < aiContext.normalAttacks.Length)
        {
            arrAtkContexts = aiContext.normalAttacks;
            atkIndex = (int)skillIndex;
        }
        else if (skillIndex < aiContext.normalAttacks.Length + aiContext.specialAttacks.Length)
        {
            arrAtkContexts = aiContext.specialAttacks;
            atkIndex = (int)(skillIndex - aiContext.normalAttacks.Length);
        }
        else
            return null;

        return arrAtkContexts[atkIndex];
    }

    /**
     * PRECONDITION:
     *  - valid skillIndex
     */
    public bool IsSpecialAttack(uint skillIndex)
    {
        // Any index at or past the normal count counts as special, including indices past the end
        // of the specials.
        if (skillIndex < aiContext.normalAttacks.Length)
            return false;
        return true;
    }

    /// <summary>
    /// Normals are counted first here, then specials, and 0 is returned when no entry matches.
    /// </summary>
    private uint getSkillIndexByAttackContext(AttackContext atkContext)
    {
        uint atkCtxIndex = 0;
        foreach(var normalCtx in aiContext.normalAttacks)
        {
            if (normalCtx == atkContext)
                return atkCtxIndex;
            atkCtxIndex++;
        }
        foreach (var specialCtx in aiContext.specialAttacks)
        {
            if (specialCtx == atkContext)
                return atkCtxIndex;
            atkCtxIndex++;
        }

        return 0;
    }

    private bool getRandomCritical()
    {
        // Critical when the roll from 0.00 to 0.99 is at or below _criticalProb, so 0.1 passes
        // roughly 10% of the time.
        float prob = 0.01f * UnityEngine.Random.Range(0, 100);
        return prob <= _criticalProb ? true : false;
    }

    /***
     * PARAMETERS
     * atkContext = TorchMobAIController.AttackContext
     */
    private IEnumerator Process_AIStateAttack(AttackContext atkContext)
    {
        float preAttackDelay = _preAttackDelay;
        bool networkMode = Network.Instance._offlineMode ? false : true;
        // In network mode the coroutine waits up to preAttackDelay for the target to come within
        // contact distance; what is left of the delay is spent below.
        if (networkMode)
        {
            while (true)
            {
                yield return null;

                // Update refreshes _currTargetDir every frame, so this check sees the target move.
                float sqrDistToTarget = _currTargetDir.sqrMagnitude;
                float sqrCombatDist = _minDistToTarget * _minDistToTarget;
                if (sqrDistToTarget < sqrCombatDist)
                    break;

                preAttackDelay -= Time.deltaTime;
                if (preAttackDelay <= 0.01f)
                    break;
            }
        }

        // The chase coroutine is stopped only after the wait, so the mob keeps running toward the
        // target meanwhile.
        StopCoroutine("Process_AIStateChase");

        _moveSpeed = 0.0f;

        this.aiState = AIState.AckEnemy_Attack;
        _currAttackContext = atkContext;

        // Used for every hit and projectile of this attack; an attack in neither list maps to 0.
        uint skillIndex = getSkillIndexByAttackContext(atkContext);
        if (atkContext.attackType == AIAttackType.Melee)
            _charState = eCharState.e_SkillAttack_Melee;
        else
            _charState = eCharState.e_SkillAttack_Projectile;

        // The trigger counts active attackers; the matching RemoveMobAttacker runs at the end of
        // the attack or in ResetAIAttackState.
        if (null != this._mobSpawnTrigger)
        {
            _mobSpawnTrigger.AddMobAttacker(_currAttackContext);
        }

        // blend out strongly with run animation
        float blendingTime = System.Math.Min(0.15f, preAttackDelay);
        // With a delay of 0.5, the blend takes 0.15 s and the wait below takes the other 0.35 s.
        // With 0.1, the blend alone takes 0.1 s and the wait is skipped.
        animation.CrossFade(_animContext.idleAnim.name, blendingTime, PlayMode.StopAll);
        yield return new WaitForSeconds(blendingTime);
        
        // remained time until attack
        float delay = preAttackDelay - 0.15f;
        if(delay > 0.01f)
            yield return new WaitForSeconds(delay);

        // select attack anim
        string attackAnimName = atkContext.attackAnim.name;
        _applyRootMotion = atkContext.isRootMotion;
        _allowRotationWhenAttack = atkContext.allowRotationUntilAttack;

        // attack noti for a boss like mob skill
        if (atkContext.preDelayForAttackNoti > 0.01f)
        {
            // Attacks with a notification delay give the strategy a warning call, then hold for
            // that long before the clip starts.
            if (null != _aiStrategy)
                _aiStrategy.StartNotiForPowerfulAttack(_currTarget, atkContext);
            yield return new WaitForSeconds(atkContext.preDelayForAttackNoti);
        }

        // confirm facing
        _currTargetDir = _currTarget.transform.position - transform.position;
        _currTargetDir.y = 0;
        // The target is re-read because time has passed. The facing turn is a single step:
        // rotateSpeed per frame when rotation during the attack is allowed, 45 degrees otherwise.
        if (_currTargetDir.sqrMagnitude > 0.01f)
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation
                                    , Quaternion.LookRotation(_currTargetDir)
                                    , _allowRotationWhenAttack ? (_animContext.rotateSpeed*Time.deltaTime) : 45.0f);
        }

        // start attack
        animation[attackAnimName].layer = 1;
        // Layer 1 places the attack above the idle and run clips.
        animation[attackAnimName].speed = atkContext.attackAnimPlayRate;
        animation.CrossFade(attackAnimName, 0.15f);

        // signal skill start effect
        Transform atkStartEffect = null;
        if (null != atkContext.attackStartEffect)
        {
            Transform parent = atkContext.attackStartEffectParent;
            if (null != parent)
            {
                // With a parent, the effect follows that parent, and the prefab's own position and
                // rotation become its local offset.
                atkStartEffect = Instantiate(atkContext.attackStartEffect, parent.position, parent.rotation) as Transform;
                atkStartEffect.parent = parent;
                atkStartEffect.localPosition = atkContext.attackStartEffect.position;
                atkStartEffect.localRotation = atkContext.attackStartEffect.rotation;
            }
            else
            {
                // Without a parent, the prefab's local offset is applied from this mob's position
                // and rotation, and the effect is parented to the mob.
                atkStartEffect = Instantiate(atkContext.attackStartEffect
                                    , transform.position + atkContext.attackStartEffect.localPosition
                                    , transform.rotation * atkContext.attackStartEffect.localRotation) as Transform;

                atkStartEffect.parent = this.transform;
            }
        }

        if (null != _aiStrategy)
            _aiStrategy.StartAttack(_currTarget, atkContext);

        // process hit detection
        if (atkContext.attackType == AIAttackType.Melee)
        {
            for (int i = 0; i < atkContext.hitDetects.Length; i++)
            {
                // Waits in real seconds until the clip reaches detectTime: detectTime 0.6, clip
                // time 0.1 and speed 1.25 give 0.4 s. Entries whose time has already passed fire
                // at once, since each wait is measured from the current clip time.
                float sleepTime = (atkContext.hitDetects[i].detectTime - animation[attackAnimName].time) / animation[attackAnimName].speed ;
                if (sleepTime > 0)
                {
                    yield return new WaitForSeconds(sleepTime);
                }

                if (null != atkContext.hitDetects[i].hitDetectEffect)
                {
                    Transform effect = Instantiate(atkContext.hitDetects[i].hitDetectEffect
                        , atkContext.hitDetects[i].hitDetector.position, this.transform.rotation) as Transform;

                    if (null != effect)
                    {
                        FollowParent followScript = effect.GetComponent<FollowParent>();
                        if (null != followScript)
                        {
                            followScript._parent = this.transform;
                        }
                    }
                }

                ProcessHitDetect(skillIndex, atkContext.hitDetects[i], _isCurrAttackCritical);
            }
        }
        else if (atkContext.attackType == AIAttackType.Projectile_Attached
            || atkContext.attackType == AIAttackType.Projectile)
        {
            for (int i = 0; i < atkContext.projDetectors.Length; i++)
            {
                // The same timing as for hits: the wait is (spawnTime - clip time) / clip speed,
                // and it is skipped when that time has already passed.
                float sleepTime = (atkContext.projDetectors[i].spawnTime - animation[attackAnimName].time) / animation[attackAnimName].speed;
                if (sleepTime > 0)
                {
                    yield return new WaitForSeconds(sleepTime);
                }

                ProcessProjDetector(skillIndex, atkContext.projDetectors[i], atkContext.attackType, _isCurrAttackCritical, atkStartEffect);
            }
        }
        else
        {
            DebugConsole.LogWarning("invalid ai\tattackType" + atkContext.attackType.ToString());
        }

        // finishing animation
        float fadeOutTime = ((atkContext.attackAnimFadeOutTime > 0.01f) ? atkContext.attackAnimFadeOutTime : 0.2f) / animation[attackAnimName].speed;
        // Waits until fadeOutTime before the clip's end: length 1.5, time 0.6 and speed 1 with the
        // 0.2 default fade give 0.9 - 0.2 = 0.7 s.
        float remainedTime = (animation[attackAnimName].length - animation[attackAnimName].time) / animation[attackAnimName].speed - fadeOutTime;
        if (remainedTime > 0.0f)
        {
            yield return new WaitForSeconds(remainedTime);
        }

        // now the attack is finished
        if (null != _mobSpawnTrigger)
            _mobSpawnTrigger.RemoveMobAttacker(_currAttackContext);

        if (null != _aiStrategy)
            _aiStrategy.EndAttack(_currTarget, atkContext);

        // end of the skill animation
        _applyRootMotion = false;
        _isEasingOutRootMotion = atkContext.isRootMotion;            // easing out the remained animation
        aiState = AIState.AckEnemy_IdleAfterAttack;

        animation.CrossFade(_animContext.idleAnim.name, fadeOutTime, PlayMode.StopAll);
        yield return new WaitForSeconds(fadeOutTime);

        // Root-motion attacks move the body locally, so the owning client sends the final position
        // and rotation to the network.
        if (atkContext.isRootMotion)
        {
            // send ultimate position sync packet
            if (IsOwnedByLocalPC())
                Network.Instance.SendSyncPosRotReq(GetObjectId(), this.transform.position, this.transform.rotation);
        }

        _isEasingOutRootMotion = false;
        // A zero weight clears the layer-1 attack state so it cannot show through later clips.
        animation[attackAnimName].weight = 0f;

        // Offline, the mob idles after a random 0.3x to 1.5x of attackDelay. Online, a large
        // position error switches to the catch-up state; otherwise the mob idles at once.
        if (Network.Instance._offlineMode)
        {
            float attackDelay = atkContext.attackDelay;

            yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f * attackDelay, 1.5f * attackDelay));
            StartCoroutine("Process_AIStateIdle");
        }
        else if (NeedSync())
        {
            // not waiting for delaySec because it wll sync its position immediately
            aiState = AIState.AckEnemy_SyncAfterHit;
            
            // blend out strongly with run animation
            animation.CrossFade(_animContext.runAnim.name, 0.1f);
        }
        else
        {
            StartCoroutine("Process_AIStateIdle");
        }
    }

    private void ProcessHitDetect(uint skillIndex, HitDetectContext hit_ctx, bool critical)
    {
        _allowRotationWhenAttack = hit_ctx.allowAttackRotation;
        if (null != _camController && hit_ctx.camShakeName.Length > 0)
            _camController.ShakeCamera_iTweenPath(hit_ctx.camShakeName, hit_ctx.camShakeDuration);

        if (hit_ctx.hitRadii < 0.01f)
        {
            return;
        }

        // Every character collider in the sphere is tested. Knocked-down characters, same-team
        // characters and colliders without a character controller are skipped.
        Collider[] colliders = Physics.OverlapSphere(hit_ctx.hitDetector.position, hit_ctx.hitRadii, TorchCharacterController.charLayerMask);
        foreach (Collider collider in colliders)
        {
            TorchCharacterController torchCharacterController = collider.transform.GetComponent<TorchCharacterController>();
            if(false == (bool)torchCharacterController
                || torchCharacterController.GetCharState() == TorchCharacterController.eCharState.e_Hit_Knockdowned
                || torchCharacterController.GetTeamID() == _teamID)
            {
                continue;
            }

            // Damage is recomputed per target from the skill percentage; online, CalcAttack gives
            // 0.
            int hitDamage = CalcAttack(hit_ctx.hitDamage);

            torchCharacterController.ProcessHit_Local(this.transform, skillIndex, 0, 0, hitDamage, hit_ctx.applyAttr, false, critical, this.transform.position, this.transform.rotation.eulerAngles.y);
        }
    }

    private void ProcessProjDetector(uint skillIndex, ProjectileSpawnContext proj_ctx, AIAttackType attackType, bool critical, Transform atkStartEffect)
    {
        _allowRotationWhenAttack = proj_ctx.allowAttackRotation;
        if (null != _camController && proj_ctx.camShakeName.Length > 0)
            _camController.ShakeCamera_iTweenPath(proj_ctx.camShakeName, proj_ctx.camShakeDuration);

        Transform newProjectile;
        if(null != atkStartEffect && proj_ctx.isContinuedFromAttackStartEffect)
        {
            newProjectile = Instantiate(proj_ctx.projectilePrefab
                , atkStartEffect.position, this.transform.rotation) as Transform;
        }
        else
        {
            newProjectile = Instantiate(proj_ctx.projectilePrefab
                , proj_ctx.parent.transform.position, this.transform.rotation) as Transform;
        }

        // Every ProjectileBase in the spawned object gets the same damage, target, skill index and
        // critical flag. Only Projectile_Attached also passes the parent.
        ProjectileBase[] projScripts = newProjectile.GetComponentsInChildren<ProjectileBase>();
        foreach(var projScript in projScripts)
        {
            projScript.Initialize(proj_ctx.damage, this.transform, this._currTarget, skillIndex, proj_ctx.applyAttr
                , ((attackType == AIAttackType.Projectile_Attached) ? proj_ctx.parent : null), critical);
        }
    }

    protected override void OnFootStepEvt(int footIndex)
    {
        base.OnFootStepEvt(footIndex);

        // Shakes only while chasing, with a shake name set, a camera controller present and the
        // random roll below _footstepCamshakeProb.
        if (this.aiState == AIState.AckEnemy_Chase_Run
            && _footstepCamShakeName != null
            && UnityEngine.Random.Range(0.0f, 1.0f) < _footstepCamshakeProb
            && null != _camController)
        {
            _camController.ShakeCamera_iTweenPath(_footstepCamShakeName, _footstepCamshakeDuration);
        }
    }

    private void OnPlayNormalAttackSound(int attackIdx)
    {
        PlaySound(aiContext.normalAttacks[attackIdx].attackSound.clipToPlay, 0.6f);
    }

    private void OnPlaySpecialAttackSound(int attackIdx)
    {
        PlaySound(aiContext.specialAttacks[attackIdx].attackSound.clipToPlay, 0.6f);
    }

    /**
     * PRECONDITION:
     *  RETURNS:
     *      >= 0
     */
    private int CalcGainedExp(int attackerLevel)
    {
        // At the maximum level no experience is given. Otherwise the reward scales with how far
        // the attacker's level is above (positive diff) or below this mob's, adding 0.5 before
        // truncating. With 50 base exp, diff 1 gives 45, diff 4 gives 25, diff 5 gives 3, and 6 or
        // more gives 0.
        if (attackerLevel == JDLevelUpTable.GetMaxLevel())
            return 0;

        int diff = attackerLevel - _level;
        if (diff <= -3)
            return (int)(_gainedExpWhenKill * 1.2f + 0.5f);
        if (diff == -2)
            return (int)(_gainedExpWhenKill * _RAGE_MODE_SPEEDMODIFIER + 0.5f);
        if (diff == -1)
            return (int)(_gainedExpWhenKill * 1.0f + 0.5f);
        if (diff == 0)
            return (int)(_gainedExpWhenKill);
        if (diff == 1)
            return (int)(_gainedExpWhenKill * 0.9f + 0.5f);
        if (diff == 2)
            return (int)(_gainedExpWhenKill * 0.8f + 0.5f);
        if (diff == 3)
            return (int)(_gainedExpWhenKill * 0.7f + 0.5f);
        if (diff == 4)
            return (int)(_gainedExpWhenKill * 0.5f + 0.5f);
        if (diff == 5)
            return (int)(_gainedExpWhenKill * 0.05f + 0.5f);
        return 0;
    }

    private void KillSummonOwningMobs(Transform attacker, Vector3 attackPos)
    {
        // Needs an attacker. Then, for each spawner under this mob's summon spawners, pending
        // spawns are cancelled and every managed mob that came from that spawner is killed with
        // the same attacker and position.
        if (null == attacker)
            return;
        if (null == summonContext._summonSpawnerContexts || summonContext._summonSpawnerContexts.Length == 0)
            return;
        foreach (var spawnerCtx in summonContext._summonSpawnerContexts)
        {
            if (null == spawnerCtx._summonSpawner)
                continue;

            TorchMobSpawner[] summonSpawners = spawnerCtx._summonSpawner.GetComponentsInChildren<TorchMobSpawner>();
            foreach (var summonSpawner in summonSpawners)
            {
                summonSpawner.CancelMobSpawn();

                foreach (DictionaryEntry entry in ObjectManager.Instance.GetObjectTable())
                {
                    Transform mob = entry.Value as Transform;
                    TorchMobAIController mobAIController = mob.GetComponent<TorchMobAIController>();
                    if (null != mobAIController && mobAIController._mobSpawner == summonSpawner)
                    {
                        mobAIController.Kill(attacker, attackPos);
                    }
                }
            }
        }
    }

    override public void Kill(Transform attacker, Vector3 attackPos)
    {
        base.Kill(attacker, attackPos);

        // Stopping these coroutines first means no state coroutine can restart idle or an attack
        // after death; ResetAIAttackState then releases an attack that was in progress.
        StopCoroutine("Process_AIStateSpawn");
        StopCoroutine("Process_AIStateIdle");
        StopCoroutine("Process_AIStateChase");
        StopCoroutine("Process_AIStateAttack");
        ResetAIAttackState();
        StopCoroutine("Process_AIStateHit");

        ShowMoveEffect(false);

        // kill itself and mobs owning attachint to this object
        KillSummonOwningMobs(attacker, attackPos);

        // Restores the saved mesh colors in case a hit flash was tinting them.
        for(int i=0; i<_skinnedMeshes.Length; i++)
        {
            if (null == _skinnedMeshes[i])
                continue;
            _skinnedMeshes[i].renderer.material.color = _skinnedMeshColors[i];
        }

        TorchPCLocalController pcController = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
        if (null != pcController)
        {
            // If the local PC was auto-targeting this mob, SetAutoTarget is called.
            if (pcController.GetCurrentAutoTarget() == this.transform)
            {
                pcController.SetAutoTarget();
            }

            // In single-player normal and time-attack modes, experience is given on any kill, even
            // one made by another character.
            if (JDConfig.Instance.IsSingleNormal() || JDConfig.Instance.IsSingleTimeAttack())
            {
                int gainedExp = CalcGainedExp(pcController.Level);
                _uiController.ShowGainedExp(this.transform, gainedExp);
                pcController.UpdateExp(gainedExp);
            }

            // count the kill only when the local PC made it
            if (attacker == ObjectManager.Instance.GetLocalPC())
            {
                pcController.AddKillCount(GetObjectType(), _isChampion, _isBoss);

                // In time-attack mode, a kill by the local PC adds time, which is shown rounded to
                // whole seconds.
                if (JDConfig.Instance.IsTimeAttack())
                {
                    float extendedTimeSec = TimeAttackContext.Instance.GetGainedTimePerMob();
                    _uiController.ShowGainedTime(this.transform, (int)(extendedTimeSec + 0.5f));
                    TimeAttackContext.Instance.ExtendTimeLimitBy(extendedTimeSec, this.transform.collider.bounds.center);
                }
            }
        }

        // PlayCharDeath takes over from here and ends by destroying the character.
        StartCoroutine("PlayCharDeath", attackPos);
    }

    public override ResistPriority GetResistPriority(int hitSkillIndex)
    {
        // Starts from a copy of the mob's own priorities so the stored values are not changed.
        ResistPriority resistPriority = new ResistPriority(_resistPriority._hitStateResistPriority, _resistPriority._pushResistPriority);
        // A skill index uses that skill's priorities, taking the larger of mob and skill per
        // field. -1 uses the attack in progress, if any. An index past both lists keeps the mob's
        // own values.
        if (hitSkillIndex != -1)
        {
            var atkContext = GetAttackContextBySkillIndex((uint)hitSkillIndex);
            if (null == atkContext)
                return resistPriority;
            resistPriority._pushResistPriority = Mathf.Max(resistPriority._pushResistPriority, atkContext.resistPriority._pushResistPriority);
            resistPriority._hitStateResistPriority = Mathf.Max(resistPriority._hitStateResistPriority, atkContext.resistPriority._hitStateResistPriority);
        }
        else if (this.aiState == AIState.AckEnemy_Attack
            && null != _currAttackContext)
        {
            resistPriority._pushResistPriority = Mathf.Max(resistPriority._pushResistPriority, _currAttackContext.resistPriority._pushResistPriority);
            resistPriority._hitStateResistPriority = Mathf.Max(resistPriority._hitStateResistPriority, _currAttackContext.resistPriority._hitStateResistPriority);
        }

        return resistPriority;
    }

    protected override void ClearSyncMove()
    {
        // Setting the sync target to the current position makes NeedSync report no error until a
        // new target arrives.
        _attackPosSyncVec = this.transform.position;
    }

    /**
     * pushRotation: rotate y relevant to the direction of attacker
     */
    public override void HitEffect(Transform attacker, int hitSkillIndex, TorchCharacterController.HitStatusAttr attr, float pushRotation, bool applyLocalHitResponse)
    {
        Vector3 attackerPos = attacker.position;

        bool reservedHitState = false;
        bool reservedPushedState = false;
        // CalcResist decides from the attacker, skill and attribute whether a hit state and a push
        // back apply; the strategy may then cancel the whole reaction.
        CalcResist(attacker, hitSkillIndex, attr, ref reservedHitState, ref reservedPushedState);

        if (null != _aiStrategy && !_aiStrategy.ProcessHit_StatusAttr(attr))
            return;

        // At zero HP the hit flash still plays before Kill takes over.
        if (_currHP <= 0)
        {
            StopCoroutine("UpdateCharHitColor");
            StartCoroutine("UpdateCharHitColor", attr);
            StopCoroutine("WaitForHitEffectEnd");
            StartCoroutine("WaitForHitEffectEnd");

            Kill(attacker, attackerPos);
        }
        else
        {
            // While knocked down and not yet standing up, only the flash plays; no new hit state
            // or push back is applied.
            if (_charState == TorchCharacterController.eCharState.e_Hit_Knockdowned
                && !_knockdownStandUp)
            {
                if (!_isLastAttackBlocked)
                {
                    StopCoroutine("UpdateCharHitColor");
                    StartCoroutine("UpdateCharHitColor", attr);
                    StopCoroutine("WaitForHitEffectEnd");
                    StartCoroutine("WaitForHitEffectEnd");
                }
                return;
            }
            
            // Blocked hits and warps skip both the flash and any reaction.
            if (!_isLastAttackBlocked && !aiContext._isWarping)
            {
                StopCoroutine("UpdateCharHitColor");
                StartCoroutine("UpdateCharHitColor", attr);
                StopCoroutine("WaitForHitEffectEnd");
                StartCoroutine("WaitForHitEffectEnd");

                // A mob already standing up from a knockdown is not put into a new hit state; it
                // gets the lighter hit reaction instead.
                bool forceApplyOnSattes = (_charState == TorchCharacterController.eCharState.e_Hit_Knockdowned && _knockdownStandUp);
                if (reservedHitState && !forceApplyOnSattes)
                {
                    StopCoroutine("Process_AIStateIdle");
                    StopCoroutine("Process_AIStateChase");
                    StopCoroutine("Process_AIStateAttack");
                    ResetAIAttackState();
                    StopCoroutine("Process_AIStateHit");

                    // pushRotation points from the attacker toward this mob, so adding 180 degrees
                    // turns the mob to face where the hit came from.
                    transform.rotation = Quaternion.Euler(0.0f, 180.0f + pushRotation, 0.0f);

                    StartCoroutine("Process_AIStateHit", attr);
                }
                else if (null != attacker)
                {
                    StartCoroutine(Process_HitReaction(false));
                }
            }

            // Each attacker ID adds at most one entry to _pushBackList, and a push coroutine
            // starts only if none is running.
            if (_charState != eCharState.e_Hit_Knockdowned && reservedPushedState && !aiContext._isWarping)
            {
                // push back
                TorchCharacterController attackerCharController = attacker.GetComponent<TorchCharacterController>();
                if (null != attackerCharController)
                {
                	uint pusherObjId = attackerCharController.GetObjectId();
                    PushBackContext pushContext = new PushBackContext(pusherObjId, pushRotation, attr.pushBackDist
                        , attr.pushBackDuration, transform);

                	if (!_pushBackList.ContainsKey(pusherObjId))
                		_pushBackList.Add(pusherObjId, pushContext);
	                if (!_isPushedByHit)
	                    StartCoroutine(Process_PushByHit(attacker));
	            }
            }

            // Elemental effects start only for unblocked hits whose attribute marks the start of
            // an elemental effect.
            if (!_isLastAttackBlocked && attr._elementalType != ElementalType.Elemental_None)
            {
                if (attr._isStartElemental)
                    SetElementalAttr(attacker, attr);
            }
        }
    }

    protected override bool SetElementalAttr(Transform attacker, TorchCharacterController.HitStatusAttr attr)
    {
        if (null == attacker)
            return false;

        TorchCharacterController torchCharCtrlr = attacker.GetComponent<TorchCharacterController>();
        if (null == torchCharCtrlr)
            return false;

        // Offline, elemental damage comes from the attacker's CalcAttack on the rounded affect
        // value; online it is set to 0.
        if (Network.Instance._offlineMode)
        {
            _elementalAttackerContext.damage = torchCharCtrlr.CalcAttack((int)(attr._elementalContext._elementalAffectVal + 0.5f));
        }
        else
        {
            // will be calculated from the server
            _elementalAttackerContext.damage = 0;
        }

        _elementalAttackerContext.attr = attr;

        return base.SetElementalAttr(attacker, attr);
    }

    private IEnumerator Process_AIStateHit(TorchCharacterController.HitStatusAttr attr)
    {
        bool isKnockdowned = attr.isKnockdowned;
        // Without a standing hit clip, a standing hit goes straight back to idle. A knockdown
        // without its clip plays as a standing hit.
        if (!isKnockdowned && null == _animContext.hit_standingAnim)
        {
            StartCoroutine("Process_AIStateIdle");
            yield break;
        }

        if (isKnockdowned && null == _animContext.hit_knockdownAnim)
            isKnockdowned = false;

        StopCoroutine("Process_AIStateSpawn");
        // A hit can interrupt spawning, so meshes, collider and effects are put into their
        // after-spawn state.
        ResetSpawnState();

        _moveSpeed = 0.0f;

        aiState = AIState.AckEnemy_Hit;
        _charState = (isKnockdowned) ? eCharState.e_Hit_Knockdowned : eCharState.e_Hit_Standing;
        // Knockdowns move the body by root motion; standing hits do not.
        _applyRootMotion = isKnockdowned;

        _knockdownStandUp = false;

        // start to standing up
        AnimationState hitAnimState = animation[isKnockdowned ? _animContext.hit_knockdownAnim.name : _animContext.hit_standingAnim.name];

        // The roll must exceed 0.7, so about 30% of knockdowns use an extra clip when any exist.
        if (isKnockdowned && _extraHitKnockdownAnims.Length > 0 && UnityEngine.Random.Range(0f, 1f) > 0.7f)
            hitAnimState = animation[_extraHitKnockdownAnims[UnityEngine.Random.Range(0, _extraHitKnockdownAnims.Length)].name];
        
        // LateUpdate's legacy root motion offsets the body from this start position.
        _animContext.rootMotionStartPos = transform.position;

        hitAnimState.layer = 1;
        hitAnimState.time = 0.0f;
        float hitAnimSpeed = isKnockdowned ? _animContext.hit_knockdownAnimPlayRate : _animContext.hit_standingAnimPlayRate;
        hitAnimState.speed = (hitAnimSpeed == 0) ? 1.0f : hitAnimSpeed;

        // Spreads hit speeds by object ID so grouped mobs do not react in unison: ID 7 gives 0.8 +
        // 1 × 0.1 = 0.9 times the play rate.
        float animSpeedSpreadRate =  0.8f + (_objectId % 6) * 0.1f;
        hitAnimState.speed *= animSpeedSpreadRate;
        float saveHitAnimSpeed = hitAnimState.speed;

        bool needSync = NeedSync();
        // With a pending position error, the clip runs 20% faster, and the time saved is spent
        // running to the synced position below.
        if (needSync)
            hitAnimState.speed *= 1.2f;

        float blendOutTime = 0.25f;
        // The last 0.25 clip seconds are left for the blend to idle.
        float hitPlayLength = hitAnimState.length - blendOutTime;

        animation.CrossFade(hitAnimState.name, 0.1f, PlayMode.StopAll);
        yield return new WaitForSeconds(hitPlayLength / hitAnimState.speed);

        // to prevent jerk motion when returning to idle state
        if (_animContext.applyLegacyRootMotion)
            _applyRootMotion = false;
        // Marks the stand-up phase, in which HitEffect no longer restarts the hit state.
        _knockdownStandUp = isKnockdowned;

        float adjustedBlendOutTime = blendOutTime / hitAnimState.speed;

        animation[_animContext.idleAnim.name].time = 0.0f;
        animation.CrossFade(_animContext.idleAnim.name, adjustedBlendOutTime, PlayMode.StopAll);
        yield return new WaitForSeconds(adjustedBlendOutTime);

        hitAnimState.weight = 0;
        _applyRootMotion = false;

        if (needSync)
        {
            aiState = AIState.AckEnemy_SyncAfterHit;
            // Time gained by the faster clip: with length 1.0 and speeds 1.0 and 1.2, this is 1.0
            // - 0.833 = 0.167 s of catch-up running, which Update performs in
            // AckEnemy_SyncAfterHit.
            float saveTimeForSync = (hitPlayLength / saveHitAnimSpeed) - (hitPlayLength / hitAnimState.speed);
            
            // blend out strongly with run animation
            animation.CrossFade(_animContext.runAnim.name, 0.0f, PlayMode.StopAll);

            float remainedTime = Mathf.Max(saveTimeForSync, 0.0f);
            if (remainedTime > 0.0f)
            {
                yield return new WaitForSeconds(remainedTime);
            }

            // Restores the original clip speed on the shared animation state.
            hitAnimState.speed = saveHitAnimSpeed;
        }

        if (null != _aiStrategy)
            _aiStrategy.EndHitState(attr);

        _knockdownStandUp = false;

        StartCoroutine("Process_AIStateIdle");
    }

    public override bool ProcessHit_Local_ByObj(Transform attacker, int damage, TorchCharacterController.HitStatusAttr applyAttr)
    {
        // Hits from objects rather than characters use skill 0 and a rotation pointing from the
        // attacker toward this mob, then run the full hit reaction with skill -1.
        Vector3 attackDir = transform.position - attacker.position;
        attackDir.y = 0;
        Quaternion rot = Quaternion.LookRotation(attackDir);
        if (!base.ProcessHit_Local(attacker, 0, 0, 0, damage, applyAttr, false, false, attacker.position, rot.eulerAngles.y))
            return false;

        if (!Network.Instance._offlineMode)
        {
            // send hit packet to server
            Network.Instance.SendHitReq(attacker.GetComponent<TorchCharacterController>(), this
                , 0, 0, 0, rot.eulerAngles.y, false);
        }

        HitEffect(attacker, -1, applyAttr, rot.eulerAngles.y, false);

        return true;
    }

    /// <summary>
    /// Online, damage stays as given. Offline, all damage is 0 inside the 0.3 s window after a
    /// block; otherwise a block roll may zero it and open a new window. Failing that, armor reduces
    /// it as damage*100/(100+2*armor), rounded, so 100 against armor 50 gives 50.
    /// </summary>
    protected override void CalcDamage(Transform attacker, ref int damage, ref bool isCritical, HitStatusAttr attr)
    {
        // calculating damage if it is offline mode
        if (!Network.Instance._offlineMode)
        {
            return;
        }

        // blocking attack process
        if (_isLastAttackBlocked && _currAttackBlockTime < _attackBlockDuration)
        {
            damage = 0;
            return;
        }

        float prob = 0.01f * UnityEngine.Random.Range(0, 100);
        if (prob < aiContext.prob_BlockAttack)
        {
            damage = 0;
            _isLastAttackBlocked = true;
            _currAttackBlockTime = 0.0f;
            return;
        }

        _isLastAttackBlocked = false;

        //////////////////////////////////

        damage = (int)(damage * 100 / (100 + 2 * _armor) + 0.5f);
        if (damage < 0)
            damage = 0;

        // The local PC's critical uses the shared critical multiplier, and rage mode adds its own
        // rate; any other attacker's critical doubles the damage.
        if ((Transform)ObjectManager.Instance.GetLocalPC() == attacker)
        {
            if (isCritical)
                damage = (int)(damage * JDGameData.CritDmg + 0.1f);

            TorchPCLocalController attackerCtrl = attacker.GetComponent<TorchPCLocalController>();
            if (attackerCtrl.IsRageMode())
                damage = (int)(damage * attackerCtrl.GetRageDmgRate() + 0.1f);
        }
        else
        {
            if (isCritical)
                damage *= 2;
        }
    }

    /// <summary>
    /// Turns a skill percentage into damage offline, truncating: _attack 40 with 150 gives 60.
    /// Online it returns 0.
    /// </summary>
    public override int CalcAttack(int skillPer)
    {
        if (Network.Instance._offlineMode)
        {
            int val = (int)(_attack * (skillPer / 100.0f));
            return (int)val;
        }
        else
            return 0;
    }

    private void ResetSpawnState()
    {
        showAllSkinnedMeshes(true);

        DoAfterSpawnAnimation();
        
        ShowSpawnEffect(false);
    }

    public override bool ProcessHit_Local(Transform attacker, uint skillIndex, uint comboIndex, uint hitDetectIndex
                                                , int damage, HitStatusAttr applyAttr
                                                , bool isProjectile, bool isCritical, Vector3 skillStartPos, float skillStartRotY)
    {
        // The strategy and then the base class may each reject the hit; in that case nothing else
        // happens and false is returned.
        if (null != _aiStrategy && !_aiStrategy.ProcessHit_Local(attacker, skillIndex, comboIndex, hitDetectIndex, damage, applyAttr, isProjectile, isCritical, skillStartPos, skillStartRotY))
            return false;

        if (!base.ProcessHit_Local(attacker, skillIndex, comboIndex, hitDetectIndex, damage, applyAttr
                                                , isProjectile, isCritical, skillStartPos, skillStartRotY))
            return false;

        // offline attack without attacker
        if (null == attacker)
        {
            // Offline hits without an attacker only check for death; they never run the hit
            // reaction and always return false.
            if (Network.Instance._offlineMode && _currHP <= 0)
            {
                Kill(null, transform.position + transform.forward);
            }
            return false;
        }

        TorchPCLocalController attackerLocal = attacker.GetComponent<TorchPCLocalController>();
        if (null != attackerLocal)
        {
            // Skill 0 with combo 2 counts as the last hit of a combo and shakes the camera the
            // same way rage mode does.
            bool isLastHitInCombo = (skillIndex == 0 && comboIndex == 2);
            if (attackerLocal.IsRageMode() || isLastHitInCombo)
            {
                if (null != _camController)
                    _camController.ShakeCamera_iTweenPath("Critical", 0.45f);
            }

            // sending to network
            if (!Network.Instance._offlineMode)
                Network.Instance.SendHitReq(attackerLocal, this, skillIndex, comboIndex, hitDetectIndex, skillStartRotY, isCritical);

            // playing hit sound
            int multiHitCount = attackerLocal.GetCurrentMultiHitIndex();
            // Hit sounds play only for the first three hits of a multi-hit, and never for a
            // blocked hit.
            if (multiHitCount < 3 && !_isLastAttackBlocked)
            {
                PlayHitSound(attacker, (int)skillIndex, multiHitCount);
            }
        }

        TorchPCSimulatedController attackerSimulated = attacker.GetComponent<TorchPCSimulatedController>();
        // The hit reaction runs only for player attackers, local or simulated.
        if (null != attackerLocal || null != attackerSimulated)
        {
            HitEffect(attacker, (int)skillIndex, applyAttr, skillStartRotY, false);
        }

        return true;
    }

    public override bool ProcessHit_Simulated(Transform attacker, Vector3 attackPos
                                            , uint skillIndex, uint comboIndex, uint hitDetectIndex
                                            , obritia.Game.DamageNoti.TargetInfo targetInfo)
    {
        Vector3 sentPos = Network.ToVector(targetInfo.pos);
        Vector3 resultPos = Network.ToVector(targetInfo.resultPos);

        TorchPCLocalController localPCController = attacker.GetComponent<TorchPCLocalController>();
        // When another player hit this mob, its sync target is the server's result position. If
        // the result is more than 0.5 units from the sent position, it is cut at the first wall in
        // between. Hits by the local PC keep the mob where it is.
        if (null == localPCController)
        {
            SetAttackPosSync(resultPos);

            if (NeedSync())
            {
                // checking if synchronized position is wall and then clamp it
                Vector3 targetDir = resultPos - sentPos;
                targetDir.y = 0.0f;

                RaycastHit wallHit;
                if (targetDir.sqrMagnitude > 0.25f &&
                    Physics.Raycast(sentPos + 0.1f * Vector3.up, targetDir, out wallHit, targetDir.magnitude,
                                TorchCharacterController.bgObjLayerMask | TorchCharacterController.bgVerticalCollisionLayerMask | TorchCharacterController.bgDynamicObstacleLayerMask))
                {
                    SetAttackPosSync(wallHit.point);
                }
            }
        }
        else
        {
            SetAttackPosSync(transform.position);
        }

        return base.ProcessHit_Simulated(attacker, attackPos
                                                , skillIndex, comboIndex, hitDetectIndex
                                                , targetInfo);
    }

    private void PlayDeathAnim(string animName)
    {
        // A high layer and ClampForever hold the last death frame above anything else that is
        // playing.
        animation[animName].layer = 20;
        animation[animName].wrapMode = WrapMode.ClampForever;
        _animContext.rootMotionStartPos = transform.position;
        animation.CrossFade(animName, 0.1f, PlayMode.StopAll);
    }

    /**
     * ItemDrop
     */
    public void ClearItemDropList()
    {
        listItemDropGroups.Clear();
    }

    public void AddItemDropList(TorchItemDef.ItemDropGroup[] itemDrops)
    {
        // Null adds nothing. Entries are appended, so ClearItemDropList must run first to replace
        // the list.
        if (null == itemDrops)
            return;
        foreach(var item in itemDrops)
        {
            listItemDropGroups.Add(item);
        }
    }

    /**
     * Death Dissolve
     */
    private IEnumerator PlayCharDeath(Vector3 attackerPos)
    {
        _charState = eCharState.e_Dead;
        
        _currTarget = null;
        _isPushedByHit = false;

        TurnOffElementalEffects();
        StopAllElementalAffects();

        if(null != _blockEffect)
        {
            _blockEffect.gameObject.SetActiveRecursively(false);
        }

        _uiController.HideMobHP(this.transform);

        // Summoning and warping stop here. ResetWarpState puts materials back in case a warp was
        // mid-dissolve, and Clear empties the summon data.
        StopCoroutine("Process_AIStateSummon");
        StopCoroutine("Process_Warp");
        ResetWarpState();
        summonContext.Clear();

        // dead sound
        if(_deadSoundClips.Length > 0)
        {
            PlaySound(_deadSoundClips[UnityEngine.Random.Range(0, _deadSoundClips.Length)], 1.0f);
        }

        // spawn items
        if (listItemDropGroups.Count > 0)
        {
            // Items spread over a radius equal to the collider's depth, with a minimum of 1.8.
            TorchItemManager.Instance.DropItemToGround(listItemDropGroups.ToArray()
                , this.transform.position, Mathf.Max(this.transform.collider.bounds.size.z, 1.8f), this.transform.rotation
                , 60.0f);
        }

        float deadAnimBlendOutTime = _animContext.deadAnimBlendOutTime;
        // Time the body stays after the death clip, either dissolving or simply waiting.
        float deathDelaySec = 2.5f;

        string deadAnimName;
        // The flying death is used when such a clip exists and the mob is not already knocked
        // down; the mob faces the attacker and moves by root motion.
        if (null != _animContext.dead_FlyAnim && this.IsKnockdowned() == false)
        {
            // for dying animation
            aiState = AIState.Dead_Flying;

            // calc attack direction
            Vector3 attackDir = this.transform.position - attackerPos;
            attackDir.y = 0;
            this.transform.rotation = Quaternion.LookRotation(-attackDir);

            // The roll must exceed 0.75, so about 25% of flying deaths use an extra clip when any
            // exist.
            if (_extraDieAnims.Length > 0 && UnityEngine.Random.Range(0f, 1f) > 0.75f)
                deadAnimName = _extraDieAnims[UnityEngine.Random.Range(0, _extraDieAnims.Length)].name;
            else
                deadAnimName = _animContext.dead_FlyAnim.name;
            _applyRootMotion = true;

            animation[deadAnimName].speed = _animContext.deadAnimPlayRate;
            PlayDeathAnim(deadAnimName);

            // Waits the clip length minus the blend-out time at the death play rate: length 3.0,
            // blend 0.5 and rate 1 wait 2.5 s.
            float duration = (animation[deadAnimName].length - deadAnimBlendOutTime) / _animContext.deadAnimPlayRate;
            if (duration > 0)
                yield return new WaitForSeconds(duration);

            if (!_animContext.applyLegacyRootMotion)
                _applyRootMotion = false;

            _isEasingOutRootMotion = true;
        }
        else
        {
            // for dying animation
            aiState = AIState.Dead_Normal;
            deadAnimName = _animContext.dead_standingAnim.name;
            animation[deadAnimName].speed = _animContext.deadAnimPlayRate;
            this.PlayDeathAnim(deadAnimName);

            float deadStateDuration = (animation[deadAnimName].length - deadAnimBlendOutTime) / _animContext.deadAnimPlayRate;

            if (_deadCamshakeDelayTime > 0.0f && _deadCamshakeDelayTime < deadStateDuration)
            {
                yield return new WaitForSeconds(_deadCamshakeDelayTime);

                _camController.ShakeCamera_iTweenPath(_deadCamShakeName, _deadCamshakeDuration);

                yield return new WaitForSeconds(deadStateDuration - _deadCamshakeDelayTime);
            }
            else
            {
                yield return new WaitForSeconds(deadStateDuration);
            }
        }

        // start dissolve effect
        if (aiContext._deathDissolve
            && TorchQualitySetting.Instance.IsHighQuality())
        {
            // The dissolve swaps in the shared material with each mesh's texture and tint, then
            // raises _SliceAmount from 0 to 1 over deathDelaySec.
            for (int i = 0; i < _skinnedMeshes.Length; i++)
            {
                if (null == _skinnedMeshes[i])
                    continue;

                Texture mainTex = _skinnedMeshes[i].renderer.material.mainTexture;
                Color mainColor = _skinnedMeshes[i].renderer.material.GetColor("_Color");

                _skinnedMeshes[i].renderer.material = TorchGlobalPrefabs.Instance._deathDissolveMat;
                _skinnedMeshes[i].renderer.material.mainTexture = mainTex;
                _skinnedMeshes[i].renderer.material.SetColor("_Color", mainColor);
            }

            float accumTime = 0.0f;
            while (accumTime < deathDelaySec)
            {
                for (int i = 0; i < _skinnedMeshes.Length; i++)
                {
                    if (null == _skinnedMeshes[i])
                        continue;
                    _skinnedMeshes[i].renderer.material.SetFloat("_SliceAmount", accumTime / deathDelaySec);
                }

                yield return null;
                accumTime += Time.deltaTime;
            }
        }
        else
        {
            yield return new WaitForSeconds(deathDelaySec);
        }

        turnOffAllInGameEffects();
        // StopAllCoroutines ends anything still running, the idle loop included, before
        // DestroyChar is called.
        StopAllCoroutines();
        DestroyChar(this.transform, 0f);
    }

    /**
     * Called from AI Manager
     */
    public void AttackTarget(uint skillIndex, bool critical, float preAttackDelay)
    {
        // Drops any chase correction and takes the critical flag from the caller instead of
        // rolling. The delay is clamped to at least 0.15 so the blend in Process_AIStateAttack
        // keeps its full time.
        _chaseSyncVec = Vector3.zero;
        _isCurrAttackCritical = critical;

        _preAttackDelay = preAttackDelay;
        if (_preAttackDelay < 0.15f)
            _preAttackDelay = 0.15f;

        StartCoroutine("Process_AIStateAttack", GetAttackContextBySkillIndex(skillIndex));
    }

    public bool IsOwnedByLocalPC()
	{
		// This client owns the mob when the mob targets the local PC. It also owns it when this
		// client is the room host and the mob has no target or targets a non-player.
		if (_currTarget == ObjectManager.Instance.GetLocalPC())
			return true;
		if (null == _currTarget && 
			Network.Instance._roomContext.hostObjectId_ == ObjectManager.Instance.GetLocalPCObjectId())
			return true;
		if (null != _currTarget && 
			!_currTarget.GetComponent<TorchCharacterController>()._isPC && 
		    Network.Instance._roomContext.hostObjectId_ == ObjectManager.Instance.GetLocalPCObjectId())
			return true;
		return false;
	}

    /**
     * success == true if state changed
     * success == false if failed to pathfinding for this frame
     */
    private bool UpdateChaseThruPath()
    {
        // Returns false when no path is being followed, so Update falls back to a direct chase.
        if (null == _pathFinderLogic || !_isMoveAlongPath)
            // failed to found way point
            return false;

        // generate dummy target
        Vector3 dummyTarget = _foundPath.vectorPath[_currWayPointIndex];

        // distance to check if you are arrived at waypoint
        float moveDistThisFrame = _moveSpeed * Time.deltaTime;
        Vector3 dirToTarget = dummyTarget - transform.position;
        dirToTarget.y = 0;
        Vector3 dirToNextFrameTarget = dummyTarget - (transform.position + moveDistThisFrame * transform.forward);
        dirToNextFrameTarget.y = 0;

        // The arrival radius grows with speed: 5 units per second gives 0.15.
        float waypointThreshold = 0.03f * _moveSpeed;

        // A step counts as arrival also when the point one step ahead lies beyond the waypoint,
        // which makes the two vectors point roughly opposite ways.
        if (dirToTarget.sqrMagnitude < waypointThreshold * waypointThreshold
            || Vector3.Dot(dirToTarget, dirToNextFrameTarget) < -0.97f)
        {
            _currWayPointIndex++;

            // arrived at final target
            if (_currWayPointIndex == _foundPath.vectorPath.Length)
            {
                // Past the last waypoint, the path ends and the direct chase resumes.
                _currPathFindingAccum = 0.0f;
                _isMoveAlongPath = false;
                return false;
            }

            // calc dir with target
            dirToTarget = _foundPath.vectorPath[_currWayPointIndex] - transform.position;
            dirToTarget.y = 0;
            transform.rotation = Quaternion.RotateTowards(transform.rotation
                                        , Quaternion.LookRotation(dirToTarget), 900.0f * Time.deltaTime);

			RaycastHit wallHit;
            // A clear line to the target ends path following early, and the owning client sends
            // its position.
            if (!Physics.Raycast(transform.position + 0.1f * Vector3.up, _currTargetDir, out wallHit, 
                _currTargetDir.magnitude, TorchCharacterController.bgObjLayerMask | TorchCharacterController.bgVerticalCollisionLayerMask | TorchCharacterController.bgDynamicObstacleLayerMask))
            {
                _foundPath = null;
                _currWayPointIndex = -1;
                _currPathFindingAccum = 0.0f;
                _isMoveAlongPath = false;

                // request sync move
                if (IsOwnedByLocalPC())
                    Network.Instance.SendSyncPosRotReq(GetObjectId(), this.transform.position, this.transform.rotation);
                return false;
            }

            // Each new waypoint is announced to the network by the owning client.
            if (IsOwnedByLocalPC())
                Network.Instance.SendMoveReq(this.transform.position, _foundPath.vectorPath[_currWayPointIndex],
                    _moveSpeed, GetObjectId());
        }
        else
        {
            // Between waypoints, the mob turns at up to 900 degrees per second and steps forward
            // by this frame's distance.
            transform.rotation = Quaternion.RotateTowards(transform.rotation
                                        , Quaternion.LookRotation(dirToTarget), 900.0f * Time.deltaTime);
            transform.Translate(moveDistThisFrame * Vector3.forward);
        }

        return true;
    }

    public void SetChaseSync(Vector3 syncVec)
    {
        // I should move it
        _chaseSyncVec = 0.5f * syncVec;
    }

    public void SetAttackPosSync(Vector3 syncVec)
    {
        _attackPosSyncVec = syncVec;
    }

    private void updateMoveSync(float moveSpeed)
    {
        if (null == _currTarget)
        {
            _chaseSyncVec = Vector3.zero;
            return;
        }

        if (_chaseSyncVec.sqrMagnitude > 0.0001f)
        {
            Vector3 targetDirection = _currTarget.transform.position - transform.position;
            targetDirection.y = 0;

            // Correction speed scales with the error relative to the distance to the target: an
            // error of 1, a distance of 4 and a move speed of 4 give 1 unit per second.
            float syncMoveSpeed = _chaseSyncVec.magnitude / targetDirection.magnitude * moveSpeed;

            Vector3 moveVec = _chaseSyncVec;
            moveVec.Normalize();
            moveVec *= syncMoveSpeed * Time.deltaTime;
            transform.Translate(moveVec);
            // A step larger than the remaining error clears it instead of overshooting.
            if (_chaseSyncVec.sqrMagnitude < moveVec.sqrMagnitude)
                _chaseSyncVec = Vector3.zero;
            else
                _chaseSyncVec -= moveVec;
        }
    }

    private bool NeedSync()
    {
        // this variable is also modified by the character`s constructor
        if (Network.Instance._offlineMode)
            return false;

        // checking if it is valid attackPos vec
        if ((_attackPosSyncVec - Vector3.zero).sqrMagnitude < 0.01f)
            return false;

        // distance to chase target
        Vector3 targetDir = _attackPosSyncVec - transform.position;
        targetDir.y = 0;

        // A sync is needed when the mob is more than 0.5 units away on the ground plane (0.25
        // squared). A sync target at the world origin counts as none.
        float maxSyncThreshold = 0.5f;
        if (targetDir.sqrMagnitude >= maxSyncThreshold * maxSyncThreshold)
            return true;

        return false;
    }

    private void Update()
    {
        // Paused time, death and warping freeze all per-frame AI.
        if (Time.timeScale < 0.01f)
            return;
        if (_charState == eCharState.e_Dead)
            return;
        if (aiContext._isWarping)
            return;

        // Advances the block window that CalcDamage checks.
        if (_isLastAttackBlocked)
        {
            _currAttackBlockTime += Time.deltaTime;
        }

        // Losing the target while chasing or attacking sends the mob back to idle.
        if (this.aiState == AIState.AckEnemy_Chase_Run || this.aiState == AIState.AckEnemy_Attack)
        {
            if (null == _currTarget)
            {
                LostTarget();
                return;
            }
        }

        // A mob being pushed by a hit skips turning and moving this frame.
        if (_isPushedByHit)
            return;

        // Catch-up running toward the synced position at 1.2x run speed. Within 0.5 units the mob
        // returns to Idle, and the rest of Update runs this frame.
        if (this.aiState == AIState.AckEnemy_SyncAfterHit)
        {
            _currTargetDir = _attackPosSyncVec - transform.position;
            _currTargetDir.y = 0.0f;
            if (_currTargetDir.sqrMagnitude > 0.25f)
            {
                transform.rotation = Quaternion.LookRotation(_currTargetDir);

                float moveDelta = _animContext.runSpeed * 1.2f * Time.deltaTime;
                UpdateMove(moveDelta);
                return;
            }
            else
            {
                animation.CrossFade(_animContext.idleAnim.name, 0.1f);
                aiState = AIState.Idle;
            }
        }

        bool isChaseState = (this.aiState == AIState.AckEnemy_Chase_Run);
        if(null != _currTarget
            && aiState != AIState.AckEnemy_Hit)
        {
            _currTargetDir = _currTarget.transform.position - transform.position;
            _currTargetDir.y = 0f;
            if (isChaseState)
            {
                // With bias 1 or 2, the direction gains a sideways part of 0.7 times its length,
                // about 35 degrees off the straight line, on one side or the other.
                Vector3 biasedSecDir = Vector3.zero;
                if (_chaseDirBiasIdx == 1)
                    biasedSecDir = Vector3.Cross(_currTargetDir, Vector3.up).normalized;
                else if (_chaseDirBiasIdx == 2)
                    biasedSecDir = Vector3.Cross(Vector3.up, _currTargetDir).normalized;

                biasedSecDir.y = 0;
                
                _currTargetDir += 0.7f * _currTargetDir.magnitude * biasedSecDir;
            }

            if (_currTargetDir.sqrMagnitude > 0.0001f)
            {
                // align toward to a target
                // in a case of "awards attack with move"
                bool rotationOnChase = false;
                // During an attack the mob turns toward the target only when the attack allows it;
                // otherwise it turns in cancelable states and right after an attack.
                if (aiState == AIState.AckEnemy_Attack)
                {
                    if (_allowRotationWhenAttack)
                        rotationOnChase = true;
                }
                else if (IsCancelableState() || aiState == AIState.AckEnemy_IdleAfterAttack)
                    rotationOnChase = true;

                if (rotationOnChase)
                {
                    float rotationSpeed = _animContext.rotateSpeed * Time.deltaTime;
                    if (rotationSpeed > 0.0001f)
                        transform.rotation = Quaternion.RotateTowards(transform.rotation
                                                            , Quaternion.LookRotation(_currTargetDir), _animContext.rotateSpeed*Time.deltaTime);
                }
            }
        }

        if (isChaseState)
        {
            // This smooths toward runSpeed scaled by the external speed multipliers.
            _moveSpeed = Mathf.Lerp(_moveSpeed, _moveSpeedFactor * _affect_SpeedModifier * _animContext.runSpeed, _animContext.speedSmoothing * Time.deltaTime);
            
            // When a path is being followed, path following replaces direct movement for this
            // frame.
            if (this.UpdateChaseThruPath())
            {
                return;
            }

            // The mob makes its own attack decisions here only offline.
            if (Network.Instance._offlineMode)
            {
                // process decision while it is offline mode
                // if close to target just jump into idle state
                if (_currTargetDir.sqrMagnitude < _minDistToTarget * _minDistToTarget)
                {
                    _moveSpeed = 0f;
                    animation.CrossFade(_animContext.idleAnim.name, 0.1f);
                }
                else if (animation[_animContext.runAnim.name].weight < 0.1)
                {
                    animation.CrossFade(_animContext.runAnim.name, 0.1f);
                }

                // After a block the interval drops to 1%, so a blocking mob counterattacks almost
                // at once: 2.0 becomes 0.02 s.
                float minDecisionInterval = _isLastAttackBlocked ? (0.01f * aiContext.decisionInterval) : aiContext.decisionInterval;
                if ((Time.time - _lastDecisionTime) >= minDecisionInterval)
                {
                    _lastDecisionTime = Time.time;

                    // melee skill first
                    if(DoMeleeAttack())
                    {
                        _isRunningInChaseState = false;
                    }
                    else if(DoRangeAttack())
                    {
                        _isRunningInChaseState = false;
                    }
                    else if(DoWarpMove())
                    {
                        _isRunningInChaseState = false;
                    }
                
                }
            }

            if (_isRunningInChaseState)
            {
                float moveDelta = _moveSpeed * Time.deltaTime;
                UpdateMove(moveDelta);
            }
        }
        else
        {
            // Leaving the chase stops path following.
            _isMoveAlongPath = false;
        }
    }

    private void UpdateMove(float moveDelta)
    {
        RaycastHit wallHit;
        // Casts ahead from just above the feet by this frame's step plus the collider's half
        // depth. A clear ray moves the mob and applies the chase correction; a blocked ray counts
        // toward a path request.
        if (!Physics.Raycast(transform.position + 0.1f * Vector3.up, transform.forward, out wallHit,
            moveDelta + transform.collider.bounds.extents.z, TorchCharacterController.bgObjLayerMask
                    | TorchCharacterController.bgVerticalCollisionLayerMask | TorchCharacterController.bgDynamicObstacleLayerMask))
        {
            transform.Translate(moveDelta * Vector3.forward);
            updateMoveSync(_moveSpeed);
        }
        else
        {
            // failed to move
            UpdatePathFinding();
        }
    }

    public void OnPathComplete(Path p)
    {
        if (p.error)
        {
            _foundPath = null;
            _currWayPointIndex = -1;
        }
        else
        {
            _foundPath = p;
            // Only the owning client follows the path and announces its first waypoint. A failed
            // or empty path leaves the mob chasing directly.
            if (_foundPath.vectorPath.Length > 0 && IsOwnedByLocalPC())
            {
                Network.Instance.SendMoveReq(this.transform.position, _foundPath.vectorPath[0],
                    _moveSpeed, GetObjectId());
                _isMoveAlongPath = true;
                _currWayPointIndex = 0;
            }
        }
    }

    public void ProcessPathFinding()
    {
        // Clearing the flag and timer lets UpdatePathFinding request again later; without a
        // target, no path is started.
        _isReqPathFinding = false;
        _currPathFindingAccum = 0f;

        if (null != _currTarget)
        {
            _pathFinderLogic.StartPath(transform.position, _currTarget.transform.position, OnPathComplete);
        }
    }

    private void UpdatePathFinding()
    {
        _currPathFindingAccum += Time.deltaTime;
        // A request waits until 0.2 s of blocked movement has built up, and only one request may
        // be pending at a time.
        if (null == _pathFinderLogic
            || _currPathFindingAccum < _pathFindingThreshold
            || _isReqPathFinding)
            return;

        TorchAIManager_Single.Instance.RequestPathFinding(GetObjectId());
        _isReqPathFinding = true;
    }

    /**
     * Move with fixing final pos if any collision exist in movement path
     */
    private void MoveWithCollisionCheck(Vector3 movement)
    {
        // If the ray from the previous position along the move, lengthened by the collider's half
        // depth, hits scenery, the whole move is undone.
        transform.Translate(movement, Space.Self);

        Vector3 dirThisKeyInput = transform.position - _prevPos;
        dirThisKeyInput.y = 0;
        RaycastHit hit;
        if (Physics.Raycast(_prevPos, dirThisKeyInput.normalized, out hit, dirThisKeyInput.magnitude + transform.collider.bounds.extents.z,
            bgObjLayerMask | bgVerticalCollisionLayerMask | bgDynamicObstacleLayerMask))
        {
            transform.position = _prevPos;
        }
    }

    private void ApplyRootMotion(bool forceApplyRootMotion)
    {
        _rootMotionComputer.ComputeRootMotion();
        Vector3 rootMotion = _rootMotionComputer.deltaPosition;

        // Unless forced, root motion is applied only if the mob would still be outside contact
        // distance and the target stays ahead. Otherwise this frame's motion is dropped so an
        // attack cannot push through the target.
        if (null != _currTarget && !forceApplyRootMotion)
        {
            TorchCharacterController targetCharController = _currTarget.GetComponent<TorchCharacterController>();

            Vector3 dirToTarget = _currTarget.position - (transform.position + transform.rotation * rootMotion);
            dirToTarget.y = 0;

            float thresholdDist = _currTarget.collider.bounds.extents.z + this.collider.bounds.extents.z;

            if (dirToTarget.sqrMagnitude >= thresholdDist*thresholdDist
                && Vector3.Dot(transform.forward, dirToTarget) > 0)
            {
                MoveWithCollisionCheck(rootMotion);
            }
            else
            {
                // do not handle hooking motion...
            }
        }
        else
        {
            MoveWithCollisionCheck(rootMotion);
        }
        
    }

    private void LateUpdate()
    {
        if (Time.timeScale < 0.01f)
            return;

        if (aiContext._isWarping)
            return;

        bool checkedCollisionBorder = false;

        // Legacy root motion places the body at rootMotionStartPos plus the bone's flat offset,
        // then zeroes the bone's horizontal offset so the mesh is not moved twice.
        if (_animContext.applyLegacyRootMotion)
        {
            if (_applyRootMotion)
            {
                if (_charState == eCharState.e_Hit_Knockdowned)
                {
                    Vector3 rootBonePos = transform.InverseTransformPoint(_animContext.rootMotionBone_1.position);
                    rootBonePos.y = 0.0f;

                    transform.position = _animContext.rootMotionStartPos + transform.rotation * rootBonePos;
                    checkedCollisionBorder = true;
                }
                else if (aiState == AIState.Dead_Flying)
                {
                    Vector3 rootBonePos = transform.InverseTransformPoint(_animContext.rootMotionBone_2.position);
                    rootBonePos.y = 0.0f;

                    transform.position = _animContext.rootMotionStartPos + transform.rotation * rootBonePos;

                    _animContext.rootMotionBone_2.localPosition = _animContext.rootMotionBone_2.localPosition.z * Vector3.forward;

                    checkedCollisionBorder = true;
                }
            }

            // A root-motion move through scenery is undone back to the previous position.
            if (checkedCollisionBorder)
            {
                Vector3 dirThisKeyInput = transform.position - _prevPos;
                dirThisKeyInput.y = 0;
                RaycastHit hit;
                if (Physics.Raycast(_prevPos, dirThisKeyInput, out hit, dirThisKeyInput.magnitude + transform.collider.bounds.extents.z,
                    bgObjLayerMask | bgVerticalCollisionLayerMask | bgDynamicObstacleLayerMask))
                {
                    transform.position = _prevPos;
                }
            }

            Vector3 tempV3 = _animContext.rootMotionBone_1.localPosition;
            tempV3.x = 0.0f;
            tempV3.z = 0.0f;
            _animContext.rootMotionBone_1.localPosition = tempV3;
        }

        if (_applyRootMotion)
        {
            if (null != _rootMotionComputer)
            {
                checkedCollisionBorder = true;

                bool forceApplyRootMotion = true;
                if (this.aiState == AIState.AckEnemy_Attack)
                {
                    // During an attack, the attack's forceApplyRootMotion decides whether
                    // ApplyRootMotion checks the target.
                    forceApplyRootMotion = _currAttackContext.forceApplyRootMotion;
                }

                ApplyRootMotion(forceApplyRootMotion);
            }
        }
        else if (null != _rootMotionComputer && _isEasingOutRootMotion)
        {
            // While easing out, the pelvis's horizontal offset is zeroed each frame.
            Vector3 xzPlanePos = _rootMotionComputer.pelvis.localPosition;
            xzPlanePos.x = 0.0f;
            xzPlanePos.z = 0.0f;
            _rootMotionComputer.pelvis.localPosition = xzPlanePos;
        }

        // After any movement, the body snaps to the floor and the position is saved as _prevPos.
        // With no floor, the move is undone unless a path is being followed.
        if (aiState == AIState.AckEnemy_Chase_Run
            || _isPushedByHit
            || checkedCollisionBorder)
        {
            RaycastHit hit;
            if (GetFloor(out hit))
            {
                _floorConfirmationPos.x = this.transform.position.x;
                _floorConfirmationPos.y = hit.point.y;
                _floorConfirmationPos.z = this.transform.position.z;
                this.transform.position = _floorConfirmationPos;
                _prevPos = _floorConfirmationPos;
            }
            else if (!_isMoveAlongPath)
            {
                this.transform.position = _prevPos;
                _isMoveAlongPath = false;
            }
        }
    }

    //
    // References - utility methods
    //
    public uint GetTargetObjectId()
    {
        // Returns 0 when there is no target or the target has no character controller.
        if (null != _currTarget)
        {
            TorchCharacterController targetCharController = _currTarget.GetComponent<TorchCharacterController>();
            if (null != targetCharController)
                return targetCharController.GetObjectId();
        }

        return 0;
    }

    public void LostTarget()
    {
        _currTarget = null;

        // Stops the chase, attack and hit coroutines, releases any attack in progress and returns
        // to idle.
        StopCoroutine("Process_AIStateChase");
        StopCoroutine("Process_AIStateAttack");
        ResetAIAttackState();
        StopCoroutine("Process_AIStateHit");

        StartCoroutine("Process_AIStateIdle");
    }

    public void ApplyAttackSpeedAndDelayRate(float attackSpeedRate, float attackDelayRate)
    {
        // Multiplies in place, so it must run on base values; LoadMobDataByLevel runs it once per
        // level load, after Recycle has restored the snapshot.
        foreach (var normalAtkCtx in this.aiContext.normalAttacks)
        {
            normalAtkCtx.attackAnimPlayRate *= attackSpeedRate;
            normalAtkCtx.attackDelay *= attackDelayRate;
        }
        foreach (var specialAtkCtx in this.aiContext.specialAttacks)
        {
            specialAtkCtx.attackAnimPlayRate *= attackSpeedRate;
            specialAtkCtx.attackDelay *= attackDelayRate;
        }
    }

    /**
     * It should be called only once...
     */
    public void ApplyMoveSpeed(float moveSpeed)
    {
        // Keeps the run clip in step with the new speed: runSpeed 3 and runAnimPlayRate 1 with a
        // moveSpeed of 4.5 give a play rate of 1.5.
        float rate_relevant = moveSpeed / _animContext.runSpeed;
        _animContext.runSpeed = moveSpeed;

        _animContext.runAnimPlayRate *= rate_relevant;
    }
}
