/*
 * Holds the skill data authored in the inspector for each race, as a singleton component, and
 * hands out either the shared skill lists or deep copies. The nested classes describe a skill:
 * melee skills hold combos, and each combo holds hit detect windows; projectile skills hold spawn
 * prefabs and timings. Instance finds or creates the component, and Awake registers it, keeps it
 * across scene loads and initializes the skill level table. The Clone methods give each copy its
 * own hit detects, combos and resist priorities, while arrays such as sounds remain shared with
 * the source.
 */
using UnityEngine;
using System;

public class TorchPCSkillTable : MonoBehaviour
{
    [Serializable]
    public enum SkillCategory
    {
        e_Melee,
        e_Projectile,
    };

    /// <summary>
    /// The int value of this enum is used as the weapon trail event parameter.
    /// </summary>
    [Serializable]
    public enum WeaponUseCase
    {
        e_Left,
        e_Right,
        e_Both,
    };

    /// <summary>
    /// One hit window in a combo clip, holding damage, detection shape, timing, freeze, weapon
    /// trail and effect settings.
    /// </summary>
    [Serializable]
    public class HitDetectContext
    {
        public int _damage;
        public int _hitDetectMethodIdx;
        public float _hitDetectRadii;
        public Vector3 _hitDetectOffset = Vector3.zero;

        public float _hitFrameStart;
        public float _hitFrameEnd;
        public float _frameFreezingTime = 0.1f;          // only for Set Freezing Time
        public int _frameFreezingCount;
        public WeaponUseCase _currUsedWeapon;
        /// <summary>
        /// -1 means no event; the event manager checks for exactly -1 before adding a trail event.
        /// </summary>
        public float _weaponTrailStartTime = -1f;
        public float _weaponTrailEndTime = -1f;
        public Transform _hitEffect;
        public Vector3 _hitEffectSpawnOffset = Vector3.zero;

        public string _hitShakeCamPathName;           // shake manager 검색용
        public float _hitShakeCamDuration;

        public TorchCharacterController.HitStatusAttr _applyAttr;

        public bool _applyRageComboCnt = true;

        /// <summary>
        /// A member-wise copy; _hitEffect still refers to the same Transform.
        /// </summary>
        public HitDetectContext Clone()
        {
            return new HitDetectContext
            {
                _damage = _damage,
                _hitDetectMethodIdx = _hitDetectMethodIdx,
                _hitDetectRadii = _hitDetectRadii,
                _hitDetectOffset = _hitDetectOffset,
                _hitFrameStart = _hitFrameStart,
                _hitFrameEnd = _hitFrameEnd,
                _frameFreezingTime = _frameFreezingTime,
                _frameFreezingCount = _frameFreezingCount,
                _currUsedWeapon = _currUsedWeapon,
                _weaponTrailStartTime = _weaponTrailStartTime,
                _weaponTrailEndTime = _weaponTrailEndTime,
                _hitEffect = _hitEffect,
                _hitEffectSpawnOffset = _hitEffectSpawnOffset,
                _hitShakeCamPathName = _hitShakeCamPathName,
                _hitShakeCamDuration = _hitShakeCamDuration,
                _applyAttr = _applyAttr,
                _applyRageComboCnt = _applyRageComboCnt,
            };
        }
    }

    [Serializable]
    public class Skill_Illusion
    {
        [HideInInspector]
        public Vector3  _illusionPos = Vector3.zero;
        public int      _illusionMeshIndex = -1;
        public float    _fadeInStartTime = -1f;
        public float    _showTime = -1f;
        public float    _fadeOutEndTime = -1f;
    }

    [Serializable]
    public class ComboData
    {
        public AnimationClip _anim;
        public float _blendInTime = -1f;
        public float _nextFrameTime = -1f;
        public float _manualCutOutTime = -1f;       // cut out 이벤트 프레임 강제 설정 할 때.
        public float _animPlaySpeed = 1f;
        public Transform _attackStartEffect;
        public HitDetectContext[] _hitDetects;
        public int _camShakeAnimIndex = -1;
        public TorchCharacterController.ResistPriority _resistPriority;

        public Skill_Illusion[] _illusionContexts;

        public bool _forceApplyRootMotion;

        // 사운드
        public TorchCharacterController.SoundData[] _sounds;

        // view effect context
        public TorchCharacterController.RadialBlurEvent[] _radialBlurEvents;

        public bool _isCancelable_ByOtherAttack;
        public bool _isCancelable_ByMove;

        /// <summary>
        /// The copy gets its own hit detect array and element copies, so per-hit edits stay local.
        /// The _illusionContexts, _sounds and _radialBlurEvents arrays are assigned directly and so
        /// are shared with the source.
        /// </summary>
        public ComboData Clone()
        {
            ComboData clone = new ComboData();
            clone._anim = _anim;
            clone._attackStartEffect = _attackStartEffect;
            clone._blendInTime = _blendInTime;
            clone._nextFrameTime = _nextFrameTime;
            clone._manualCutOutTime = _manualCutOutTime;
            clone._animPlaySpeed = _animPlaySpeed;
            
            // Array Clone only copies references, so each slot is then replaced; without the loop
            // both combos would point at the same HitDetectContext objects.
            clone._hitDetects = (HitDetectContext[])_hitDetects.Clone();
            // deep
            for (int i = 0; i < _hitDetects.Length; ++i )
            {
                clone._hitDetects[i] = _hitDetects[i].Clone();
            }
            clone._camShakeAnimIndex = _camShakeAnimIndex;
            // _resistPriority must be set, because its Clone is called without a null check.
            clone._resistPriority = _resistPriority.Clone();

            clone._illusionContexts = _illusionContexts;
            clone._forceApplyRootMotion = _forceApplyRootMotion;
            clone._sounds = _sounds;
            clone._radialBlurEvents = _radialBlurEvents;
            clone._isCancelable_ByOtherAttack = _isCancelable_ByOtherAttack;
            clone._isCancelable_ByMove = _isCancelable_ByMove;
            return clone;
        }
    }

    [Serializable]
    public class Skill_Melee
    {
      public ComboData[] _combos;
      public bool _isRootMotion = true;
      public bool _isReqTarget = true;
      public float _autoTargetAngle = 90f;
      public bool _isChasingTarget;

      /// <summary>
      /// Each combo is deep-copied through ComboData.Clone; the array itself is duplicated first so
      /// its slots can be overwritten.
      /// </summary>
      public Skill_Melee Clone()
      {
        Skill_Melee clone = new Skill_Melee();
        clone._combos = (ComboData[])_combos.Clone();
        
        // deep
        for (int i = 0; i < _combos.Length; ++i )
        {
            clone._combos[i] = _combos[i].Clone();
        }

        clone._isRootMotion = _isRootMotion;
        clone._isReqTarget = _isReqTarget;
        clone._autoTargetAngle = _autoTargetAngle;
        clone._isChasingTarget = _isChasingTarget;
        return clone;
      }
    }

    [Serializable]
    public class Skill_Projectile
    {
        public int _weaponIndex;
        public Transform _prefab_WarmUp;
        public Transform _prefab_Casting;
        public Transform _prefab_Projectile;
        public float _animPlaySpeed = 1f;
        public AnimationClip _anim;
        public float _spawnDelay;
        public Vector3 _spawnOffset;
        public bool _isRootMotion = true;

      public Vector3 _camShakeAmplitude;
      public float _camShakeStartTime;
      public float _camShakeDuration;

      public TorchCharacterController.ResistPriority _resistPriority;

      public TorchCharacterController.SoundData[] _sounds;
      public TorchCharacterController.HitStatusAttr _applyAttr;
      public int _damage;
      public bool _hideWeapon;

      /// <summary>
      /// Copies every field; _sounds is shared, and _resistPriority must be non-null.
      /// </summary>
      public Skill_Projectile Clone()
      {
          Skill_Projectile clone = new Skill_Projectile();
          clone._weaponIndex = _weaponIndex;
          clone._prefab_WarmUp = _prefab_WarmUp;
          clone._prefab_Casting = _prefab_Casting;
          clone._prefab_Projectile = _prefab_Projectile;
          clone._animPlaySpeed = _animPlaySpeed;
          clone._anim = _anim;
          clone._spawnDelay = _spawnDelay;
          clone._spawnOffset = _spawnOffset;
          clone._camShakeAmplitude = _camShakeAmplitude;
          clone._camShakeStartTime = _camShakeStartTime;
          clone._camShakeDuration = _camShakeDuration;
          clone._resistPriority = _resistPriority.Clone();
          clone._sounds = _sounds;
          clone._applyAttr = _applyAttr;
          clone._damage = _damage;
          clone._hideWeapon = _hideWeapon;
          clone._isRootMotion = _isRootMotion;

          return clone;
      }
    }

    /// <summary>
    /// _skillCategory decides which context the event manager reads. Clone copies both contexts
    /// regardless, so both must be non-null.
    /// </summary>
    [Serializable]
    public class Skill
    {
        public SkillCategory _skillCategory;
        public Skill_Melee _meleeContext;
        public Skill_Projectile _projContext;
        public float _requiredMana;
        public float _coolTime;

        public TorchCharacterController.SoundData[] _hitSounds;

        [HideInInspector]
        public float _currCoolTime;
        public int _level = 1;
        public bool _equiped;
        public bool _learned;  // 기본 배운 스킬 / 배우지 않은 스킬(나중에 배우는 스킬)

        [HideInInspector]
        public SkillLevelData _levelData;

        public int _pvpPriority;
        public Material _uiMat;
        public Material _uiCooltimeMat;

        public bool _isInvincible;

        public Skill Clone()
        {
            Skill clone = new Skill();
            clone._skillCategory = _skillCategory;
            clone._meleeContext = _meleeContext.Clone();
            clone._projContext = _projContext.Clone();
            clone._requiredMana = _requiredMana;
            clone._coolTime = _coolTime;
            clone._hitSounds = _hitSounds;
            // The copy starts with _currCoolTime at zero rather than with the source's current
            // value.
            clone._currCoolTime = 0f;
            clone._level = _level;
            clone._equiped = _equiped;
            clone._learned = _learned;
            // SkillLevelData is a class, so the copy and the source refer to the same level data.
            clone._levelData = _levelData;
            clone._pvpPriority = _pvpPriority;
            clone._uiMat = _uiMat;
            clone._uiCooltimeMat = _uiCooltimeMat;
            clone._isInvincible = _isInvincible;
            return clone;
        }
    }

    /// <summary>
    /// One entry per race; every lookup below returns the first entry whose _raceID matches.
    /// </summary>
    [Serializable]
    public class PCSkill
    {
        public TorchRaceContext.eRaceID _raceID;
        public Skill[] _skillList;
    }

    public PCSkill[] _pcSkills;

    private static TorchPCSkillTable _instance = null;
    /// <summary>
    /// Lazily resolves the singleton: it searches the scene first and, if nothing is found, creates
    /// a GameObject holding the component.
    /// </summary>
    public static TorchPCSkillTable Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(TorchPCSkillTable)) as TorchPCSkillTable;

                if (_instance == null)
                {
                    // AddComponent runs the new component's Awake, which sets _instance and
                    // initializes the level table; the second search then finds this component.
                    GameObject o = new GameObject();
                    o.AddComponent<TorchPCSkillTable>();
                    o.name = "PCSkillTable";

                    _instance = FindObjectOfType(typeof(TorchPCSkillTable)) as TorchPCSkillTable;
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Returns fresh copies of a race's skills so per-character changes don't reach the table. An
    /// unknown race logs an error and returns null.
    /// </summary>
    public Skill[] CloneSkillList(TorchRaceContext.eRaceID raceId)
    {
        foreach (PCSkill currPcSkill in _pcSkills)
        {
            if (currPcSkill._raceID == raceId)
            {
                // The array is duplicated first, then each slot is overwritten with a deep Skill
                // copy.
                Skill[] cloned = (Skill[])currPcSkill._skillList.Clone();
                for (int i = 0; i < currPcSkill._skillList.Length; ++i)
                {
                    cloned[i] = currPcSkill._skillList[i].Clone();
                }

                return cloned;
            }
        }

        TorchLogger.LogError("invalid raceID:" + raceId.ToString());

        return null;
    }

    /// <summary>
    /// Returns the table's own array, not a copy, so changes made through it affect every caller;
    /// the event manager reads it this way.
    /// </summary>
    public Skill[] GetSkillList(TorchRaceContext.eRaceID raceId)
    {
        foreach(PCSkill currPcSkill in _pcSkills)
        {
            if (currPcSkill._raceID == raceId)
            {
                return currPcSkill._skillList;
            }
        }

        TorchLogger.LogError("invalid raceID:" + raceId.ToString());

        return null;
    }

    /// <summary>
    /// Returns the shared Skill itself, not a copy.
    /// </summary>
    public Skill GetSkill(TorchRaceContext.eRaceID raceId, int skillIndex)
    {
        foreach(PCSkill currPcSkill in _pcSkills)
        {
            if (currPcSkill._raceID == raceId)
            {
                // For a race with 5 skills, indices 0 to 4 are valid; 5 or -1 breaks out to the
                // same error log and null return as an unknown race.
                if (skillIndex < 0 || skillIndex >= currPcSkill._skillList.Length)
                {
                    break;
                }
                return currPcSkill._skillList[skillIndex];
            }
        }

        TorchLogger.LogError("invalid skill index:" + skillIndex.ToString() + " raceID:" + raceId.ToString());

        return null;
    }

    /// <summary>
    /// Sets this component as the singleton and keeps it across scene loads.
    /// </summary>
    void Awake()
    {
      _instance = this;

      DontDestroyOnLoad(transform.gameObject);
      DontDestroyOnLoad(this);

      TorchSkillLevelTable.Init();
    }
}
