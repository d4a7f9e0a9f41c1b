/*
 * Drives the player's own character. It reads touch input for joystick or tap-to-move steering and
 * for the four skill buttons, runs melee combos and projectile skills as coroutines, and keeps the
 * HP, mana, experience, rage and potion UI in step. Start finds the UI objects, sets up lights,
 * skills and stats, and then sets _inited. From then on, Update runs cooldowns, input,
 * afterimages, buffs and movement each frame, and LateUpdate turns the character toward targets,
 * applies root motion, snaps it to the floor, updates rage and regenerates mana. Shared fields
 * such as _charState, _selectedSkillIndex, _currMeleeComboIndex and _applyRootMotion carry state
 * between the input handlers, the coroutines and the per-frame updates. Incoming hits flow through
 * ProcessHit_Local, HitEffect and Process_PCHit, and session totals collect in _gameResult.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PridaRix;
using obritia.Game;

/// <summary>
/// Extends TorchCharacterController with input, UI and session bookkeeping for the character the
/// player steers. Many inherited fields, such as _charState, _currHP, _currMana, _mainTarget and
/// the layer masks, are read and written throughout this class.
/// </summary>
public class TorchPCLocalController : TorchCharacterController
{
    /// <summary>
    /// Carries the attacker and hit attributes from StartHitState to the Process_PCHit coroutine.
    /// That coroutine is started by name, and StartCoroutine with a name passes at most one
    /// argument, so both values travel here. One instance is reused for every hit.
    /// </summary>
    public class PCHitArg
    {
        public Transform attacker;
        public TorchCharacterController.HitStatusAttr attr;
    }

    /// <summary>
    /// Session totals gathered while playing: play time, deaths, damage taken, gold, kills by race,
    /// and single-stack items picked up. Start clears it through ResetGameResult.
    /// </summary>
    [System.Serializable]
    public class GameResult
    {
        public bool isGameEnd;
        public int deadCount;
        public float playTime;
        public int totalDamage;
        public int totalDamageFrom;
        public float attackTime;
        public int gold;
        public bool newSkillUnlock = false;
        /// <summary>
        /// Kills keyed by the victim's race; AddKillCount inserts 1 on the first kill of a race and
        /// increments the entry on later ones.
        /// </summary>
        public Dictionary<TorchRaceContext.eRaceID, uint> killCount = new Dictionary<TorchRaceContext.eRaceID, uint>();
        /// <summary>
        /// Single-stack items picked up this session, with their rolled stats.
        /// OnDebugConsole_SaveItem copies them into the saved inventory and empties the list.
        /// </summary>
        public List<JDSaveData_v1.PerItemInfo> itemList = new List<JDSaveData_v1.PerItemInfo>();

        /// <summary>
        /// Adds up the per-race counts; an empty dictionary gives 0, and counts of 3 and 2 give 5.
        /// </summary>
        public uint GetAllKillCount()
        {
            uint allKillCount = 0;
            foreach (KeyValuePair<TorchRaceContext.eRaceID, uint> kvp in killCount)
            {
                allKillCount += kvp.Value;
            }
            return allKillCount;
        }

        /// <summary>
        /// Puts every total back to its starting value, clearing the existing dictionary and list
        /// in place rather than replacing them.
        /// </summary>
        public void Reset()
        {
            this.isGameEnd = false;
            this.killCount.Clear();
            this.deadCount = 0;
            this.gold = 0;
            this.playTime = 0f;
            this.attackTime = 0f;
            this.totalDamage = 0;
            this.totalDamageFrom = 0;
            this.newSkillUnlock = false;
            this.itemList.Clear();
        }
    }

    /// <summary>
    /// Session data for this character; in PVP, InitHpMpByLevel reads the maximum HP from its
    /// instanceInfo.curHp, so it must be filled before Start runs.
    /// </summary>
    [HideInInspector]
    public CharacterTotalInfo _info;
    /// <summary>
    /// Length of _currMeleeVictims, and the cap on distinct victims one melee hit window can
    /// damage.
    /// </summary>
    const int MAX_TARGET_COUNT = 15;
    /// <summary>
    /// Skill group of the fourth button slot; in PVP the skill in this group can be used only while
    /// a CoolBall buff is held.
    /// </summary>
    const int ULTIMATE_SKILL_GROUPINDEX = 4;

    /// <summary>
    /// True once Start has completed. Until then, Update runs only UpdateMovement and skips
    /// cooldowns, potions and input.
    /// </summary>
    public bool Inited
    {
        get {
            return _inited;
        }
    }

    /// <summary>
    /// Experience and level are read from JDGameData on each access rather than cached, so they
    /// reflect changes made by UpdateExp at once.
    /// </summary>
    public int Exp
    {
        get {
            return (int)PridaRix.JDGameData.Exp;
        }
    }

    public int Level
    {
        get {
            return (int)PridaRix.JDGameData.Level;
        }
    }

    /// <summary>
    /// Particle marker for the tap-to-move destination. Start detaches it from the character so it
    /// stays at a world position while the character runs toward it.
    /// </summary>
    public Transform _moveDestIndicator;

    /// <summary>
    /// Facing used while running; UpdateMovement turns it toward _targetDirection by a limited
    /// angle each frame and faces the transform along it.
    /// </summary>
    private Vector3 _moveDirection = Vector3.zero;
    /// <summary>
    /// World destination of the current move: a tapped ground point, or in joystick mode one sync
    /// interval of running ahead. It is also the end point sent in move requests.
    /// </summary>
    private Vector3 _moveDestPos = Vector3.zero;
    /// <summary>
    /// Units per second used by MoveTo; Update sets it to zero during attack and hit states, and
    /// UpdateMovement sets it to zero when idle.
    /// </summary>
    private float _moveSpeed;
    /// <summary>
    /// True while MoveToIdle plays the run-to-idle clip, so UpdateMovement does not force an idle
    /// crossfade over that clip.
    /// </summary>
    private bool _isMoveToIdleTransit;
    /// <summary>
    /// Desired flat unit direction from the joystick or toward the tapped point. It also steers
    /// Assassin auto-targeting, the melee start direction under the joystick, and the side chosen
    /// when sliding along an obstacle.
    /// </summary>
    private Vector3 _targetDirection;
    private Vector3 _moveAmount;
    private CharacterController _charController;
    /// <summary>
    /// Tap-to-move: whether the current single touch has already been seen, so a held touch repeats
    /// the move on a timer instead of every frame.
    /// </summary>
    private bool _isTouchStarted;
    private float _currAccumForContinuosMove = 0f;
    
    /// <summary>
    /// True while one finger owns the joystick; SetupJoystickToPos sets it, and a touch end, a
    /// touch cancel or ResetJoystickState clears it.
    /// </summary>
    private bool _isJoystickInputEnabled;

    private Transform _targetPicked;
    private bool _bTouchForPickingStart;
    
    public AudioClip[] _damageSounds;
    public AudioClip _dieSound;

    /// <summary>
    /// Seconds a held touch must accumulate before tap-to-move picks a fresh destination under the
    /// finger.
    /// </summary>
    public float _intervalForContinuousMoveCheck = 0.55f;
    /// <summary>
    /// Reused for both the UI-layer pick and the world pick in UpdateClickAndMoveInput.
    /// </summary>
    private Ray _ray = new Ray();

    /// <summary>
    /// Camera forward flattened to the ground, with its right-hand perpendicular in the next field;
    /// the knob's y and x offsets are mixed along these, so pushing the stick up runs away from the
    /// camera.
    /// </summary>
    private Vector3 _joystickForwardDir = Vector3.zero;
    private Vector3 _joystickRightDir = Vector3.zero;
    /// <summary>
    /// Joystick centre in UI camera units, clamped in from the left and bottom edges; knob offsets
    /// are measured from this point.
    /// </summary>
    private Vector2 _joystickFingerDownPos = Vector2.zero;
    /// <summary>
    /// Full width and height of the UI camera view in world units, filled in Start. Until then it
    /// is zero, and every joystick position maps to the centre.
    /// </summary>
    private Vector2 _uiCamOrthographicSize = Vector2.zero;
    private Vector2 _joystickImageSize = Vector2.zero;
    private Vector2 _joystickDirImageSize = Vector2.zero;
    /// <summary>
    /// Finger that owns the joystick, or -1 when none does; touches from other fingers are ignored
    /// by the joystick.
    /// </summary>
    private int _joystickFingerId = -1;

    /// <summary>
    /// Seconds between joystick move packets outside DeathMatch rooms. It is also the look-ahead
    /// time for the joystick destination and the check step used while syncing position during hit
    /// reactions.
    /// </summary>
    private float _moveSyncInterval = 0.5f;
    /// <summary>
    /// Shorter interval used for joystick move packets in DeathMatch rooms and for push syncs in
    /// PVP.
    /// </summary>
    private float _moveSyncIntervalPVP = 0.3f;

    /// <summary>
    /// Chooses joystick steering when true and tap-to-move when false; UpdateMoveInput, MoveTo and
    /// ResetJoystickState all branch on it.
    /// </summary>
    public bool _isJoystickMoveMode = true;
    private Vector3 _moveinputDirVec = Vector3.zero;
    private Vector2 _touchStartPos = Vector2.zero;

    /// <summary>
    /// Ring drawn under _mainTarget. MarkAsTarget shows and sizes it, and UpdateTargetIndicator
    /// moves it to the target each LateUpdate.
    /// </summary>
    public Transform _mainTargetIndicator;
    /// <summary>
    /// Scratch direction and rotation for the LateUpdate turn toward the combo direction or the
    /// target.
    /// </summary>
    private Vector3 _targetDirVec;
    private Quaternion _toTargetDirRot;

    /// <summary>
    /// Last whole number of drain intervals counted while idle. The rage count drops only when a
    /// newly computed multiplier exceeds this value, and the value returns to zero whenever idling
    /// stops.
    /// </summary>
    public int _prevRageSleepMultiplier = 0;
    /// <summary>
    /// Inspector values captured in Awake. Start derives the live requirement and duration from
    /// these plus equipment bonuses, so the bonuses are applied to the base values each time.
    /// </summary>
    private int _saveInitialRageModeEnerReqComboCnt;
    private float _saveInitialRageModeDuration;
    /// <summary>
    /// Time.time of the last melee hit the victim accepted. UpdateRageStatus measures idling from
    /// it, and a value of 0 means no hit has landed yet.
    /// </summary>
    private float _lastComboAttackTime;
    /// <summary>
    /// Time.time when Process_PCHit last started; outside rage, a hit in that same frame halves the
    /// rage count.
    /// </summary>
    private float _lastHitTime;
    /// <summary>
    /// Hits counted toward rage. The gauge shows this count over _rageModeEnterReqComboCnt, and
    /// rage is on once the count reaches the requirement.
    /// </summary>
    private int _rageModeCurrComboCnt;
    /// <summary>
    /// Seconds spent in the current rage; once past _rageModeDuration, the count is zeroed and rage
    /// ends.
    /// </summary>
    private float _rageModeCurrAccumTime;
    private int _maxRageComboCnt;
    private bool _isRageMode;
    private UIButton _uiRageGauge;
    private SpriteAnimHandler _uiRageGaugeFullAni;
    private SimpleSprite _uiRageBgSprite;
    private SimpleSprite _uiRageCombo_1;
    private SimpleSprite _uiRageCombo_10;
    private SimpleSprite _uiRageCombo_100;
    private SpriteText _textRageAttackRate;
    /// <summary>
    /// Rest positions of the three digit sprites, restored before each digit pops and when its
    /// scale animation ends, so repeated punches do not drift.
    /// </summary>
    private Vector3 _uiRageCombo_1_LocalPos;
    private Vector3 _uiRageCombo_10_LocalPos;
    private Vector3 _uiRageCombo_100_LocalPos;

    /// <summary>
    /// Fractions of each bar texture taken by the art's end caps. A fill ratio r truncates at left
    /// + (1 - left - right) * r, so half HP truncates at 0.24 + 0.67 * 0.5 = 0.575.
    /// </summary>
    protected float _hpmpBarMat_LeftOffset = 0.24f;
    protected float _hpmpBarMat_RightOffset = 0.09f;
    protected float _expBarMat_LeftOffset = 0.295f;
    protected float _expBarMat_RightOffset = 0.09f;
    protected float _rageBarMat_LeftOffset = 0.15f;
    protected float _rageBarMat_RightOffset = 0.31f;

    /// <summary>
    /// Combo hits needed to enter rage, after Start subtracts DecRageReqCount. It is also the
    /// divisor of the gauge ratio, so it must stay above zero for the gauge to mean anything.
    /// </summary>
    public int _rageModeEnterReqComboCnt = 24;
    /// <summary>
    /// Seconds rage lasts, after Start adds AddRageDuration; the full-gauge animation speeds up
    /// once 70% of it has passed.
    /// </summary>
    public float _rageModeDuration = 7f;
    /// <summary>
    /// Seconds after the last accepted combo hit before the rage count starts to drain.
    /// </summary>
    public float _rageSleepCheckTime = 10f;
    public float _rageSleepInterval = 0.5f;
    public int _rageSleepMinusCnt = 1;

    /// <summary>
    /// Afterimage timings queued by combo steps that have illusion contexts. UpdateIllusions
    /// processes them against the clock of _illusionAnimName, and they are cleared whenever a melee
    /// skill resets.
    /// </summary>
    private Queue<TorchPCSkillTable.Skill_Illusion> _queueIllusions = new Queue<TorchPCSkillTable.Skill_Illusion>();
    /// <summary>
    /// Afterimage meshes, indexed by Skill_Illusion._illusionMeshIndex; hidden in Awake and shown
    /// only while an illusion is fading in or out.
    /// </summary>
    public Transform[] _illusionMeshes;
    /// <summary>
    /// Seconds per pulse of the low-HP overlay.
    /// </summary>
    private float _hurtFlickerInterval = 1f;
    /// <summary>
    /// Seconds a potion button stays unusable after a potion is used.
    /// </summary>
    private float _coolTimePotionUse = 20f;
    /// <summary>
    /// Digit textures 0 to 9, loaded as num_combo0 to num_combo9 and indexed by digit value for the
    /// rage combo counter.
    /// </summary>
    private List<Texture2D> _uiComboCntTextures = new List<Texture2D>();
    private string _illusionAnimName;
    /// <summary>
    /// Index into _skillList of the running or last-run skill, -1 until a skill starts. LateUpdate,
    /// the sound, blur, resist and damage code all index _skillList with it.
    /// </summary>
    private int _selectedSkillIndex = -1;
    /// <summary>
    /// Aim point for a projectile skill: the main target's position, or 5 units ahead of the
    /// character when there is no usable target.
    /// </summary>
    private Vector3 _projSkillTargetPos = Vector3.zero;
    /// <summary>
    /// 0-based slot of the skill button currently held, or -1; GetSkillIndex(_skillInputIndex + 1)
    /// maps it to an equipped skill.
    /// </summary>
    private int _skillInputIndex = -1;
    /// <summary>
    /// Flat direction the current combo step faces: toward the target, along the joystick
    /// direction, or the current forward. LateUpdate turns toward it, and sendComboSkillPacket
    /// sends it as a yaw.
    /// </summary>
    private Vector3 _comboStartDir = Vector3.zero;
    /// <summary>
    /// Combo step the player has asked for. A fresh press during a combo sets it to
    /// _currMeleeComboIndex + 1, which lets the coroutine continue to the next step.
    /// </summary>
    private int _currMeleeComboInputIndex = -1;
    /// <summary>
    /// Combo step being played, or -1 when no melee skill is running. Sound, blur, resist and
    /// root-motion code index the combo array with it.
    /// </summary>
    private int _currMeleeComboIndex = -1;
    /// <summary>
    /// Targets already damaged in the current hit window, filled from slot 0 up. Every slot is set
    /// back to null at the end of each window and on a forced cancel.
    /// </summary>
    private Transform[] _currMeleeVictims = new Transform[MAX_TARGET_COUNT];
    /// <summary>
    /// Transforms found by the latest hit-detection pass; cleared before each pass, and it may hold
    /// the same character twice or this character itself.
    /// </summary>
    private List<Transform> _currHitDetects = new List<Transform>();
    
    /// <summary>
    /// Preloader that, above Low quality, Start runs over this character with the afterimage meshes
    /// briefly shown.
    /// </summary>
    public Transform _assetGPUPreloader;
    public MeleeWeaponTrail _leftWeaponTrail;
    public MeleeWeaponTrail _rightWeaponTrail;
    public Transform _blockKnockdownEffectPrefab;
    private Transform _blockKnockdownEffectParent;
    private Transform currAttacker;
    /// <summary>
    /// Seconds into the current pulse of the hurt overlay; both the low-HP pulse and the per-hit
    /// flash use it.
    /// </summary>
    private float _hurtFlickerAccum;
    /// <summary>
    /// HP at or below which the hurt overlay pulses; InitHpMpByLevel recomputes it with the maximum
    /// HP.
    /// </summary>
    private int _hurtThresholdHP;
    private bool _isChampionHitHurtFlicker;
    private Transform _pcHurtUI;
    private Transform _pcHPBarUI;
    private Transform _pcManaBarUI;
    private Transform _uiHPPotion;
    private Transform _uiMPPotion;
    private SpriteText _uiHPPotionCool;
    private SpriteText _uiMPPotionCool;
    /// <summary>
    /// Seconds left before the next HP or MP potion use. Update_ItemUI starts the countdown and
    /// UpdatePotionCoolTimes runs it down.
    /// </summary>
    private float _currHPPotionCoolTime;
    private float _currMPPotionCoolTime;
    private JoystickController _uiJoystickController;
    private UIButton _uiExpGauge;
    private SpriteText _uiCurrLevelText;
    private bool _inited;
    /// <summary>
    /// This character's own copy of the skill table, indexed by skill index. Level data and attack
    /// speed change its entries in place.
    /// </summary>
    public TorchPCSkillTable.Skill[] _skillList;
    /// <summary>
    /// Buttons UI_SkillBtn_1 to UI_SkillBtn_4, indexed by skill group minus one; a slot stays null
    /// when its object is not found.
    /// </summary>
    private UIButton[] _skillBtns = new UIButton[4];
    /// <summary>
    /// Last skill-button event handled. A PRESS followed by NO_CHANGE or DRAG means the button is
    /// being held, which sets _isNeedToContinueNextCombo.
    /// </summary>
    private POINTER_INFO.INPUT_EVENT _prevInputEvt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
    /// <summary>
    /// True while a skill button is held; the melee coroutine then goes on to the next combo step
    /// without a new press.
    /// </summary>
    private bool _isNeedToContinueNextCombo;
    /// <summary>
    /// Set from the current combo step's _isCancelable_ByMove once that step reaches its cancel
    /// point; while it is true, joystick input may break the combo.
    /// </summary>
    private bool _isAcceptableMoveInputInMeleeCombo;
    /// <summary>
    /// While true, hits play the block reaction unless they knock down, UpdateBlockState holds the
    /// skill's cooldown full, and releasing the button calls CancelBlockState.
    /// </summary>
    private bool _isBlocking;

    /// <summary>
    /// Base mana per second. LateUpdate adds AddMPRegenRate and multiplies by MPRegenFactor before
    /// applying it.
    /// </summary>
    public float manaRegenRate = 150;
    private Hashtable _owningItems = new Hashtable();
 
    /// <summary>
    /// Counts the hits accepted within one detection pass of a melee hit window; reset to 0 each
    /// pass and exposed through GetCurrentMultiHitIndex.
    /// </summary>
    private int _currentMultiHitIndex = -1;
    public GameResult _gameResult = new GameResult();
    private PCHitArg _pcHitArg = new PCHitArg();
    /// <summary>
    /// Last obstacle contact recorded by OnControllerColliderHit while running; its normal sets the
    /// slide direction.
    /// </summary>
    private ControllerColliderHit _colliderHit = new ControllerColliderHit();

    public Transform _levelUpEffectPrefab;

    /// <summary>
    /// Time.timeSinceLevelLoad of the last joystick move packet. It is set to 0 on stop, so the
    /// next joystick move sends a packet at once.
    /// </summary>
    private float _lastMoveSendTime = 0f;
    /// <summary>
    /// Mana change not yet drawn; the bar redraws once this passes 0.1.
    /// </summary>
    private float _notUpdatedMana = 0f;
    /// <summary>
    /// Set when running touched a dynamic obstacle or a vertical collision; the next running step
    /// slides instead and clears it.
    /// </summary>
    private bool _moveStucked = false;
    /// <summary>
    /// True only during the slide's own Move call, so a contact that slide makes snaps back rather
    /// than starting another slide.
    /// </summary>
    private bool _isMoveAdjusting = false;
    /// <summary>
    /// The single buff ball in effect, or null; removeItemAbnormal undoes its effect according to
    /// its type.
    /// </summary>
    private TorchItemDef.ItemData _curBuffBall;
    private float _curBuffBallElapsedTime = 0f;

    /// <summary>
    /// Hides the afterimages and markers and records the inspector rage values before Start applies
    /// equipment bonuses to them.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        foreach ( Transform illusionMesh in _illusionMeshes )
        {
            illusionMesh.gameObject.active = false;
        }
        // Removes any AudioListener on the main camera; Start calls this again.
        removeAudioListenerAttachedToMainCamera();
        this.disableTargetIndicator();
        this.disableMoveDestPosMarker();
        this.SetDirArrowTarget(null);
        this._saveInitialRageModeEnerReqComboCnt = this._rageModeEnterReqComboCnt;
        this._saveInitialRageModeDuration = this._rageModeDuration;
    }

    public bool IsRageMode()
    {
        return this._isRageMode;
    }

    public float GetRageDmgRate()
    {
        // One combo over the entry requirement gives 1.51; 24 required and 30 counted gives 1.5 +
        // 7 * 0.01 = 1.57.
        int comboDiffCnt = this._rageModeCurrComboCnt - this._rageModeEnterReqComboCnt + 1;
        float increasedRate = 1.5f + (comboDiffCnt * 0.01f);
        return increasedRate;
    }

    /// <summary>
    /// Unity calls this after a scene loads. Bloom is switched off on the two menu scenes, and
    /// assets no longer referenced are unloaded.
    /// </summary>
    void OnLevelWasLoaded( int level )
    {
        if ( Application.loadedLevelName == "JawDropper_Menu" || Application.loadedLevelName == "JawDropper_Start" )
        {
            MobileBloom mainCamBloom = Camera.mainCamera.GetComponent<MobileBloom>();
            if ( null != mainCamBloom )
                mainCamBloom.SetActivateBloom(false);
        }
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Finds the listener by its type name; Destroy removes it at the end of the frame.
    /// </summary>
    private void removeAudioListenerAttachedToMainCamera()
    {
        Component audioListener = Camera.mainCamera.GetComponent( "AudioListener" );
        if ( null != audioListener )
        {
            Destroy ( audioListener );
        }
    }

    private void disableTargetIndicator()
    {
        _mainTargetIndicator.gameObject.active = false;
    }

    /// <summary>
    /// Puts the marker back at its parent's origin and stops its particles; Start calls this before
    /// detaching the marker.
    /// </summary>
    private void disableMoveDestPosMarker()
    {
        _moveDestIndicator.localPosition = Vector3.zero;
        _moveDestIndicator.particleEmitter.enabled = false;
    }

    /// <summary>
    /// Unparents the marker so later placements are in world space and do not follow the character.
    /// </summary>
    private void detachMoveDestPosMarker()
    {
        _moveDestIndicator.parent = null;
    }

    private void SetDirArrowTarget( Transform target )
    {
    }

    /// <summary>
    /// Spawns the race's input-button prefab under the UI controller: Assassins get their own set,
    /// and every other race, Vanquisher included, gets the archer set.
    /// </summary>
    private void replaceInputUIBtns()
    {
        GameObject resourceUIObj;
        switch ( this._objectType )
        {
        case TorchRaceContext.eRaceID.e_Assassin :
            resourceUIObj = Resources.Load( "UI_Assassin_InputBtns" ) as GameObject;
            break;

        case TorchRaceContext.eRaceID.e_Vanquisher :
        default :
            resourceUIObj = Resources.Load( "UI_Archer_InputBtns" ) as GameObject;
            break;
        }

        if ( null != resourceUIObj )
        {
            // The spawned copy is parented, then given identity rotation and a local position of
            // one unit forward.
            GameObject spawnedUIInputButtons = Instantiate( resourceUIObj, Vector3.forward, Quaternion.identity ) as GameObject;
            spawnedUIInputButtons.transform.parent = _uiController.transform;
            spawnedUIInputButtons.transform.localRotation = Quaternion.identity;
            spawnedUIInputButtons.transform.localPosition = Vector3.forward;
            
            // Re-anchors each direct child that has EZScreenPlacement to the current screen size
            // now that it sits under the controller; the call recurses into that child's own
            // children.
            for ( int i = 0; i < spawnedUIInputButtons.transform.childCount; i++ )
            {
                Transform child = spawnedUIInputButtons.transform.GetChild( i );
                EZScreenPlacement screenPlacement = child.GetComponent<EZScreenPlacement>();
                if ( null != screenPlacement )
                {
                    screenPlacement.PositionOnScreenRecursively();
                }
            }
        }
    }

    /// <summary>
    /// Finds and caches the potion buttons and their cooldown labels under UI_PotionPanel, then
    /// hides the labels. In PVP and the unlimited tower the potions are hidden; otherwise their
    /// buttons are bound to UsePotion_HP or UsePotion_MP and show the saved stack counts. Any
    /// missing piece logs a message and returns early, leaving later pieces unset.
    /// </summary>
    private void showHpMpPotionPanel()
    {
        Transform uiPotionPanel = _uiController.transform.FindChild( "UI_PotionPanel" );
        if ( null == uiPotionPanel )
        {
            TorchLogger.LogError( "Cannot find ui potion panel" );
            return;
        }

        // Each lookup runs only while its cached field is still null, so calling this again reuses
        // the earlier results.
        if ( null == _uiHPPotion )
        {
            _uiHPPotion = uiPotionPanel.FindChild( "UI_Potion_HP" );
            if ( null == _uiHPPotion )
            {
                DebugConsole.LogWarning( "Can`t Find UI HPPotion" );
                return;
            }
        }

        if ( null == _uiHPPotionCool )
        {
            _uiHPPotionCool = UnityUtil.FindChild( _uiHPPotion, "HPPotion_Cool" ).GetComponent<SpriteText>();
            if ( null == _uiHPPotionCool )
            {
                DebugConsole.LogWarning( "Can`t Find UI HPPotion CoolTime Text" );
                return;
            }
            _uiHPPotionCool.gameObject.SetActiveRecursively( false );
        }

        if ( null == _uiMPPotion )
        {
            _uiMPPotion = uiPotionPanel.FindChild( "UI_Potion_MP" );
            if ( null == _uiMPPotion )
            {
                DebugConsole.LogWarning( "Can`t Find UI MPPotion" );
                return;
            }
        }

        if ( null == _uiMPPotionCool )
        {
            _uiMPPotionCool = UnityUtil.FindChild( _uiMPPotion, "MPPotion_Cool" ).GetComponent<SpriteText>();
            if ( null == _uiMPPotionCool )
            {
                DebugConsole.LogWarning( "Can`t Find UI MPPotion CoolTime Text" );
                return;
            }
            _uiMPPotionCool.gameObject.SetActiveRecursively( false );
        }

        if ( JDConfig.Instance.IsPVP() || JDConfig.Instance.IsUnlimitTower() )
        {
            _uiHPPotion.gameObject.SetActiveRecursively( false );
            _uiMPPotion.gameObject.SetActiveRecursively( false );
        }
        else
        {
            _uiHPPotion.gameObject.SetActiveRecursively( true );
            _uiMPPotion.gameObject.SetActiveRecursively( true );

            UIButton btn = _uiHPPotion.GetComponent<UIButton>();
            if ( null != btn )
            {
                // The button calls the method by name on this component, so UsePotion_HP and
                // UsePotion_MP must keep those exact names.
                btn.scriptWithMethodToInvoke = this;
                btn.methodToInvoke = "UsePotion_HP";
                btn.spriteText.gameObject.active = true;

                // set stack count
                JDSaveData_v1.PerItemInfo itemInfo = PridaRix.JDGameData.GetSelCharItem( TorchItemDef.ItemType.HealthPotion_Small );

                // With no saved entry for the potion, the button shows 0.
                uint stackCnt = itemInfo == null ? 0 : ( uint )itemInfo.stackCount;
                btn.Text = stackCnt.ToString();
            }

            btn = _uiMPPotion.GetComponent<UIButton>();
            if ( null != btn )
            {
                btn.scriptWithMethodToInvoke = this;
                btn.methodToInvoke = "UsePotion_MP";
                btn.spriteText.gameObject.active = true;

                // set stack count
                JDSaveData_v1.PerItemInfo itemInfo = PridaRix.JDGameData.GetSelCharItem( TorchItemDef.ItemType.ManaPotion_Small );

                uint stackCnt = itemInfo == null ? 0 : ( uint )itemInfo.stackCount;
                btn.Text = stackCnt.ToString();
            }
        }
    }

    /// <summary>
    /// Caches the rage gauge, its attack-rate text, the full-gauge animation and the combo digit
    /// sprites, hides them, and loads the ten digit textures once.
    /// </summary>
    private void showRageGaugeCountUI()
    {
        if ( null == _uiRageGauge )
        {
            Transform rageGaugeObj = _uiController.transform.FindChild( "UI_RageGauge" );
            if ( null != rageGaugeObj )
            {
                _uiRageGauge = rageGaugeObj.gameObject.GetComponent<UIButton>();
            }

            Transform textRageAttackRate = UnityUtil.FindChild( rageGaugeObj, "Text_AttackRate" );
            this._textRageAttackRate = textRageAttackRate.GetComponent<SpriteText>();
            this._textRageAttackRate.Text = string.Empty;
        }

        if ( JDConfig.Instance.IsPVP() )
        {
            _uiRageGauge.gameObject.SetActiveRecursively( false );
        }
        else
        {
            _uiRageGauge.gameObject.SetActiveRecursively( true );
            // The fill is emptied with TruncateRight(0) before the root object is switched off;
            // UpdateRageStatus shows the gauge again when the count changes.
            _uiRageGauge.TruncateRight( 0f );
            _uiRageGauge.gameObject.active = false;
        }

        GameObject uiRageGaugeFullAniObj = GameObject.Find( "UI_RageGauge_FullAni" );
        if ( null != uiRageGaugeFullAniObj )
        {
            _uiRageGaugeFullAni = uiRageGaugeFullAniObj.GetComponent<SpriteAnimHandler>();
            uiRageGaugeFullAniObj.active = false;
        }

        GameObject uiRageComboRoot = GameObject.Find( "UI_RageComboRoot" );
        if ( null != uiRageComboRoot )
        {
            // Digit sprites are matched by object name; any not found stay null.
            SimpleSprite[] spriteComponents = uiRageComboRoot.GetComponentsInChildren<SimpleSprite>();
            foreach ( SimpleSprite spriteComponent in spriteComponents )
            {
                if ( spriteComponent.transform.name == "RageComboBg" )
                {
                    _uiRageBgSprite = spriteComponent;
                }
                else if ( spriteComponent.transform.name == "RageCombo_1" )
                {
                    _uiRageCombo_1 = spriteComponent;
                    _uiRageCombo_1_LocalPos = spriteComponent.transform.localPosition;
                }
                else if ( spriteComponent.transform.name == "RageCombo_10" )
                {
                    _uiRageCombo_10 = spriteComponent;
                    _uiRageCombo_10_LocalPos = spriteComponent.transform.localPosition;
                }
                else if ( spriteComponent.transform.name == "RageCombo_100" )
                {
                    _uiRageCombo_100 = spriteComponent;
                    _uiRageCombo_100_LocalPos = spriteComponent.transform.localPosition;
                }
            }
            uiRageComboRoot.SetActiveRecursively( false );
        }

        // Textures load only while the list is empty, so a second call does not add the digits
        // twice.
        if ( null == _uiComboCntTextures || _uiComboCntTextures.Count == 0 )
        {
            for ( int i = 0; i < 10; ++i )
            {
                Texture2D comboCntTexture = Resources.Load( "num_combo" + i ) as Texture2D;
                _uiComboCntTextures.Add( comboCntTexture );
            }
        }
    }

    /// <summary>
    /// In PVP the gold and gem panel is deactivated and the death-match score panel is shown;
    /// otherwise only the score panel is hidden.
    /// </summary>
    private void showGoldGemScorePanel()
    {
        if ( JDConfig.Instance.IsPVP() )
        {
            if ( null != GoldGemBPController.Instance )
            {
                GoldGemBPController.Instance.gameObject.SetActiveRecursively( false );
            }

            DeathMatchContext.Instance.Show( true );
        }
        else
        {
            DeathMatchContext.Instance.Show( false );
        }
    }

    /// <summary>
    /// Sets the character up for play: controller, camera, team, UI buttons and bars, lights for
    /// the quality level, GPU preload, skills, stats and rage values. It then marks the controller
    /// as initialised and starts either the tutorial help or the start banner. Each UI lookup logs
    /// and carries on when its object is missing.
    /// </summary>
    protected override void Start()
    {
        if ( null != _leftWeaponTrail )
            _leftWeaponTrail.Initialize();

        if ( null != _rightWeaponTrail )
            _rightWeaponTrail.Initialize();

        // Flags the base controller as a player character before base.Start runs.
        _isPC = true;
        _moveDirection = transform.TransformDirection( Vector3.forward );
        _charController = GetComponent<CharacterController>();
        // Without a CharacterController, nothing after this point runs and _inited stays false, so
        // Update only runs UpdateMovement.
        if ( !_charController )
        {
            DebugConsole.LogError( "can`t find character controller component" );
            return;
        }

        removeAudioListenerAttachedToMainCamera();

        this.disableTargetIndicator();
        this.disableMoveDestPosMarker();
        this.detachMoveDestPosMarker();
        this.SetDirArrowTarget(null);
        this.ShowWeaponEffect( false );
        base.Start();

        replaceInputUIBtns();
        _camController.SetGameCamera();
        // A character spawned with no team joins the single-player team, so team comparisons in
        // targeting and hit checks have a team to compare against.
        if ( TeamID.e_NoTeam == _teamID )
        {
            _teamID = TorchCharacterController.TeamID.e_SingleTeam;
        }
        _camController.SetTarget( transform );
        // Registers this transform with the AI manager as something the AI can target.
        TorchAIManager_Single.Instance.AddAITarget( transform );

        const string uiName = "UI_SkillBtn_";
        // Finds UI_SkillBtn_1 to UI_SkillBtn_4 by name. Button i goes into slot i - 1, its label
        // is cleared, and it sends its input events to OnDelegateSkillBtn.
        for ( int i = 1; i <= 4; ++i )
        {
            GameObject uiSkillBtn = GameObject.Find( uiName + i );
            if ( uiSkillBtn )
            {
                UIButton skillBtn = uiSkillBtn.GetComponent<UIButton>();
                _skillBtns[i-1] = skillBtn;
                skillBtn.Text = string.Empty;
                skillBtn.AddInputDelegate( this.OnDelegateSkillBtn );
            }
        }
        showHpMpPotionPanel();
        showGoldGemScorePanel();
        _uiController._btnPause.gameObject.SetActiveRecursively(true);
        initExpLevelStatus();

        GameObject uiHurt = GameObject.Find( "UI_PCHurt" );
        if ( null == uiHurt )
        {
            DebugConsole.LogWarning( "Can`t find GameObject : UI_PCHurt" );
        }
        else
        {
            _pcHurtUI = uiHurt.transform;
            _pcHurtUI.gameObject.active = false;
        }

        GameObject uiHPBar = GameObject.Find( "UI_HPBar" );
        if ( null == uiHPBar )
        {
            DebugConsole.LogWarning( "Can`t find GameObject : UI_HPBar" );
        }
        else
        {
            _pcHPBarUI = uiHPBar.transform;
        }

        GameObject manaBar = GameObject.Find( "UI_ManaBar" );
        if ( null == manaBar )
        {
            DebugConsole.LogWarning( "Can`t find GameObject : UI_ManaBar" );
        }
        else
        {
            _pcManaBarUI = manaBar.transform;
        }

        // Relies on _pcHPBarUI and _pcManaBarUI found just above to draw full bars; in PVP it
        // reads _info.
        InitHpMpByLevel();

        // initialize auto target button
        GameObject autoTargetObj = GameObject.Find( "UI_AutoTarget" );
        if ( null == autoTargetObj )
        {
            DebugConsole.LogWarning( "Can`t Find UI AutoTargetBtn" );
        }
        else
        {
            Transform uiAutoTarget = autoTargetObj.transform;
            UIButton btn = uiAutoTarget.GetComponent<UIButton>();
            if ( null != btn )
            {
                // Bound by method name, so SetAutoTarget must keep that name.
                btn.scriptWithMethodToInvoke = this;
                btn.methodToInvoke = "SetAutoTarget";
            }
        }

        // initialize joystick
        Transform uiJoystickRoot = GameObject.Find( "UI_JoyStick" ).transform;
        if ( null == uiJoystickRoot )
        {
            DebugConsole.LogWarning( "Can`t Find UI Joystick Object" );
        }
        else
        {
            _uiJoystickController = uiJoystickRoot.GetComponent<JoystickController>();
            _joystickImageSize = _uiJoystickController.GetJoystickSize();
            _joystickDirImageSize = _uiJoystickController.GetJoystickDirSize();

            Camera uiCam = UIManager.instance.uiCameras[0].camera;

            // Full height and width of the UI camera in world units, used to map touch pixels into
            // UI space.
            _uiCamOrthographicSize.y = 2 * uiCam.orthographicSize;
            _uiCamOrthographicSize.x = uiCam.aspect * _uiCamOrthographicSize.y;
        }
        showRageGaugeCountUI();

        // Offline, continuous tap-to-move repeats almost every frame.
        if ( Network.Instance._offlineMode )
        {
            _intervalForContinuousMoveCheck = 0.01f;
        }

        // Chooses the light set-up from the quality level and the scene's light settings; only
        // VeryHigh quality, and only when the scene allows it, gets a per-pixel spot light.
        TorchQualitySetting.Quality curQuality = TorchQualitySetting.Instance.GetCurrSetting();

        // Allows at most one per-pixel light in the scene.
        QualitySettings.pixelLightCount = 1;
        TorchLightSetting lightSetting = ProtoLevelSceneHandler.Instance._lightSetting;
        Light bgSpotLight = transform.GetComponentInChildren<Light>();
        bool isAllowPixelLight = curQuality == TorchQualitySetting.Quality.VeryHigh && lightSetting._allowPixelLightForVeryHigh;

        if ( null != bgSpotLight )
        {
            bgSpotLight.renderMode = ( isAllowPixelLight ? LightRenderMode.ForcePixel : LightRenderMode.ForceVertex );
            bgSpotLight.intensity = ( isAllowPixelLight ? lightSetting._bgSpotPixelLightIntensity : lightSetting._bgSpotLightIntensity );
            bgSpotLight.range =  ( isAllowPixelLight ? lightSetting._bgSpotPixelLightLightRange : lightSetting._bgSpotLightRange );
            bgSpotLight.color = lightSetting._bgSpotLightColor;

            // Above Low, a light with near-zero intensity or range is switched off; on Low it is
            // always on, with the low-end intensity and range.
            if ( curQuality != TorchQualitySetting.Quality.Low )
            {
                bgSpotLight.enabled = ( ( bgSpotLight.intensity > 0.01f ) && ( bgSpotLight.range > 0.01f ) );
            }
            else
            {
                bgSpotLight.enabled = true;
                bgSpotLight.intensity = lightSetting._lowEndLightIntensity;
                bgSpotLight.range = lightSetting._lowEndLightRange;
            }
        }

        // Lights under the main camera: BgDir_Light is the far background light and is off on Low;
        // every other light is a character light, raised to 0.5 on Low when its configured
        // intensity is near zero.
        Light[] curDirLights = Camera.mainCamera.GetComponentsInChildren<Light>();
        foreach ( Light curDirLight in curDirLights )
        {
            if ( curDirLight.transform.name == "BgDir_Light" )
            {
                curDirLight.renderMode = LightRenderMode.ForceVertex;
                curDirLight.color = lightSetting._bgFarDirLightColor;
                curDirLight.intensity = lightSetting._bgFarDirLightIntensity;
                curDirLight.enabled = curQuality != TorchQualitySetting.Quality.Low;
            }
            else
            {
                curDirLight.renderMode = LightRenderMode.ForceVertex;
                curDirLight.color = lightSetting._charDirLightColor;
                curDirLight.intensity = lightSetting._charDirLightIntensity;
                if ( curQuality == TorchQualitySetting.Quality.Low && curDirLight.intensity < 0.01f )
                {
                    curDirLight.intensity = 0.5f;
                }
            }
        }

        TorchPCRangeBasedObjUpdater rangeObjUpdater = transform.GetComponent<TorchPCRangeBasedObjUpdater>();
        if ( null != rangeObjUpdater )
        {
            rangeObjUpdater.StartRangeUpdate();
        }

        MobileBloom mainCamBloom = Camera.mainCamera.GetComponent<MobileBloom>();
        if ( null != mainCamBloom )
            mainCamBloom.SetActivateBloom(true);

        if ( curQuality != TorchQualitySetting.Quality.Low )
        {
            if ( null != _assetGPUPreloader )
            {
                // Illusion meshes are switched on briefly so the GPU preloader loads their assets,
                // then hidden again.
                foreach ( Transform illusionMesh in _illusionMeshes )
                {
                    illusionMesh.gameObject.active = true;
                }

                _assetGPUPreloader.gameObject.active = true;
                AssetGPUPreLoader preLoadHandler = _assetGPUPreloader.GetComponent<AssetGPUPreLoader>();
                if ( null != preLoadHandler )
                {
                    preLoadHandler.PreLoadObject( transform.gameObject );
                }

                foreach ( Transform illusionMesh in _illusionMeshes )
                {
                    illusionMesh.gameObject.active = false;
                }
            }
        }
        else
        {
            // Low quality destroys scene objects tagged highEndDeco instead of preloading.
            GameObject[] highEndDecoObjs = GameObject.FindGameObjectsWithTag( "highEndDeco" );
            foreach ( GameObject go in highEndDecoObjs )
            {
                Destroy( go );
            }
        }

        // Skills load before UpdateUI_Mana, which loops over _skillList, and before
        // ApplyAttackSpeedRate multiplies into the copied combo speeds.
        this.InitSkillList();
        this.UpdateUI_Mana();
        this.ApplyAttackSpeedRate( PridaRix.JDGameData.AttackSpeedRate );
        this.ResetGameResult();
        // Equipment bonuses lower the rage requirement and raise its duration, from the inspector
        // values saved in Awake so a restart does not stack them.
        this._rageModeEnterReqComboCnt = this._saveInitialRageModeEnerReqComboCnt - PridaRix.JDGameData.DecRageReqCount;
        this._rageModeDuration = this._saveInitialRageModeDuration + PridaRix.JDGameData.AddRageDuration;

		// Starts idle directly so the first frame does not show the bind pose.
		this.animation.Play(this._animContext.idleAnim.name);

        if ( JDConfig.Instance.IsPVP() )
        {
            Network.Instance.SendLoadSceneCompleteReq();
            // PVP spawns start with the same three-second invincibility that follows a resurrect.
            StartCoroutine( "Process_ResurrectInvincible", 3.0f );
        }

        // _inited is set before the help or banner coroutine starts, so Update runs fully from the
        // next frame.
        _inited = true;


        // In the single-play tutorial phase the tutorial advances once and the help dialog opens;
        // otherwise the start banner is queued for 1.5 s.
        if (JDGameData.GetTutorialPhase() == JDGameData.TutorialPhase.e_SinglePlay)
        {
            JDGameData.AdvanceTutorial();
            StartCoroutine("Process_ShowHelp");
        }
        else
        {
            TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("game_start"),
                TorchTitleMessage.BackColor.e_Blue, 1.5f);
        }
        // Registers OnClickBackButton as the back-button handler, with no top-most control.
        UIManager.instance.SetTopMostCtrl(null, OnClickBackButton);
    }

    private IEnumerator Process_ShowHelp()
    {
        // WaitForSeconds runs on scaled time, so this wait completes before the pause below
        // begins.
        yield return new WaitForSeconds(0.8f);

        // The game is paused while the help dialog is open; the coroutine polls for its
        // destruction and then resumes.
        Time.timeScale = 0;
        GameObject helpPrefab = Resources.Load("Dialog_Help") as GameObject;
        GameObject dialogObj = Instantiate(helpPrefab) as GameObject;

        // The dialog is parented to the first UI camera so it draws in UI space.
        dialogObj.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
        dialogObj.transform.localRotation = Quaternion.identity;

        // A destroyed Unity object compares equal to null, and yield return null still resumes
        // each frame while timeScale is 0, so the loop ends when the dialog destroys itself.
        while (null != dialogObj)
        {
            yield return null;
        }

        TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("game_start"),
            TorchTitleMessage.BackColor.e_Blue, 1.5f);
        Time.timeScale = 1;
    }

	/// <summary>
	/// Console command that parses args[0] as an item type number and drops exactly one of that
	/// item at the local PC's position. It builds a one-entry drop group with count 1, probability
	/// 1, no level cap and no server drop. A non-numeric argument does nothing, and an unknown type
	/// logs an error.
	/// </summary>
	private void OnDebugConsole_DropItem( params string[] args )
	{
		int itemType = 0;
		if ( !int.TryParse( args[0], out itemType ) )
			return;

		var itemData = TorchItemManager.Instance.GetItemData( ( TorchItemDef.ItemType )itemType );
		if ( null == itemData )
		{
			TorchLogger.LogError( "[DropItem] invalid item type - " + itemType );
			return;
		}

		var dropRate = new TorchItemDef.ItemDropGroup[1];
		dropRate[0] = new TorchItemDef.ItemDropGroup();
		dropRate[0].minDropCount = 1;
		dropRate[0].maxDropCount = 1;
		dropRate[0]._listItemDrops = new TorchItemDef.ItemDropContext[1];
		dropRate[0]._listItemDrops[0] = new TorchItemDef.ItemDropContext();
		dropRate[0]._listItemDrops[0].dropProb = 1f;
		dropRate[0]._listItemDrops[0].itemType = ( TorchItemDef.ItemType )itemType;
		dropRate[0]._listItemDrops[0].levelCap = 0;
		dropRate[0]._listItemDrops[0].serverDrop = false;

		var dropPos = ObjectManager.Instance.GetLocalPC().position;
		TorchItemManager.Instance.DropItemToGround( dropRate, dropPos, 1.0f, Quaternion.identity, 60.0f );
	}

	/// <summary>
	/// Console command that moves each single-stack item collected this session into the saved
	/// inventory, then empties the list so a second call adds nothing.
	/// </summary>
	private void OnDebugConsole_SaveItem( params string[] args )
	{
		foreach ( JDSaveData_v1.PerItemInfo itemInfo in this._gameResult.itemList )
		{
			PridaRix.JDGameData.AddSelCharItem( itemInfo, true );
		}
		this._gameResult.itemList.Clear();
	}

	private void ResetGameResult()
	{
		this._gameResult.Reset();
	}

    /// <summary>
    /// Applies one level's data to the copied skill in place. Level, cooldown and mana cost are
    /// replaced, while resist priorities are added to, play speed is multiplied and damage is
    /// scaled by DamageRate100.
    /// </summary>
    public void UpdateSkillProperty( SkillLevelData levelData )
    {
        // A negative SkillIndex cast to uint becomes very large, so it fails the bound check and
        // is ignored like any index past the end.
        uint skillIndex = ( uint )levelData.SkillIndex;
        if ( skillIndex >= this._skillList.Length )
            return;

        TorchPCSkillTable.Skill skill = this._skillList[skillIndex];

        skill._level = levelData.SkillLevel;
        skill._learned = true;
        skill._levelData = levelData;
        skill._coolTime = levelData.Cooltime;
        skill._requiredMana = levelData.ManaCost;

        if ( TorchPCSkillTable.SkillCategory.e_Melee == skill._skillCategory )
        {
            foreach ( TorchPCSkillTable.ComboData combo in skill._meleeContext._combos )
            {
                combo._resistPriority._hitStateResistPriority += levelData.HitResistPriorityIncVal;
                combo._resistPriority._pushResistPriority += levelData.PushResistPriorityIncVal;
                // Multiplies into the cloned table, so each call compounds speed and resist gains
                // on what came before.
                combo._animPlaySpeed *= levelData.SpeedRate;

                foreach ( TorchPCSkillTable.HitDetectContext hitDetect in combo._hitDetects )
                {
                    // Scales by the level's damage percent, rounded: 37 at 150 becomes (int)(55.5
                    // + 0.5) = 56.
                    hitDetect._damage = ( int )( ( ( float )hitDetect._damage * ( float )levelData.DamageRate100 / 100f ) + 0.5f );
                }
            }
        }
        else
        {
            // Projectile skills keep a single damage and resist set, scaled and rounded the same
            // way as each melee hit detect.
            skill._projContext._resistPriority._hitStateResistPriority += levelData.HitResistPriorityIncVal;
            skill._projContext._resistPriority._pushResistPriority += levelData.PushResistPriorityIncVal;
            skill._projContext._animPlaySpeed *= levelData.SpeedRate;
            skill._projContext._damage = ( int )( ( ( float )skill._projContext._damage * ( float )levelData.DamageRate100 / 100f ) + 0.5f );
        }
    }


    /// <summary>
    /// Builds this session's skill state: copies the table, applies each saved skill's level, equip
    /// flag and level data, redraws the skill buttons, and initialises the skill event manager for
    /// the race.
    /// </summary>
    private void InitSkillList()
    {
        // A clone is used because UpdateSkillProperty and ApplyAttackSpeedRate modify skill data
        // in place.
        this._skillList = TorchPCSkillTable.Instance.CloneSkillList( this._objectType );

        JDSaveData_v1.PerCharData curCharData = PridaRix.JDGameData.GetSelectedCharData();
        // Each saved skill goes through UpdateSkillProperty once. Calling InitSkillList again
        // starts from a fresh copy, so gains do not stack across calls.
        foreach ( JDSaveData_v1.PerSkillInfo curCharSkill in curCharData.skills )
        {
            // Indices over 1000 in the save are skipped here.
            if ( curCharSkill.skillIndex > 1000 ||
                 curCharSkill.skillIndex >= this._skillList.Length )
                continue;

            TorchPCSkillTable.Skill skill = this._skillList[curCharSkill.skillIndex];
            skill._level = ( int )curCharSkill.skillLevel;
            skill._equiped = curCharSkill.equiped;
            skill._learned = true;

            // When no level row is found, the error is logged and the skill stays learned with its
            // table values; ShowAllSkillButtons tries the lookup again.
            SkillLevelData levelData = TorchSkillLevelTable.GetSkillLevelData( GetObjectType(), ( uint )curCharSkill.skillIndex, ( uint )curCharSkill.skillLevel );
            if ( null == levelData )
            {
                TorchLogger.LogError( string.Format( "[InitSkillList] cannot find skill level data - {0}, {1}, {2}", GetObjectType(), curCharSkill.skillIndex, curCharSkill.skillLevel ) );
                continue;
            }

            this.UpdateSkillProperty( levelData );
        }

        // All slots are hidden first so any slot without an equipped skill stays hidden.
        HideAllSkillButtons();
        ShowAllSkillButtons();

        TorchPCSkillEventManager.Init( this._objectType );
    }

    /// <summary>
    /// Hides every slot button along with its children.
    /// </summary>
    private void HideAllSkillButtons()
    {
        foreach ( UIButton skillBtn in _skillBtns )
        {
            skillBtn.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Reads the slot button's active flag; skillGroup is 1-based, so groups 1 to 4 map to slots 0
    /// to 3.
    /// </summary>
    bool isShowSkillGroup( int skillGroup )
    {
        return _skillBtns[skillGroup-1].active;
    }

    /// <summary>
    /// Shows or hides the skill's slot and picks its material. In PVP the ultimate slot gets the
    /// ready material only when a CoolBall is held and equiped is true; in every other case it gets
    /// the cooldown material.
    /// </summary>
    private void ShowSkillButtons( TorchPCSkillTable.Skill skill, bool equiped )
    {
        int skillGroup = skill._levelData.SkillGroup;
        UIButton btn = this._skillBtns[skillGroup-1];

        // use category ultimate skill ball
        if ( skillGroup == ULTIMATE_SKILL_GROUPINDEX && JDConfig.Instance.IsPVP() )
        {
            if ( null != _curBuffBall && _curBuffBall.id == TorchItemDef.ItemType.CoolBall &&
                 equiped )
                btn.SetMaterial( skill._uiMat );
            else
                btn.SetMaterial( skill._uiCooltimeMat );
        }
        else
        {
            btn.SetMaterial(skill._uiMat);
        }
        btn.gameObject.SetActiveRecursively( equiped );
    }
    
    /// <summary>
    /// Redraws one equipped skill's button as ready or cooling, with a countdown label in the
    /// cooling case.
    /// </summary>
    private void EnableSkillButtons( TorchPCSkillTable.Skill skill, bool isEnable )
    {
        int skillGroup = skill._levelData.SkillGroup;

		// Group 1 is the basic attack, which is never greyed or given a cooldown label.
		if ( skillGroup == 1 )
			return;

        // Unequipped skills return here, so only the equipped skill of a group draws on that
        // group's slot.
        if ( ! skill._equiped ) return;

        UIButton btn = this._skillBtns[skillGroup-1];

        // use category ultimate skill ball
        if ( skillGroup == ULTIMATE_SKILL_GROUPINDEX && JDConfig.Instance.IsPVP() )
        {
            if ( null != _curBuffBall && _curBuffBall.id == TorchItemDef.ItemType.CoolBall &&
                 isEnable )
                btn.SetMaterial( skill._uiMat );
            else
                btn.SetMaterial( skill._uiCooltimeMat );

            // The PVP ultimate slot never shows a countdown number.
            btn.Text = string.Empty;
        }
        else
        {
            btn.SetMaterial( isEnable ? skill._uiMat : skill._uiCooltimeMat );
            // With not enough mana the button is greyed and shows no countdown.
            if ( ( uint )skill._requiredMana > ( uint )this._currMana )
            {
                btn.Text = string.Empty;
            } 
            else
            {
                // Rounds to the nearest second: 3.4 shows 3 and 3.5 shows 4.
                btn.Text = ( isEnable ? string.Empty : ( ( int )( skill._coolTime + 0.5f ) ).ToString() );
            }
        }
    }

    /// <summary>
    /// After a level change, looks for skills that have just become available. An unlearned level-1
    /// skill whose cap equals the new level is either auto-learned, or it signals that a manual
    /// choice is open. A learned skill above level 1 signals when its next level's cap equals the
    /// new level. Returns true when the player has a choice to make, and marks the skill data dirty
    /// in that case.
    /// </summary>
    bool UnlockSkill()
    {
        bool ret = false;
        for ( int i = 0; i < this._skillList.Length; ++i )
        {
            TorchPCSkillTable.Skill skill = _skillList[i];
            // Level data is looked up when missing and cached on the skill; a skill with no data
            // is skipped.
            if ( null == skill._levelData )
            {
                skill._levelData = TorchSkillLevelTable.GetSkillLevelData( this.GetObjectType(), ( uint )i, ( uint )skill._level );
                if ( null == skill._levelData )
                    continue;
            }

            if ( ! skill._learned )
            {
                // A level-1 skill unlocks on the exact level where its cap is reached;
                // auto-learned ones are equipped into an empty slot, others only signal that a
                // choice is available.
                if ( skill._level == 1 &&
                     skill._levelData.PCLevelCap == PridaRix.JDGameData.Level )
                {
                    if ( skill._levelData.AutoLearn )
                    {
                        // The skill is placed into its group's slot only when that slot is not
                        // already showing; it is learned either way.
                        if ( ! isShowSkillGroup( skill._levelData.SkillGroup ) )
                        {
                            skill._equiped = true;
                            ShowSkillButtons( skill, true );
                        }
                        skill._learned = true;

                        // The auto-learned skill is saved with its equip state before its level
                        // data is applied.
                        PridaRix.JDGameData.SaveAutoLearnedSkill( ( uint )i, skill._equiped );
                        this.UpdateSkillProperty( skill._levelData );
                        
                        string skillName = TorchStringTable.Instance.GetString( skill._levelData.SkillName ) + " Lv.1";
                        _uiController.ShowNotice( string.Format( TorchStringTable.Instance.GetString( "new_skill_unlocked_a" ), skillName ), 3f );
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            else if ( skill._learned &&
                      skill._level > 1 )
            {
                // Only learned skills already above level 1 are checked for their next level here.
                SkillLevelData nextLevelData = TorchSkillLevelTable.GetSkillLevelData( this.GetObjectType(), ( uint )i, ( uint )skill._level + 1 );
                if ( null == nextLevelData )
                    continue;
                
                if ( nextLevelData.PCLevelCap == PridaRix.JDGameData.Level )
                {
                    ret = true;
                }
            }
        }

        // Passive skills are checked only when no active skill already signalled.
        if ( ! ret )
        {
            // A passive skill signals when its next saved level, or level 1 if it was never saved,
            // becomes available at exactly this level; the first match ends the scan.
            foreach ( PassiveSkillLevelData passiveSkill in TorchSkillLevelTable._passiveSkills )
            {
                JDSaveData_v1.PerSkillInfo savedSkillInfo = PridaRix.JDGameData.GetSelCharSkill( ( uint )passiveSkill.SkillIndex );
                if ( null != savedSkillInfo )
                {
                    if ( passiveSkill.SkillLevel == ( savedSkillInfo.skillLevel + 1 ) &&
                         passiveSkill.PCLevelCap == PridaRix.JDGameData.Level )
                    {
                        ret = true;
                        break;
                    }
                }
                else
                {
                    if ( passiveSkill.SkillLevel == 1 && passiveSkill.PCLevelCap == PridaRix.JDGameData.Level )
                    {
                        ret = true;
                        break;
                    }
                }
            }
        }
        
        // A pending choice marks skill data dirty.
        if ( ret )
            PridaRix.JDGameData.DirtySkill = true;

        return ret;
    }

    /// <summary>
    /// Shows every equipped skill's slot, filling in missing level data; skills without level data
    /// are skipped, and their slots stay as they were.
    /// </summary>
    private void ShowAllSkillButtons()
    {
        for ( int i = 0; i < this._skillList.Length; ++i )
        {
            TorchPCSkillTable.Skill skill = _skillList[i];
            if ( null == skill._levelData )
            {
                skill._levelData = TorchSkillLevelTable.GetSkillLevelData( this.GetObjectType(), ( uint )i, ( uint )skill._level );
                if ( null == skill._levelData )
                    continue;
            }
            
            if ( skill._equiped )
            {
                ShowSkillButtons( skill, true );
            }   
        }
    }

    private void initExpLevelStatus()
    {
        GameObject expGaugeObj = GameObject.Find( "UI_ExpGauge" );
        if ( null == expGaugeObj )
        {
            DebugConsole.LogWarning( "Can`t Find UI Experience ProgressBar" );
        }
        else
        {
            _uiExpGauge = expGaugeObj.transform.GetComponent<UIButton>();
        }

        // Level is recomputed from stored experience so that the bar and the level text below
        // agree with the saved total.
        PridaRix.JDGameData.Level = PridaRix.JDLevelUpTable.GetLevel( PridaRix.JDGameData.Exp );

        // GetExp fills in the total experience at the start of the current level and at the start
        // of the next.
        uint currLevelLimitExp = 0;
        uint nextLevelLimitExp = 0;
        PridaRix.JDLevelUpTable.GetExp( PridaRix.JDGameData.Level, ref currLevelLimitExp, ref nextLevelLimitExp );
        float truncValue = 1f - ( this._expBarMat_LeftOffset + this._expBarMat_RightOffset );
        // Fills the bar between the art's left and right margins: with offsets 0.295 and 0.09 the
        // usable width is 0.615, so half the way through a level truncates at 0.295 + 0.3075 =
        // 0.6025.
        _uiExpGauge.TruncateRight( truncValue * ( float )( PridaRix.JDGameData.Exp - currLevelLimitExp ) / ( nextLevelLimitExp - currLevelLimitExp ) + _expBarMat_LeftOffset );

        GameObject uiTextLevel = GameObject.Find( "UI_CharLevel" );
        if ( null == uiTextLevel )
        {
            DebugConsole.LogWarning( "Can`t Find UI Level SpriteText" );
        }
        else
        {
            _uiCurrLevelText = uiTextLevel.transform.GetComponentInChildren<SpriteText>();
            _uiCurrLevelText.Text = PridaRix.JDGameData.Level.ToString();
        }
    }

    /// <summary>
    /// Sets maximum and current HP and mana to full and recomputes the hurt threshold. Start calls
    /// it, and so does every level-up, which is why a level-up heals fully.
    /// </summary>
    private void InitHpMpByLevel()
    {
        this._MaxMana = PridaRix.JDGameData.MaxMP;
        if ( JDConfig.Instance.IsPVP() )
        {
            // In PVP the maximum HP is taken from the instance info given for the session.
            this._MaxHP = ( float )_info.instanceInfo.curHp;
        }
        else
        {
            this._MaxHP = PridaRix.JDGameData.MaxHP;
        }

        this._currHP = this._MaxHP;
        this._currMana = this._MaxMana;
        // The hurt overlay appears at 30% HP or below: 1000 max HP gives a threshold of 300.
        this._hurtThresholdHP = ( int )( 0.3f * this._MaxHP + 0.5f );
        this.UpdateUI_HP();
        this.UpdateUI_Mana();
    }

    public void OnNotifyAllKill( Transform targetObj )
    {
        SetDirArrowTarget( targetObj );
    }

    /// <summary>
    /// Clears every reference this controller holds to a destroyed character: the picked target,
    /// the main target, and the first victim slot that matches. Later loops then skip it instead of
    /// touching a destroyed transform.
    /// </summary>
    public override void OnDestoryChar( Transform deadChar )
    {
        base.OnDestoryChar( deadChar );
        
        if ( deadChar == this._targetPicked )
        {
            this._targetPicked = null;
        }

        if ( deadChar == _mainTarget )
        {
            _mainTarget = null;
        }
        
        for ( int i = 0; i < MAX_TARGET_COUNT; ++i )
        {
            if ( null != this._currMeleeVictims[i] &&
                 this._currMeleeVictims[i] == deadChar )
            {
                this._currMeleeVictims[i] = null;
                break;
            }
        }
    }

    private bool IsStunned()
    {
        return _charState == TorchCharacterController.eCharState.e_Stunned;
    }

    /// <summary>
    /// Hiding switches off both the particles and the object. Showing places the marker only when a
    /// downward ray finds background, and otherwise leaves the marker in its previous state.
    /// </summary>
    private void ShowDestPosIndicator( bool bShow )
    {
        if ( ! bShow )
        {
            _moveDestIndicator.particleEmitter.enabled = false;
            _moveDestIndicator.gameObject.active = false;
            return;
        }

        RaycastHit vertHit;
        // Casts down from 3 units above the destination so the marker sits on the ground just
        // above it.
        if ( Physics.Raycast( _moveDestPos + 3 * Vector3.up, Vector3.down, out vertHit, 5f, bgLayerMask ) )
        {
            // The ray starts 3 units above the destination and reaches 5, so ground up to 2 units
            // below the destination is found.
            _moveDestIndicator.gameObject.active = true;
            _moveDestIndicator.transform.position = new Vector3( _moveDestPos.x, vertHit.point.y + 0.05f, _moveDestPos.z );
            _moveDestIndicator.particleEmitter.enabled = true;
            _moveDestIndicator.particleEmitter.ClearParticles();
            _moveDestIndicator.particleEmitter.Emit();
        }
    }

    /// <summary>
    /// Ends a block when the button is released. It stops the melee coroutine, clears the combo
    /// indices and root motion, destroys the skill effect, clears the target, and brings an
    /// attacking, living character back to idle over 0.15 s.
    /// </summary>
    void CancelBlockState()
    {
        this.StopCoroutine( "ProcessSkillAttack_Melee" );

        _isBlocking = false;
        _currMeleeComboInputIndex = -1;
        _currMeleeComboIndex = -1;
        _isEasingOutRootMotion = false;
        _applyRootMotion = false;
        DestroySkillEffect();
        MarkAsTarget( null );

        if ( !IsDeadReserved() &&
             IsAttackState() )
        {
            _charState = TorchCharacterController.eCharState.e_Idle;
            animation.CrossFade( _animContext.idleAnim.name, 0.15f, PlayMode.StopAll );
        }
    }

    private void ResetSkillAttackState( bool bForceCancel )
    {
        // Requires _selectedSkillIndex to be a valid index; callers use this only after a skill
        // has been chosen.
        TorchPCSkillTable.Skill skill = _skillList[_selectedSkillIndex];

        // For melee, a forced cancel zeroes every combo clip and clears the combo indices, weapon
        // trails, victims and effects. An unforced reset only closes the move-cancel window. Both
        // clear the afterimages and the target.
        if ( TorchPCSkillTable.SkillCategory.e_Melee == skill._skillCategory )
        {
            if ( bForceCancel )
            {
                TorchPCSkillTable.ComboData[] combos = skill._meleeContext._combos;
                foreach ( TorchPCSkillTable.ComboData combo in combos )
                {
                    // Zeroing weight and moving the combo clips back to layer 0 keeps a cancelled
                    // attack from bleeding into the next crossfade.
                    animation[combo._anim.name].weight = 0f;
                    animation[combo._anim.name].layer = 0;
                }
                this._currMeleeComboInputIndex = -1;
                this._currMeleeComboIndex = -1;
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
                
                for ( int i = 0; i < MAX_TARGET_COUNT; ++i )
                {
                    this._currMeleeVictims[i] = null;
                }

                this.DestroySkillEffect();
            }
            else
            {
                _isAcceptableMoveInputInMeleeCombo = false;
            }
            _queueIllusions.Clear();

            foreach ( Transform illusionMesh in _illusionMeshes )
            {
                illusionMesh.gameObject.SetActiveRecursively( false );
            }

            MarkAsTarget( null );
        }
        else if ( TorchPCSkillTable.SkillCategory.e_Projectile == skill._skillCategory && bForceCancel )
        {
            // A forced projectile cancel zeroes the cast clip and shows again any weapon meshes
            // and elemental effects that _hideWeapon had hidden.
            animation[skill._projContext._anim.name].weight = 0f;
            animation[skill._projContext._anim.name].layer = 0;

            if ( null != _leftWeapon )
            {
                MeshRenderer renderer = _leftWeapon.GetComponentInChildren<MeshRenderer>();
                renderer.enabled = true;
                if ( null != _leftWeaponElemental )
                    _leftWeaponElemental.gameObject.SetActiveRecursively( true );
            }

            if ( null != _rightWeapon )
            {
                MeshRenderer renderer = _rightWeapon.GetComponentInChildren<MeshRenderer>();
                renderer.enabled = true;
                if ( null != _rightWeaponElemental )
                    _rightWeaponElemental.gameObject.SetActiveRecursively( true );
            }
        }
        
        // Only an attack state is put back to idle; a forced cancel also snaps the idle clip in
        // with no blend.
        if ( !IsDeadReserved() &&
             IsAttackState() )
        {
            _charState = TorchCharacterController.eCharState.e_Idle;

            if ( bForceCancel )
                animation.CrossFade( _animContext.idleAnim.name, 0.0f, PlayMode.StopAll );
        }
    }

    private void SmoothTransitToIdle( float fadeInTime, bool bZeroOutMoveWeights )
    {
        if ( bZeroOutMoveWeights )
        {
            this.ZeroOutMoveAnimWeights();
        }

        animation.CrossFade( _animContext.idleAnim.name, fadeInTime, PlayMode.StopAll );
    }

    /// <summary>
    /// Returns the skill index of the first equipped skill in the group, in list order, or -1. Only
    /// equipped skills are read, and each of them needs _levelData set.
    /// </summary>
    int GetSkillIndex( int skillGroup )
    {
        foreach ( TorchPCSkillTable.Skill skill in this._skillList )
        {
            if ( ! skill._equiped ) continue;
            if ( skill._levelData.SkillGroup == skillGroup )
                return skill._levelData.SkillIndex;
        }
        
        return -1;
    }

    /// <summary>
    /// Checks the held slot and the skill's readiness, then starts the skill coroutine. It returns
    /// false when dead, when no slot is held, when the slot has no equipped skill, or when the
    /// skill is not ready. True means the coroutine has started; the coroutine can still stop
    /// without attacking.
    /// </summary>
    private bool StartSkillAttack()
    {
        if ( _charState == TorchCharacterController.eCharState.e_Dead )
            return false;

        if ( _skillInputIndex == -1 )
            return false;

        // Skill input indices are 0-based button slots and skill groups are 1-based.
        int selSkillIndex = GetSkillIndex( _skillInputIndex + 1 );
        if ( selSkillIndex == -1 )
            return false;

        TorchPCSkillTable.Skill selSkill = _skillList[selSkillIndex];

        // use category ultimate skill ball
        if ( JDConfig.Instance.IsPVP() && selSkill._levelData.SkillGroup == ULTIMATE_SKILL_GROUPINDEX )
        {
            // The PVP ultimate consumes the CoolBall buff instead of checking cooldown and mana.
            if ( null != _curBuffBall && _curBuffBall.id == TorchItemDef.ItemType.CoolBall )
                removeItemAbnormal();
            else
            {
                _uiController.ShowNotice( TorchStringTable.Instance.GetString( "need_coolball" ), 2f, true );
                return false;
            }
        }
        else
        {
            if ( selSkill._currCoolTime > 0.01f )
            {
                _uiController.ShowNotice( TorchStringTable.Instance.GetString( "skill_not_ready" ), 2f, true );
                return false;
            }

            // Exact mana is enough here; the projectile coroutine applies a stricter check.
            if ( ( _currMana - selSkill._requiredMana ) < 0 )
            {
                _uiController.ShowNotice( TorchStringTable.Instance.GetString( "not_enough_mana" ), 2f, true );
                return false;
            }
        }

        // The button is drawn pressed and greyed before the coroutine starts.
        AnimateSkillBtn( true );
        EnableSkillButtons( selSkill, false );

        if ( TorchPCSkillTable.SkillCategory.e_Melee == selSkill._skillCategory )
        {
            // Any running melee coroutine is stopped first, so only one runs at a time.
            this.StopCoroutine( "ProcessSkillAttack_Melee" );
            this.StartCoroutine( "ProcessSkillAttack_Melee" );
        }
        else if ( TorchPCSkillTable.SkillCategory.e_Projectile == selSkill._skillCategory )
        {
            bool useAutoTargetForPos = false;
            if ( null != this._mainTarget )
            {
                TorchCharacterController targetController = this._mainTarget.GetComponent<TorchCharacterController>();
                if ( null != targetController )
                {
                    if ( targetController.IsTargetable() )
                    {
                        Vector3 targetDir = this._mainTarget.position - transform.position;
                        targetDir.y = 0f;

						useAutoTargetForPos = true;
                    }
                    else
                    {
                        this.MarkAsTarget( null );
                    }
                }
            }

            // A targetable main target is aimed at directly; without one, the shot goes 5 units
            // straight ahead.
            if ( useAutoTargetForPos )
            {
                this._projSkillTargetPos = _mainTarget.position;
            }
            else
            {
                this._projSkillTargetPos = transform.position + 5f * transform.TransformDirection( Vector3.forward );
            }

            this.StopCoroutine( "ProcessSkillAttack_Projectile" );
            this.StartCoroutine( "ProcessSkillAttack_Projectile" );
        }

        return true;
    }

    /// <summary>
    /// Only slot 0 has a pressed look: its texture offset moves half a sheet to the right while it
    /// is pressed.
    /// </summary>
    private void AnimateSkillBtn( bool isClick )
    {
        if ( _skillInputIndex == -1 )
            return;

        Transform skillBtnTr = null;
        float baseScale = 1.03f;

        if ( _skillInputIndex >= 0 && _skillInputIndex <= 3 )
        {
            skillBtnTr = _skillBtns[_skillInputIndex].transform;
        }
        
        if ( _skillInputIndex == 0 )
        {
            skillBtnTr.renderer.material.SetTextureOffset( "_MainTex", isClick ? new Vector2( 0.5f, 0f ) : new Vector2( 0f, 0f ) );
        }
    }

    /// <summary>
    /// Finds which slot button the pointer hit by comparing references; when several match, the
    /// last one wins, and -1 means none.
    /// </summary>
    private int GetSkillInputIndex( POINTER_INFO ptr )
    {
        int ret = -1;
        for ( int i = 0; i < _skillBtns.Length; ++i )
        {
            if ( ptr.targetObj == ( object )_skillBtns[i] )
            {
                ret = i;
            }
        }

        return ret;
    }

    /// <summary>
    /// Input delegate for all four skill buttons. After the menu, death and invincibility checks,
    /// it decides whether the current hit state blocks input. It then handles a PRESS (start a
    /// skill, queue the next combo step, or switch into another skill), a hold (NO_CHANGE or DRAG,
    /// which marks the combo to continue and retries from a cancelable state), and a release (which
    /// clears the held input and ends a block).
    /// </summary>
    private void OnDelegateSkillBtn( ref POINTER_INFO ptr )
    {
        if ( JDConfig.Instance._menuPhase )
            return;

        if ( this._charState == eCharState.e_Dead )
            return;

        bool isPVPMode = JDConfig.Instance.IsPVP();

        // In PVP, fresh resurrect invincibility blocks skill input.
        if ( _isResurrectInvincible && isPVPMode )
            return;

        bool preventUsingSkill = false;

        if ( isPVPMode )
        {
            // In PVP only a knockdown blocks skills; a standing hit does not.
            preventUsingSkill = this.IsKnockdowned();
        }
        else
        {
            if ( this.IsKnockdowned() )
                preventUsingSkill = true;
            else if ( this._charState == eCharState.e_Hit_Standing )
            {
                // Outside PVP, while hit standing, any skill except the first button may be
                // pressed to break out of the hit.
                if ( ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS && ptr.targetObj != ( object )this._skillBtns[0] )
                    preventUsingSkill = false;
                else
                    preventUsingSkill = true;
            }
        }

        // Blocked input resets all held-input state and records RELEASE_OFF, so a later drag is
        // not read as a held press.
        if ( preventUsingSkill )
        {
            this.AnimateSkillBtn( false );

            this._skillInputIndex = -1;
            this._isNeedToContinueNextCombo = false;
            this._isBlocking = false;
            _prevInputEvt = POINTER_INFO.INPUT_EVENT.RELEASE_OFF;
            return;
        }

        if ( POINTER_INFO.INPUT_EVENT.PRESS == ptr.evt )
        {
            this._skillInputIndex = this.GetSkillInputIndex(ptr);
            if ( -1 != this._skillInputIndex )
            {
                // When not attacking, a press starts a new skill; a failed start returns before
                // _prevInputEvt is recorded.
                if ( !IsAttackState() )
                {
                    this._isNeedToContinueNextCombo = false;
                    if ( !this.StartSkillAttack() )
                    {
                        return;
                    }
                }
                else if ( eCharState.e_SkillAttack_Melee == _charState )
                {
                    // Pressing the running skill again queues the next combo step instead of
                    // restarting.
                    if ( this.GetSkillIndex( this._skillInputIndex+1 ) == this._selectedSkillIndex )
                    {
                        this._currMeleeComboInputIndex = this._currMeleeComboIndex + 1;
                        this.AnimateSkillBtn( true );
                    }
                    else
                    {
                        TorchPCSkillTable.Skill currSkill = this._skillList[this._selectedSkillIndex];
                        if ( null == currSkill )
                            return;

                        // Reads the step now playing, so _currMeleeComboIndex must already have
                        // been set by the coroutine.
                        TorchPCSkillTable.ComboData currCombo = currSkill._meleeContext._combos[this._currMeleeComboIndex];
                        // A different skill interrupts the combo only when the current step is
                        // marked cancelable by other attacks.
                        if ( currCombo._isCancelable_ByOtherAttack )
                        {
                            this.StopCoroutine( "ProcessSkillAttack_Melee" );
                            this.ResetSkillAttackState( true );
                            if ( !this.StartSkillAttack() )
                            {
                                return;
                            }
                        }
                    }
                }
                _prevInputEvt = ptr.evt;
            }
        }
        else if ( ( POINTER_INFO.INPUT_EVENT.NO_CHANGE == ptr.evt ) || 
                  ( POINTER_INFO.INPUT_EVENT.DRAG == ptr.evt ) )
        {
            // A press held on later frames counts as wanting the next combo.
            if ( _prevInputEvt == POINTER_INFO.INPUT_EVENT.PRESS )
            {
                _isNeedToContinueNextCombo = true;
            }

            // From a cancelable state, a held button retries its skill on every event, which
            // restarts the skill as soon as a start succeeds.
            if ( IsCancelableState() )
            {
                _skillInputIndex = GetSkillInputIndex( ptr );

                if ( StartSkillAttack() )
                {
                    _prevInputEvt = POINTER_INFO.INPUT_EVENT.PRESS;
                    return;
                }
            }
        }
        else if ( POINTER_INFO.INPUT_EVENT.RELEASE == ptr.evt ||
                  POINTER_INFO.INPUT_EVENT.TAP == ptr.evt ||
                  POINTER_INFO.INPUT_EVENT.RELEASE_OFF == ptr.evt )
        {
            this.AnimateSkillBtn( false );
            this._skillInputIndex = -1;
            _prevInputEvt = ptr.evt;
            this._isNeedToContinueNextCombo = false;
            if ( _isBlocking )
            {
                CancelBlockState();
            }
        }
    }

    public bool IsBlocking()
    {
        return this._isBlocking;
    }

    /// <summary>
    /// Each frame, runs every skill's cooldown down by Time.deltaTime, never below zero. Skills
    /// lacking mana stay drawn as disabled. The others show the rounded seconds left and are
    /// enabled again once the cooldown reaches zero.
    /// </summary>
    private void UpdateSkillCoolTimes()
    {
        for( int i = 0; i < _skillList.Length; ++i )        
        {
            TorchPCSkillTable.Skill skill = _skillList[i];
            // With too little mana the button stays disabled while the cooldown still counts down.
            if( ( uint )skill._requiredMana > ( uint )this._currMana )
            {
                // Values under the smallest normal float count as zero.
                if( skill._currCoolTime > 1.1754944e-38f )
                {
                    skill._currCoolTime = Mathf.Max( 0f, skill._currCoolTime - Time.deltaTime );
                } 

                this.EnableSkillButtons( skill, false );
            }
            else if( skill._currCoolTime > 1.1754944e-38f )
            {
                // With 2.6 s left the label reads 3; Max clamps the last step to exactly 0, which
                // the check below then catches.
                skill._currCoolTime = Mathf.Max( 0f, skill._currCoolTime - Time.deltaTime );
                int skillGroup = skill._levelData.SkillGroup;
                UIButton btn = _skillBtns[skillGroup-1];
                btn.Text = ( ( int )( skill._currCoolTime + 0.5f ) ).ToString();
                if ( skill._currCoolTime < 1.1754944e-38f )
                    this.EnableSkillButtons( skill, true );
            }
        }
    }

    /// <summary>
    /// Runs both potion cooldowns down and shows the rounded seconds. When one runs out, the icon's
    /// texture offset goes back to the ready half and the label hides. Both labels must have been
    /// found by showHpMpPotionPanel.
    /// </summary>
    private void UpdatePotionCoolTimes()
    {
        if ( this._currHPPotionCoolTime > 1.1754944e-38f )
        {
            this._currHPPotionCoolTime = Mathf.Max( 0, this._currHPPotionCoolTime - Time.deltaTime );
            this._uiHPPotionCool.Text = ( ( int )( this._currHPPotionCoolTime + 0.5f ) ).ToString();
        }
        else
        {
            this._currHPPotionCoolTime = 0f;
            if ( this._uiHPPotionCool.gameObject.active )
                this._uiHPPotion.renderer.material.SetTextureOffset( "_MainTex", Vector2.zero );
            this._uiHPPotionCool.gameObject.SetActiveRecursively( false );
        }

        if ( this._currMPPotionCoolTime > 1.1754944e-38f )
        {
            this._currMPPotionCoolTime = Mathf.Max( 0, this._currMPPotionCoolTime - Time.deltaTime );
            this._uiMPPotionCool.Text = ( ( int )( this._currMPPotionCoolTime + 0.5f ) ).ToString();
        }
        else
        {
            this._currMPPotionCoolTime = 0f;
            if ( this._uiMPPotionCool.gameObject.active )
                this._uiMPPotion.renderer.material.SetTextureOffset( "_MainTex", Vector2.zero );
            this._uiMPPotionCool.gameObject.SetActiveRecursively( false );
        }
    }

    /// <summary>
    /// Returns true while an attack is running and the combo does not yet accept move input, which
    /// makes UpdateInput hide the destination marker; otherwise returns false.
    /// </summary>
    private bool UpdateSkillInput()
    {
        if ( IsAttackState() )
        {
            return ! this._isAcceptableMoveInputInMeleeCombo;
        }

        Vector2 touchStartPos = Vector2.zero;
        int selSkillIndex = -1;
        return false;
    }

    private void UpdateMoveInput()
    {
        if ( this._isJoystickMoveMode )
        {
            this.UpdateJoystickInput();
        }
        else
        {
            this.UpdateClickAndMoveInput();
        }
    }

    /// <summary>
    /// Maps a pixel position to UI camera units centred on the screen: the middle pixel becomes (0,
    /// 0) and the edges ±half the orthographic size.
    /// </summary>
    private Vector2 GetUIScreenSpaceJoystickPos( float x, float y )
    {
        Vector2 uiScreenSpacePos = Vector2.zero;
        float newInputX = ( ( float )x / Screen.width );
        float newInputY = ( ( float )y / Screen.height );
        
        newInputX -= 0.5f;
        newInputY -= 0.5f;
        // On a 960 by 640 screen with a UI view 15 by 10 units, pixel (240, 160) maps to (-3.75,
        // -2.5).
        float screenSpacePosX = newInputX * _uiCamOrthographicSize.x;
        float screenSpacePosY = newInputY * _uiCamOrthographicSize.y;
        uiScreenSpacePos.x = screenSpacePosX;
        uiScreenSpacePos.y = screenSpacePosY;

        return uiScreenSpacePos;
    }

    /// <summary>
    /// Moves the knob to follow the finger, clamped around the finger-down point, and recomputes
    /// the camera-relative axes so a turning camera is followed while the stick is held.
    /// </summary>
    private void UpdateJoystickDirPos( float inputPosX, float inputPosY )
    {
        Vector2 uiSpaceInputPos = GetUIScreenSpaceJoystickPos( inputPosX, inputPosY );
        
        Vector2 ptmp = uiSpaceInputPos - this._joystickFingerDownPos;
        // The thumb knob is clamped to 1.5 joystick heights from where the finger first touched.
        if ( ptmp.magnitude >= 1.5f * this._joystickImageSize.y )
        {
            ptmp = 1.5f * this._joystickImageSize.y * ptmp.normalized;
            uiSpaceInputPos = this._joystickFingerDownPos + ptmp;
        }

        // The knob position is stored relative to the joystick root, so the knob's local position
        // is its offset from the base, which UpdateJoystickInput reads.
        this._uiJoystickController._joystickDir.localPosition = new Vector3( uiSpaceInputPos.x, uiSpaceInputPos.y, 0.9f ) - this._uiJoystickController.transform.localPosition;
        this._joystickForwardDir = Camera.mainCamera.transform.TransformDirection( Vector3.forward );
        this._joystickForwardDir.y = 0f;
        this._joystickForwardDir = this._joystickForwardDir.normalized;
        // Right is forward rotated 90 degrees about the up axis: (x, z) becomes (z, -x).
        this._joystickRightDir.x = this._joystickForwardDir.z;
        this._joystickRightDir.z = -this._joystickForwardDir.x;
    }

    /// <summary>
    /// Shows the joystick where the finger went down, clamped away from the left and bottom edges,
    /// and takes the camera axes at that moment.
    /// </summary>
    private void SetupJoystickToPos( float inputPosX, float inputPosY )
    {
        this._isJoystickInputEnabled = true;
        this._uiJoystickController.SetActive( true );

        Vector2 uiSpaceInputPos = GetUIScreenSpaceJoystickPos( inputPosX, inputPosY );

        // Keeps the joystick base at least one image size in from the screen's left and bottom
        // edges so it is never drawn off screen.
        this._joystickFingerDownPos.x = Mathf.Max( -0.5f * this._uiCamOrthographicSize.x + this._joystickImageSize.x, uiSpaceInputPos.x );
        this._joystickFingerDownPos.y = Mathf.Max( -0.5f * this._uiCamOrthographicSize.y + this._joystickImageSize.y, uiSpaceInputPos.y );
        this._uiJoystickController.transform.localPosition = new Vector3( this._joystickFingerDownPos.x, this._joystickFingerDownPos.y, 1f );
        
        this._joystickForwardDir = Camera.mainCamera.transform.TransformDirection( Vector3.forward );
        this._joystickForwardDir.y = 0f;
        this._joystickForwardDir = this._joystickForwardDir.normalized;
        this._joystickRightDir.x = this._joystickForwardDir.z;
        this._joystickRightDir.z = -this._joystickForwardDir.x;
    }


    private bool IsMoveInputAcceptableState()
    {
        if ( IsCancelableState() ||
             eCharState.e_SkillAttack_Melee == _charState )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Joystick handling for one frame. It gives the joystick to a finger that touches down in its
    /// area, follows that finger, and releases it on end or cancel. Then it either stops a running
    /// character with a stop packet, or turns the knob offset into a camera-relative direction, a
    /// predicted destination and throttled move packets.
    /// </summary>
    private void UpdateJoystickInput()
    {
        // Outside the states that accept movement, the joystick is dropped, so the finger has to
        // touch down again afterwards.
        if ( !  IsMoveInputAcceptableState() )
        {
            ResetJoystickState();
            return;
        }

        Vector3 ptouch = Vector3.zero;
        bool isTouchBegan = false;

        int touchCount = Input.touchCount;
        for ( int i = 0; i < touchCount; ++i )
        {
            Touch currTouch = Input.GetTouch( i );
            // Any touch that is still down counts as active; only the first such touch inside the
            // joystick area takes ownership of the joystick, by finger id.
            isTouchBegan = ( currTouch.phase == TouchPhase.Began ||
                             currTouch.phase == TouchPhase.Moved ||
                             currTouch.phase == TouchPhase.Stationary );
            
            // At most one touch is acted on per frame, since each branch leaves the loop.
            if ( isTouchBegan && ! this._isJoystickInputEnabled )
            {
                if ( this._uiJoystickController.IsInJoystickInputArea( currTouch.position.x, currTouch.position.y ) )
                {
                    this._joystickFingerId = currTouch.fingerId;
                    ptouch.x = currTouch.position.x;
                    ptouch.y = currTouch.position.y;

                    SetupJoystickToPos( ptouch.x, ptouch.y );
                    break;
                }
            }
            else if ( isTouchBegan &&
                      this._isJoystickInputEnabled &&
                      ( this._joystickFingerId == currTouch.fingerId ) )
            {
                ptouch.x = currTouch.position.x;
                ptouch.y = currTouch.position.y;
                
                UpdateJoystickDirPos( ptouch.x, ptouch.y );
                break;
            }
            else if ( ( currTouch.phase == TouchPhase.Ended ||
                        currTouch.phase == TouchPhase.Canceled ) &&
                      this._joystickFingerId == currTouch.fingerId )
            {
                this._isJoystickInputEnabled = false;
                _joystickFingerId = -1;
                break;
            }
        }
        
        // With no owning finger the joystick hides, and a running character goes to idle, sending
        // its current position as both start and end.
        if ( ! this._isJoystickInputEnabled )
        {
            _uiJoystickController.SetActive( false );

            if ( IsMovingState() )
            {
                StartCoroutine( "MoveToIdle" );
                Network.Instance.SendMoveReq( transform.position, transform.position, 
                    this._animContext.runSpeed, base.GetObjectId() );
                this._lastMoveSendTime = 0f;
            }
        }
        else
        {
            Vector2 screenMovCoor = Vector2.zero;
            // Knob offset divided by the joystick size on each axis and clamped to ±1; a knob
            // pulled 1.5 sizes out still reads 1.
            screenMovCoor.x = Mathf.Clamp( _uiJoystickController._joystickDir.localPosition.x / this._joystickImageSize.x, -1f, 1f );
            screenMovCoor.y = Mathf.Clamp( _uiJoystickController._joystickDir.localPosition.y / this._joystickImageSize.y, -1f, 1f );

            // A centred knob gives no direction; returning here leaves the current state and
            // target direction unchanged.
            if ( screenMovCoor.magnitude < 1.1754944e-38f )
                return;

            // A knob at (0, 1) gives the flat camera forward, and one at (1, 0) gives camera
            // right.
            _targetDirection = ( screenMovCoor.y * this._joystickForwardDir + screenMovCoor.x * this._joystickRightDir );
            _targetDirection.y = 0f;
            _targetDirection.Normalize();

            float blendOutTime = 0.1f;
            // During a melee combo the joystick can interrupt only when the current combo allows
            // move cancel and no further combo press is pending.
            if ( eCharState.e_SkillAttack_Melee == _charState )
            {
                if ( _isAcceptableMoveInputInMeleeCombo && ! _isNeedToContinueNextCombo )
                {
                    this.StopCoroutine( "ProcessSkillAttack_Melee" );
                    this.ResetSkillAttackState( true );
                    StartCoroutine( Process_BlendOutRootMotion( blendOutTime ) );
                }
                else
                    return;
            }
            else if ( eCharState.e_SkillAttack_Projectile == _charState )
                return;

            float moveSyncInterval = this._moveSyncInterval;
            if ( JDConfig.Instance._roomType == obritia.Game.RoomType.DeathMatch )
            {
                moveSyncInterval = this._moveSyncIntervalPVP;
            }
            float moveSpeed = this._animContext.runSpeed;
            float cantMoveDotThreshold = 0.707f;
            // The predicted destination is one sync interval of running; at run speed 6 and 0.5 s
            // that is 3 units ahead.
            _moveDestPos = transform.position + moveSpeed * moveSyncInterval * _targetDirection;
            RaycastHit horizontalHit;
            // A wall within one second of running pulls the destination back to the hit point,
            // less half the collider depth, so the predicted target is not inside geometry.
            if ( Physics.Raycast( transform.position + 0.1f * Vector3.up, _targetDirection, out horizontalHit, moveSpeed, bgObjLayerMask | bgVerticalCollisionLayerMask ) )
            {
                Vector3 moveDir = _moveDestPos - transform.position;
                moveDir.Normalize();
                // A wall hit 2 units ahead with a collider half-depth of 0.4 puts the destination
                // 1.6 units ahead.
                Vector3 moveableHitPoint = horizontalHit.point - moveDir * transform.collider.bounds.extents.z;
                moveableHitPoint.y = 0f;
                _moveDestPos = moveableHitPoint;
            }

            // startMove runs on every frame the stick is held, setting the running state and
            // issuing the run crossfade each time.
            this.startMove( blendOutTime );

            // Move packets are throttled to one per sync interval (0.5 s, or 0.3 s in PVP); the
            // destination sent is one interval's worth of running ahead.
            bool bNeedSendMovePacket = ( ( Time.timeSinceLevelLoad - this._lastMoveSendTime ) >= moveSyncInterval ) ? true : false;
            if ( bNeedSendMovePacket )
            {
                Network.Instance.SendMoveReq( transform.position, _moveDestPos, 
                    this._animContext.runSpeed, base.GetObjectId() );
                _lastMoveSendTime = Time.timeSinceLevelLoad;
            }
        }
    }

    /// <summary>
    /// Works out the elemental damage this character will take, using the attacker's own CalcAttack
    /// on the rounded affect value, stores it with the attributes, and lets the base start the
    /// effect. Returns false when there is no attacker, or when it has no TorchCharacterController.
    /// </summary>
    protected override bool SetElementalAttr( Transform attacker, TorchCharacterController.HitStatusAttr attr )
    {
        if ( null == attacker )
            return false;
        TorchCharacterController charCtrl = attacker.GetComponent<TorchCharacterController>();
        if ( null == charCtrl )
            return false;

        this._elementalAttackerContext.damage = charCtrl.CalcAttack( ( int )( attr._elementalContext._elementalAffectVal + 0.5f ) );
        this._elementalAttackerContext.attr = attr;
        return base.SetElementalAttr( attacker, attr );
    }

    /// <summary>
    /// Enters running and plays the run clip at the data's rate times the speed modifier.
    /// </summary>
    private void startMove( float blendOutTime )
    {
        _charState = TorchCharacterController.eCharState.e_Move_Running;
        animation[this._animContext.runAnim.name].speed = _animContext.runAnimPlayRate * _affect_SpeedModifier;
        animation.CrossFade( _animContext.runAnim.name, blendOutTime, PlayMode.StopAll );
    }

    /// <summary>
    /// Tap-to-move. With exactly one touch and no skill button held, a new touch, or a held touch
    /// past the repeat interval, is first cast against interactive UI and then into the world.
    /// Tapping an enemy selects it. Tapping ground or any other character sets the destination,
    /// cancels a melee combo, starts running and sends a move packet.
    /// </summary>
    private void UpdateClickAndMoveInput()
    {
        if ( !  IsMoveInputAcceptableState() )
        {
            return;
        }

        Vector2 touchStartPos = Vector2.zero;
        bool bIsStarted = false;
        bool isStartedByMoveInput = false;
        Vector2 moveInputStartPos = Vector2.zero;
		
        // A second finger resets the touch tracking, so two fingers never move the character.
        if ( Input.touchCount == 1 && this._skillInputIndex == -1 )
        {
            Touch currTouch = Input.GetTouch( 0 );
            if ( currTouch.phase == TouchPhase.Ended || currTouch.phase == TouchPhase.Canceled )
            {
                this._currAccumForContinuosMove = 0f;
                this._isTouchStarted = false;
            }
            else if ( currTouch.phase == TouchPhase.Began ||
                      ( ( currTouch.phase == TouchPhase.Stationary ||
                          currTouch.phase == TouchPhase.Moved ) &&
                        ! this._isTouchStarted ) )
            {
                isStartedByMoveInput = true;
                moveInputStartPos = currTouch.position;

                this._isTouchStarted = true;
                this._currAccumForContinuosMove = 0f;
            }

            if ( this._isTouchStarted )
            {
                // Accumulates the touch's own deltaTime toward the repeat interval.
                this._currAccumForContinuosMove += currTouch.deltaTime;
                // Holding a finger down re-issues the move every _intervalForContinuousMoveCheck
                // seconds, which is cut to 0.01 in offline mode.
                if ( this._currAccumForContinuosMove > this._intervalForContinuousMoveCheck )
                {
                    isStartedByMoveInput = true;
                    moveInputStartPos = currTouch.position;
                    this._currAccumForContinuosMove = 0f;
                }
            }
        }
        else
        {
            this._currAccumForContinuosMove = 0f;
            this._isTouchStarted = false;
        }
        
        bIsStarted = isStartedByMoveInput;

        if ( !bIsStarted )
            return;

        bool bAbsorbed = false;
        // A tap on interactive UI is ignored here so that buttons do not also cause a move.
        this._ray.origin = UIManager.instance.uiCameras[0].camera.ScreenToWorldPoint(moveInputStartPos);
        this._ray.direction = UIManager.instance.uiCameras[0].camera.transform.TransformDirection( Vector3.forward );
        RaycastHit checkHitResult;
        if ( Physics.Raycast( this._ray, out checkHitResult, float.PositiveInfinity, uiInteractiveLayerMask ) )
        {
            return;
        }

        this._ray = Camera.mainCamera.ScreenPointToRay( moveInputStartPos );
        // Background, background objects and characters all count for the world pick.
        int bgAndCharMask = bgObjLayerMask | bgLayerMask | charLayerMask;

        RaycastHit outHit;
        if ( Physics.Raycast( this._ray, out outHit, float.PositiveInfinity, bgAndCharMask ) )
        {
            int pickedLayer = outHit.collider.gameObject.layer;
            if ( pickedLayer == charMobLayer || pickedLayer == charPCLayer )
            {
                TorchCharacterController clickedCharCtrl = outHit.collider.gameObject.transform.GetComponent<TorchCharacterController>();
                // Tapping an enemy selects it as the target rather than moving there; the Assassin
                // never picks targets this way.
                if ( null != clickedCharCtrl &&
                    this._objectType != TorchRaceContext.eRaceID.e_Assassin &&
                    clickedCharCtrl.GetTeamID() != _teamID && clickedCharCtrl.IsTargetable() )
                {
                    MarkAsTarget( outHit.collider.gameObject.transform );
                    return;
                }
            }
            
            // Every other hit, including a friendly or untargetable character, becomes the
            // destination point.
            _moveDestPos = outHit.point;
            _targetDirection = _moveDestPos - transform.position;
            _targetDirection.y = 0f;
            _targetDirection.Normalize();

            float blendOutTime = 0.1f;
            if ( eCharState.e_SkillAttack_Melee == _charState )
            {
                this.StopCoroutine( "ProcessSkillAttack_Melee" );
                this.ResetSkillAttackState( true );
                StartCoroutine( Process_BlendOutRootMotion( blendOutTime ) );
            }
            startMove( blendOutTime );
            this.ShowDestPosIndicator( true );
            Network.Instance.SendMoveReq( transform.position, _moveDestPos, this._animContext.runSpeed, base.GetObjectId() );
        }
    }

    /// <summary>
    /// After the blend time, closes the melee move-cancel window unless a new attack has started by
    /// then.
    /// </summary>
    private IEnumerator Process_BlendOutRootMotion( float blendOutTime )
    {
        yield return new WaitForSeconds( blendOutTime );
        if ( !  IsAttackState() )
        {
            this._isAcceptableMoveInputInMeleeCombo = false;
        }
    }

    /// <summary>
    /// Drops joystick ownership and hides the joystick; in tap-to-move mode it does nothing.
    /// </summary>
    public void ResetJoystickState()
    {
        if ( this._isJoystickMoveMode )
        {
            this._joystickFingerId = - 1;
            this._isJoystickInputEnabled = false;
            if ( null != this._uiJoystickController )
            {
                this._uiJoystickController.SetActive( false );
            }
        }
    }

    /// <summary>
    /// Back-button handler: toggles the pause menu only when no top-most control is registered.
    /// </summary>
    void OnClickBackButton(Transform topMostCtrl)
    {
        Transform pauseMenuRoot = UnityUtil.FindChild(_uiController.transform, "UI_PauseMenu");
		
        if (null == topMostCtrl)
        {
            PopupPauseMenu();
        }
    }

    /// <summary>
    /// Toggles the pause menu: an inactive menu pauses the game, and an active one continues it.
    /// </summary>
    public void PopupPauseMenu()
    {
        Transform pauseMenuRoot = UnityUtil.FindChild(_uiController.transform, "UI_PauseMenu");
        if (null != pauseMenuRoot)
        {
            if (null != pauseMenuRoot)
            {
                PauseMenuController pauseMenuController = pauseMenuRoot.GetComponent<PauseMenuController>();
                if (null != pauseMenuController)
                {
                    if (!pauseMenuRoot.gameObject.active)
                        pauseMenuController.OnPause();
                    else
                        pauseMenuController.OnContinue();
                }
            }
        }
    }

    /// <summary>
    /// Input for one frame. Nothing happens in the menu phase, and only a joystick reset happens
    /// during hit states. Otherwise the skill-state check runs first, then move input.
    /// </summary>
    private void UpdateInput()
    {
        if ( JDConfig.Instance._menuPhase )
            return;

        if ( this.IsHitState() )
        {
            ResetJoystickState();
            return; // prevent input in hit state
        }

        if ( this.UpdateSkillInput() )
        {
            this.ShowDestPosIndicator( false );
        }

        if ( !JDConfig.Instance.IsPVP() || !this.IsHitState() )
        {
            UpdateMoveInput();
        }
    }

    /// <summary>
    /// Sets or clears _mainTarget. For races other than the Assassin it also shows the target ring,
    /// with particles sized to the target collider's width. Clearing always hides the ring.
    /// </summary>
    public void MarkAsTarget( Transform target )
    {
        if ( null != target )
        {
            _mainTarget = target;

            if ( this._objectType != TorchRaceContext.eRaceID.e_Assassin )
            {
                _mainTargetIndicator.gameObject.active = true;
                ParticleEmitter particleEmitter = _mainTargetIndicator.GetComponent<ParticleEmitter>();
                if ( null != particleEmitter )
                {
                    particleEmitter.ClearParticles();
                    particleEmitter.minSize = target.collider.bounds.size.x;
                    particleEmitter.maxSize = particleEmitter.minSize;
                    particleEmitter.Emit();
                }
            }
        }
        else
        {
            _mainTargetIndicator.gameObject.active = false;
            _mainTarget = null;
        }
    }

    /// <summary>
    /// Ends running. It sets idle first so movement stops at once, hides the marker, plays the
    /// run-to-idle clip when there is one, and then crossfades into idle from its start only if
    /// nothing has changed the state in the meantime.
    /// </summary>
    private IEnumerator MoveToIdle()
    {
        this._charState = eCharState.e_Idle;
        ShowDestPosIndicator( false );
        if ( null != _animContext.runToIdleAnim )
        {
            _isMoveToIdleTransit = true;
            animation.CrossFade( _animContext.runToIdleAnim.name, 0.1f );
            // The idle crossfade starts 0.2 s before the run-to-idle clip ends.
            yield return new WaitForSeconds( _animContext.runToIdleAnim.length - 0.2f );
            _isMoveToIdleTransit = false;
        }

        if ( this._charState == eCharState.e_Idle )
        {
            this.animation[_animContext.idleAnim.name].time = 0f;
            this.animation.CrossFade( _animContext.idleAnim.name,  0.20f );
        }
    }

    /// <summary>
    /// CharacterController callback during Move. While running, touching a dynamic obstacle or a
    /// vertical collision marks the move as stuck and keeps the contact for sliding.
    /// </summary>
    void OnControllerColliderHit( ControllerColliderHit hit )
    {
        if ( _charState != TorchCharacterController.eCharState.e_Move_Running )
            return;

        if ( ( hit.gameObject.layer == TorchCharacterController.bgDynamicObstacleLayer) ||
             ( hit.gameObject.layer == TorchCharacterController.bgVericalCollisionLayer ) )
        {
            // While sliding, a contact that barely moved snaps back to the previous position so
            // the character does not shake against the obstacle.
            if ( _isMoveAdjusting && hit.moveLength < 0.01f )
            {
                _charController.transform.position = _prevPos;
                return;
            }

            this._moveStucked = true;
            this._colliderHit = hit;
        }
    }

    /// <summary>
    /// Moves the CharacterController and then corrects the result. Root-motion moves
    /// (checkCollision) are undone when a ray along the step hits a wall or obstacle. Running moves
    /// that got stuck are redone as a slide along the obstacle.
    /// </summary>
    private void moveWithCollisionCheck( Vector3 movement, bool checkCollision )
    {
        this._prevPos = transform.position;
        _charController.Move( movement );
        if ( checkCollision )
        {
            RaycastHit forwardHitResult;
            // Root motion is checked with a ray over the move distance, and any hit on walls or
            // obstacles undoes the whole step.
            if ( Physics.Raycast( this._prevPos, movement.normalized, out forwardHitResult, movement.magnitude, 
                bgObjLayerMask | bgVerticalCollisionLayerMask | bgDynamicObstacleLayerMask | pcCheckVerticalCollisionLayerMask ) )
            {
                _charController.transform.position = this._prevPos;
            }
        }
        else
        {
            if ( _charState == TorchCharacterController.eCharState.e_Move_Running &&
                 this._moveStucked )
            {
                // Slides along the obstacle: the tangent is the hit normal crossed with up,
                // flipped to the side closer to the desired direction, at 65% speed.
                Vector3 moveDir = Vector3.Cross( this._colliderHit.normal, Vector3.up );
                moveDir.y = 0;

                // A wall normal of (0, 0, 1) crossed with up gives (-1, 0, 0); a target direction
                // leaning toward +x flips it to (1, 0, 0).
                if ( Vector3.Dot( this._targetDirection, moveDir ) < 0 )
                    moveDir = -moveDir;

                this._isMoveAdjusting = true;
                // The stuck step is undone before the slide, so the slide starts from where this
                // frame began.
                _charController.transform.position = this._prevPos;
                _charController.Move( 0.65f * this._moveSpeed * Time.deltaTime * moveDir.normalized );
                this._moveStucked = false;
            }
        }
        this._isMoveAdjusting = false;
    }

    /// <summary>
    /// Moves a running character by speed times frame time: along _targetDirection in joystick
    /// mode, or toward _moveDestPos in tap mode until arrival starts MoveToIdle.
    /// </summary>
    private void MoveTo()
    {
        if ( _charState != TorchCharacterController.eCharState.e_Move_Running )
            return;

        float moveOffset = _moveSpeed * Time.deltaTime;
        if ( this._isJoystickMoveMode )
        {
            this.moveWithCollisionCheck( moveOffset * _targetDirection, false );
        }
        else
        {
            Vector3 moveDir = _moveDestPos - transform.position;
            moveDir.y = 0f;

            // At 0.1 units from the goal with a 0.2 step, nextDir points backward, the dot product
            // is negative and the run ends.
            Vector3 movement = moveOffset * moveDir.normalized;
            Vector3 nextDir = _moveDestPos - ( transform.position + movement );

            // Arrival is when within the sync distance threshold or when the next step would pass
            // the destination, seen as the dot product turning negative.
            bool isOverDestPos = ( ( moveDir.sqrMagnitude < TorchCharacterController.sqr_MaxSyncDistThreshold ) || ( Vector3.Dot( moveDir, nextDir ) < 0 ) );
            if ( isOverDestPos )
            {
                StartCoroutine( "MoveToIdle" );
            }
            else
            {
                this.moveWithCollisionCheck( movement, false );
            }
        }
    }

    /// <summary>
    /// Teleports the character and sets idle, the previous position and the destination all to the
    /// new spot, so floor snapping and tap movement do not pull it back.
    /// </summary>
    public void SetPositionForcely( Vector3 pos )
    {
        _charState = TorchCharacterController.eCharState.e_Idle;
        _prevPos = pos;
        transform.position = pos;
        _moveDestPos = pos;
    }

    /// <summary>
    /// Needs a valid _selectedSkillIndex whenever _isBlocking is true.
    /// </summary>
    void UpdateBlockState()
    {
        if ( _isBlocking )
        {
            TorchPCSkillTable.Skill skill = _skillList[_selectedSkillIndex];
            int skillGroup = skill._levelData.SkillGroup;
            EnableSkillButtons( skill, true );
            // Holding a block keeps the skill's cooldown full, yet its button keeps drawing as
            // enabled.
            skill._currCoolTime = skill._coolTime;
        }
    }

    void Update()
    {
        // Paused time skips all updates, which also stops cooldowns and play time.
        if ( Time.timeScale < 0.01f )
            return;

        if ( JDConfig.Instance._menuPhase )
            return;

        // Before _inited, the skill list and potion labels may not be set up, so only movement
        // runs.
        if ( !this._inited )
        {
            this.UpdateMovement();
            return;
        }

        // Play time stops counting once the game is marked as ended.
        if ( !this._gameResult.isGameEnd )
        {
            this._gameResult.playTime += Time.deltaTime;
        }

        // Cooldowns keep running while dead, since the death check comes after them.
        this.UpdateSkillCoolTimes();
        this.UpdatePotionCoolTimes();

        if ( _charState == TorchCharacterController.eCharState.e_Dead )
            return;

        this.UpdateInput();

        this.UpdateIllusions();

        this.UpdateItemAbnormal();

        this.UpdateBlockState();

        // Attacks and hit reactions drive movement with root motion, so normal running is switched
        // off.
        if ( this.IsAttackState() || this.IsHitState() )
        {
            _moveSpeed = 0f;
            _moveDirection = this.transform.forward;
        }
        else
        {
            this.UpdateMovement();
        }
    }

    /// <summary>
    /// Switches the rage speed bonus and effect on or off directly and sets the flag; the PowerBall
    /// buff uses this.
    /// </summary>
    public void SetActivate_RageMode( bool isActivate )
    {
        if ( isActivate )
        {
            this.SetSpeedModifier( TorchPCLocalController._RAGE_MODE_SPEEDMODIFIER );
            this.ShowRageEffect( true );
        }
        else
        {
            this.ResetSpeedModifier();
            this.ShowRageEffect( false );
        }
        this._isRageMode = isActivate;
    }

    /// <summary>
    /// Runs each LateUpdate outside PVP. It adjusts the combo count for knockdowns, same-frame
    /// hits, rage timeout and idle drain, then recomputes the gauge and the rage flag. It handles
    /// entering and leaving rage (speed, server notice, quest update) and redraws the gauge and
    /// digits when anything changed.
    /// </summary>
    private void UpdateRageStatus()
    {
        if ( JDConfig.Instance.IsPVP() )
        {
            return;
        }

        float currElapsed = Time.time - _lastComboAttackTime;
        bool bPrevRageMode = _isRageMode;
        // Time.time minus the last combo time is below the smallest normal float only in the frame
        // a combo landed, so that frame always refreshes the gauge.
        bool status_changed = ( currElapsed < 1.1754944e-38f ) ? true : false;
        float rageRate = 0f;
        if ( _isRageMode )
        {
            if ( eCharState.e_Hit_Knockdowned == _charState )
            {
                // A knockdown during rage halves the combo count, capped first at the entry
                // requirement: with 24 required and 40 counted this leaves (int)(12 + 0.5) = 12,
                // which ends rage.
                this._rageModeCurrComboCnt = ( int )( 0.5f * Mathf.Min( this._rageModeCurrComboCnt, this._rageModeEnterReqComboCnt ) + 0.5f );
                status_changed = true;
            }
            else if ( this._rageModeCurrAccumTime > _rageModeDuration )
            {
                // Rage lasting past its duration drops the count to zero, so the gauge empties at
                // once.
                this._rageModeCurrComboCnt = 0;
                status_changed = true;
            }
            // While in rage, the idle-drain counter stays at zero.
            this._prevRageSleepMultiplier = 0;
        }
        else if ( this.IsHitState() && ( Time.time - this._lastHitTime ) < 1.1754944e-38f )
        {
            this._rageModeCurrComboCnt = ( int )( 0.5f * Mathf.Min( this._rageModeCurrComboCnt, this._rageModeEnterReqComboCnt ) + 0.5f );
            status_changed = true;
        }
        else if ( ( _lastComboAttackTime > 0.01f ) &&
                  ( currElapsed > _rageSleepCheckTime ) )
        {
            // Each half second of idling past the ten-second check time raises the multiplier by
            // one, and the count drops by _rageSleepMinusCnt only when the multiplier grows, so
            // the gauge drains at a steady rate instead of once per frame.
            int newMultiplier = ( int )( ( currElapsed - _rageSleepCheckTime ) / _rageSleepInterval + 0.5f );
            // With a 10 s check time and 0.5 s interval, the first drop comes at 10.25 s of
            // idling, when (0.25 / 0.5 + 0.5) reaches 1.
            if ( newMultiplier > this._prevRageSleepMultiplier )
            {
                _rageModeCurrComboCnt = Mathf.Max( _rageModeCurrComboCnt - _rageSleepMinusCnt, 0 );
                this._prevRageSleepMultiplier = newMultiplier;
            }
            status_changed = true;
        }
        else
        {
            this._prevRageSleepMultiplier = 0;
        }

        // Gauge fill is the combo count over the entry requirement, clamped to 1; rage mode is on
        // exactly when the gauge is full.
        rageRate = Mathf.Min( ( float )_rageModeCurrComboCnt / _rageModeEnterReqComboCnt, 1f );
        _isRageMode = ( rageRate >= 1f );

        if ( _isRageMode )
            _rageModeCurrAccumTime += Time.deltaTime;
        else
            _rageModeCurrAccumTime = 0f;

        // Entering rage raises speed and tells the server.
        if ( ! bPrevRageMode && _isRageMode )
        {
            this.SetSpeedModifier( TorchPCLocalController._RAGE_MODE_SPEEDMODIFIER );
            Network.Instance.SendRageReq( true );

            status_changed = true;
        }
        else if ( bPrevRageMode && ! _isRageMode )
        {
            // Leaving rage reports the best over-requirement combo to item quests and resets it,
            // then restores speed and clears the attack-rate text.
            TorchItemQuestHelper.UpdateItemQuest( TorchItemQuestHelper._rageComboExecuter );
            TorchItemQuestHelper._rageComboExecuter._comboCount = 0;
            this.ResetSpeedModifier();
            Network.Instance.SendRageReq( false );
			this._textRageAttackRate.Text = string.Empty;
            status_changed = true;
        }

        if ( status_changed )
        {
            ShowRageEffect( this._isRageMode );

            if ( null != this._uiRageGauge && null != this._uiRageGaugeFullAni )
            {
                if ( _isRageMode )
                {
                    if ( ! _uiRageGaugeFullAni.gameObject.active )
                    {
                        _uiRageGaugeFullAni.gameObject.SetActiveRecursively( true );
                        _uiRageGaugeFullAni.StartAnim( 0.2f, true );
                    }
                    _uiRageGauge.gameObject.active = false;
                }
                else
                {
                    if ( _uiRageGaugeFullAni.gameObject.active )
                    {
                        _uiRageGaugeFullAni.StopAnim();
                        _uiRageGaugeFullAni.gameObject.SetActiveRecursively( false );
                    }
                    
                    _uiRageGauge.gameObject.active = true;
                    float truncValue = 1f - ( this._rageBarMat_LeftOffset + this._rageBarMat_RightOffset );
                    // With offsets 0.15 and 0.31, the fill spans 0.54 of the texture; a half-full
                    // gauge truncates at 0.15 + 0.27 = 0.42.
                    _uiRageGauge.TruncateRight( truncValue * rageRate + _rageBarMat_LeftOffset );
                }
            }

            this.UpdateRageComboCount();
        }
        else if ( _isRageMode )
        {
            // On rage frames with no change, the full-gauge animation runs at speed 0.6 in the
            // last 30% of the duration and at 0.2 before that.
            if ( this._rageModeCurrAccumTime > 0.7f * _rageModeDuration )
            {
                _uiRageGaugeFullAni.UpdateAnimSpeed( 0.6f );
            }
            else
            {
                _uiRageGaugeFullAni.UpdateAnimSpeed( 0.2f );
            }
        }
    }

    /// <summary>
    /// Shows the rage combo digits when the count exceeds the requirement, restarting the pop of
    /// each visible digit, and hides them otherwise. It also records the highest over-requirement
    /// count for item quests.
    /// </summary>
    private void UpdateRageComboCount()
    {
        if ( this._rageModeCurrComboCnt > this._rageModeEnterReqComboCnt )
        {
            this._uiRageBgSprite.gameObject.SetActiveRecursively( true );
            this._uiRageCombo_1.transform.localPosition = this._uiRageCombo_1_LocalPos;
            this._uiRageCombo_10.transform.localPosition = this._uiRageCombo_10_LocalPos;
            this._uiRageCombo_100.transform.localPosition = this._uiRageCombo_100_LocalPos;

            // Only the combos beyond the rage entry requirement are shown as digits; 137 over
            // shows 1, 3 and 7 from the hundreds, tens and ones sprites.
            int comboCntDiff = this._rageModeCurrComboCnt - this._rageModeEnterReqComboCnt;
            // A difference of 7 shows only the ones digit; 42 shows 4 and 2.
            if ( comboCntDiff < 10 )
            {
                AnimateComboCount( this._uiRageCombo_1.gameObject );
                this._uiRageCombo_10.gameObject.active = false;
                this._uiRageCombo_100.gameObject.active = false;

                this._uiRageCombo_1.renderer.material.SetTexture( "_MainTex", this._uiComboCntTextures[comboCntDiff] );
            }
            else if ( comboCntDiff < 100 )
            {
                AnimateComboCount( this._uiRageCombo_1.gameObject );
                AnimateComboCount( this._uiRageCombo_10.gameObject );
                this._uiRageCombo_100.gameObject.active = false;

                this._uiRageCombo_1.renderer.material.SetTexture( "_MainTex", this._uiComboCntTextures[comboCntDiff%10] );
                this._uiRageCombo_10.renderer.material.SetTexture( "_MainTex", this._uiComboCntTextures[comboCntDiff/10] );
            }
            else
            {
                AnimateComboCount( this._uiRageCombo_1.gameObject );
                AnimateComboCount( this._uiRageCombo_10.gameObject );
                AnimateComboCount( this._uiRageCombo_100.gameObject );

                // Gives the ones digit for counts of 100 and above; the hundreds sprite indexes
                // the texture list by comboCntDiff / 100, so a value of 1000 or more reaches past
                // the ten digit textures.
                this._uiRageCombo_1.renderer.material.SetTexture( "_MainTex", this._uiComboCntTextures[(comboCntDiff-100) % 10] );
                this._uiRageCombo_10.renderer.material.SetTexture( "_MainTex", this._uiComboCntTextures[(comboCntDiff % 100) / 10] );
                this._uiRageCombo_100.renderer.material.SetTexture( "_MainTex", this._uiComboCntTextures[comboCntDiff/100] );
            }

            TorchItemQuestHelper._rageComboExecuter._comboCount = Mathf.Max( comboCntDiff, TorchItemQuestHelper._rageComboExecuter._comboCount );
        }
        else
        {
            this._uiRageBgSprite.gameObject.SetActiveRecursively( false );
            this._uiRageCombo_1.gameObject.active = false;
            this._uiRageCombo_10.gameObject.active = false;
            this._uiRageCombo_100.gameObject.active = false;
        }
    }

    /// <summary>
    /// Restarts a digit's pop: any running animation on it stops, then it scales from double size
    /// to normal over 0.6 s with cubic ease-out and punches 40 units to the right.
    /// </summary>
    private void AnimateComboCount( GameObject target )
    {
        target.active = true;
        EZAnimator.instance.Stop( target );

        AnimateScale.Do( target, EZAnimation.ANIM_MODE.FromTo, 2f * Vector3.one, Vector3.one, 
            EZAnimation.cubicOut, 0.6f, 0f, null, 
            Notify_RageComboAnimScaleEnd );
        PunchPosition.Do( target, 40f * Vector3.right, 0.6f, 0f, null, null );
    }

    /// <summary>
    /// Called when a scale animation ends; snaps the digit back to its saved rest position, chosen
    /// by name, undoing any offset left by the punch.
    /// </summary>
    private void Notify_RageComboAnimScaleEnd( EZAnimation anim )
    {
        AnimateScale animScale = anim as AnimateScale;
        if ( null != animScale )
        {
            GameObject target = ( GameObject )animScale.GetSubject();
            if ( null != target )
            {
                if ( target.name == "RageCombo_1" )
                {
                    target.transform.localPosition = this._uiRageCombo_1_LocalPos;
                }
                else if ( target.name == "RageCombo_10" )
                {
                    target.transform.localPosition = this._uiRageCombo_10_LocalPos;
                }
                else if ( target.name == "RageCombo_100" )
                {
                    target.transform.localPosition = this._uiRageCombo_100_LocalPos;
                }
            }
        }
    }

    /// <summary>
    /// Drives the queued afterimages from the combo clip's time. They fade in up to 0.7 alpha, fade
    /// out after their show time, stay pinned where they first appeared while root motion moves the
    /// character, and hide when finished or when no attack is running.
    /// </summary>
    private void UpdateIllusions()
    {
        if ( TorchQualitySetting.Instance.GetCurrSetting() == TorchQualitySetting.Quality.Low )
            return;

        IEnumerator enumerator = this._queueIllusions.GetEnumerator() as IEnumerator;
        int flushCnt = 0;
        while ( enumerator.MoveNext() )
        {
            TorchPCSkillTable.Skill_Illusion illusionCtx = enumerator.Current as TorchPCSkillTable.Skill_Illusion;
            // Each illusion's fade is timed against the combo animation that queued it.
            float currTime = this.animation[_illusionAnimName].time;
            if ( currTime >= illusionCtx._fadeInStartTime &&
                 currTime <= illusionCtx._showTime )
            {
                // An illusion takes the character's position on the frame its mesh first appears,
                // and keeps it from then on.
                if ( !_illusionMeshes[illusionCtx._illusionMeshIndex].gameObject.active )
                    illusionCtx._illusionPos = this.transform.position;

                _illusionMeshes[illusionCtx._illusionMeshIndex].gameObject.active = true;
                // Fades in to at most 0.7 alpha between fade-in start and show time.
                _illusionMeshes[illusionCtx._illusionMeshIndex].renderer.material.SetFloat( "_Alpha"
                    , 0.7f * System.Math.Min( ( ( currTime - illusionCtx._fadeInStartTime ) / ( illusionCtx._showTime - illusionCtx._fadeInStartTime ) ), 1f ) );

                // Only while root motion is on are the meshes pinned back to their saved
                // positions.
                if ( this._applyRootMotion )
                    this._illusionMeshes[illusionCtx._illusionMeshIndex].position = illusionCtx._illusionPos;
            }
            else if ( currTime > illusionCtx._showTime && 
                      currTime <= illusionCtx._fadeOutEndTime )
            {
                if ( !_illusionMeshes[illusionCtx._illusionMeshIndex].gameObject.active )
                    illusionCtx._illusionPos = this.transform.position;
                
                _illusionMeshes[illusionCtx._illusionMeshIndex].gameObject.active = true;
                // Fade-out alpha is 0.7 minus the elapsed fraction, with the fraction capped at
                // 0.7, so it reads 0.2 halfway through and reaches 0 at 70%.
                _illusionMeshes[illusionCtx._illusionMeshIndex].renderer.material.SetFloat( "_Alpha"
                                                                                           , 0.7f - System.Math.Min( ( ( currTime - illusionCtx._showTime ) / ( illusionCtx._fadeOutEndTime - illusionCtx._showTime ) ), 0.7f ) );
                
                if ( this._applyRootMotion )
                    this._illusionMeshes[illusionCtx._illusionMeshIndex].position = illusionCtx._illusionPos;
            }
            else if ( currTime > illusionCtx._fadeOutEndTime || !this.IsAttackState() )
            {
                ++flushCnt;
                _illusionMeshes[illusionCtx._illusionMeshIndex].gameObject.active = false;
            }
        }

        // Finished illusions are dequeued after the loop, since a queue cannot be changed while it
        // is being enumerated.
        while ( flushCnt-- > 0 )
        {
            this._queueIllusions.Dequeue();
        }
    }

    /// <summary>
    /// Keeps the ring 0.1 above the target with no rotation; with no target, the ring stays where
    /// it is.
    /// </summary>
    private void UpdateTargetIndicator()
    {
        if ( null != _mainTarget )
        {
            _mainTargetIndicator.position = _mainTarget.position + 0.1f * Vector3.up;
            _mainTargetIndicator.rotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// When running, turns _moveDirection toward _targetDirection, faces along it, sets the speed
    /// from run speed and modifiers, and moves. When idle, keeps speed at zero and plays idle again
    /// if its weight has faded below 0.1 outside the run-to-idle transition.
    /// </summary>
    void UpdateMovement()
    {
        if ( _charState == eCharState.e_Move_Running )
        {
            // The 1000 magnitude delta lets the vector's length change freely, so only the angle
            // is limited, at rotateSpeed degrees per second.
            _moveDirection = Vector3.RotateTowards( _moveDirection, _targetDirection, _animContext.rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 1000);
            _moveSpeed = _moveSpeedFactor * _affect_SpeedModifier * _animContext.runSpeed;

            transform.rotation = Quaternion.LookRotation( _moveDirection );
            MoveTo();
        }
        else if ( eCharState.e_Idle == _charState ) 
        {
            _moveSpeed = 0f;
            if ( this.animation[_animContext.idleAnim.name].weight < 0.1f && !_isMoveToIdleTransit )
            {
                this.animation.CrossFade( _animContext.idleAnim.name, 0.1f, PlayMode.StopAll );
            }
        }
    }

    /// <summary>
    /// Animation event that turns on the trails for the weapon case given as an int;
    /// OnEndWeaponTrail turns them off.
    /// </summary>
    void OnStartWeaponTrail( int weaponUseCase )
    {
        this.SetMeleeWeaponTrail( ( TorchPCSkillTable.WeaponUseCase )weaponUseCase, true );
    }

    void OnEndWeaponTrail( int weaponUseCase )
    {
        this.SetMeleeWeaponTrail( ( TorchPCSkillTable.WeaponUseCase )weaponUseCase, false );
    }

    /// <summary>
    /// Animation event that plays the numbered sound of the current melee combo step or projectile
    /// skill at the character, with randomised volume and pitch. It does nothing during hits, or
    /// with no skill or no combo step.
    /// </summary>
    void OnPlaySkillSound( int soundIndex )
    {
        if ( this.IsHitState() )
            return;

        if ( this._selectedSkillIndex == -1 )
            return;

        TorchPCSkillTable.Skill selectedSkill = _skillList[_selectedSkillIndex];
        if ( null == selectedSkill )
            return;

        AudioClip clipToPlay = null;
        float volumeMult = 0f;
        float offsetTime = 0f;

        if ( TorchPCSkillTable.SkillCategory.e_Melee == selectedSkill._skillCategory )
        {
            if ( this._currMeleeComboIndex == -1 )
                return;

            TorchPCSkillTable.ComboData selectedCombo = selectedSkill._meleeContext._combos[this._currMeleeComboIndex];
            clipToPlay = selectedCombo._sounds[soundIndex].clipToPlay;
            volumeMult = selectedCombo._sounds[soundIndex].volumeMultiplier;
            offsetTime = selectedCombo._sounds[soundIndex].offsetTime;
        }
        else if ( TorchPCSkillTable.SkillCategory.e_Projectile == selectedSkill._skillCategory )
        {
            clipToPlay = selectedSkill._projContext._sounds[soundIndex].clipToPlay;
            volumeMult = selectedSkill._projContext._sounds[soundIndex].volumeMultiplier;
            offsetTime = selectedSkill._projContext._sounds[soundIndex].offsetTime;
        }

        if ( null != clipToPlay )
        {
            if ( volumeMult > 0f )
            {
                // Volume varies by ±20% and pitch by ±2% so repeated swings do not sound the same.
                volumeMult *= UnityEngine.Random.Range( 0.8f, 1.2f );
            }
            else
            {
                // A zero or negative multiplier in the data is replaced by the random factor
                // alone, giving full volume ±20%.
                volumeMult = UnityEngine.Random.Range( 0.8f, 1.2f );
            }

            AudioManager.Instance.Play3DSound( clipToPlay,
                                              transform.position,
                                              volumeMult,
                                              UnityEngine.Random.Range( 0.98f, 1.02f ),
                                              offsetTime );
        }
    }

    /// <summary>
    /// Animation event that, on high quality only, starts the main camera's radial blur with the
    /// current combo step's numbered settings, centred on the character.
    /// </summary>
    void OnStartBlurEvent( int blurEventIndex )
    {
        if ( !  TorchQualitySetting.Instance.IsHighQuality() )
            return;

        if ( this._selectedSkillIndex == -1 )
            return;

        TorchPCSkillTable.Skill selectedSkill = _skillList[_selectedSkillIndex];
        if ( null == selectedSkill || TorchPCSkillTable.SkillCategory.e_Melee != selectedSkill._skillCategory )
            return;

        if ( this._currMeleeComboIndex == -1 )
            return;

        TorchCharacterController.RadialBlurEvent blurEvent = selectedSkill._meleeContext._combos[this._currMeleeComboIndex]._radialBlurEvents[blurEventIndex];
        MobileRadialBlur radBlur = Camera.mainCamera.GetComponent<MobileRadialBlur>();
        if ( null != radBlur )
        {
            radBlur.enabled = true;
            radBlur.StartRadialBlur( blurEvent.duration, transform, blurEvent.centerOffset, blurEvent.sampleDist, 1f );
        }
    }

    /// <summary>
    /// Turns the left, right or both weapon trails on or off; a missing trail is skipped.
    /// </summary>
    void SetMeleeWeaponTrail( TorchPCSkillTable.WeaponUseCase trailType, bool bActive )
    {
        if ( trailType == TorchPCSkillTable.WeaponUseCase.e_Left )
        {
            if ( null != _leftWeaponTrail )
                _leftWeaponTrail.Emit = bActive;
        }
        else if ( trailType == TorchPCSkillTable.WeaponUseCase.e_Right )
        {
            if ( null != _rightWeaponTrail )
                _rightWeaponTrail.Emit = bActive;
        }
        else if ( trailType == TorchPCSkillTable.WeaponUseCase.e_Both )
        {
            if ( null != _leftWeaponTrail )
                _leftWeaponTrail.Emit = bActive;
            
            if ( null != _rightWeaponTrail )
                _rightWeaponTrail.Emit = bActive;
        }
    }

    /// <summary>
    /// Online only. Sends the skill index, the combo step, the target id and position, the current
    /// position and the combo's starting yaw. Without a main target, the target position is the
    /// character's own.
    /// </summary>
    void sendComboSkillPacket( uint targetObjectId, int comboIndex )
    {
        if ( ! Network.Instance._offlineMode )
        {
            // The server gets the combo's start facing as a yaw angle.
            Quaternion originRot = Quaternion.LookRotation( _comboStartDir );
            // A start direction of (1, 0, 0) gives a yaw of 90.
            float originYRot = originRot.eulerAngles.y;
            Vector3 targetPos = transform.position;
            if ( null != _mainTarget )
            {
                targetPos = _mainTarget.position;
            }
            
            Network.Instance.SendSkillReq( transform.position, originYRot, this._selectedSkillIndex, comboIndex, targetObjectId, targetPos );
        }
    }

    public int GetCurrentMultiHitIndex()
    {
        return this._currentMultiHitIndex;
    }


    /// <summary>
    /// Runs one melee skill from its first combo step through to idle. It checks hit and death
    /// states, spends the cooldown and mana, then loops over the steps. For each step it
    /// auto-targets, picks a facing and plays the clip on layer 1. Each hit detect then waits for
    /// its start frame, detects victims every frame until its end frame, damages each victim once
    /// and applies hit-stop. A step either ends the skill or sends and starts the next one; the
    /// skill then blends to idle and may start a held skill.
    /// </summary>
    private IEnumerator ProcessSkillAttack_Melee()
    {
        int selSkillIndex = this.GetSkillIndex( this._skillInputIndex+1 );
        if ( JDConfig.Instance.IsPVP() )
        {
            // In PVP, any hit state stops the skill before it starts.
            if ( IsHitState() )
                yield break;
        }
        else
        {
            if ( this.IsKnockdowned() )
            {
                yield break;
            }

            if ( eCharState.e_Hit_Standing == _charState )
            {
                // Outside PVP, from a standing hit, skill index 0 cannot break out; any other
                // skill ends the hit reaction and goes ahead.
                if ( selSkillIndex == 0 )
                {
                    yield break;
                }
                else
                {
                    this.StopCoroutine( "Process_PCHit" );
                    this.ResetPCHitState();
                }
            }
        }

        if ( this.IsDeadReserved() )
            yield break;

        this._selectedSkillIndex = selSkillIndex;
        TorchPCSkillTable.Skill selectedSkill = _skillList[this._selectedSkillIndex];
        // The cooldown starts and mana is spent before any hit lands.
        selectedSkill._currCoolTime = selectedSkill._coolTime;
        this._currMana = Mathf.Max( 0f, this._currMana - selectedSkill._requiredMana );
        this.UpdateUI_Mana();

        // Resets the clips, trails and victims of the newly selected skill before the melee state
        // is set.
        this.ResetSkillAttackState( true );
        this.ZeroOutMoveAnimWeights();
        this._charState = eCharState.e_SkillAttack_Melee;
        this._currMeleeComboInputIndex = 0;
        this._currMeleeComboIndex = 0;
        TorchPCSkillTable.Skill_Melee currMeleeData = selectedSkill._meleeContext;
        this._applyRootMotion = currMeleeData._isRootMotion;

        bool isCancelingCombo = false;
        bool isLowQuality = ( TorchQualitySetting.Instance.GetCurrSetting() == TorchQualitySetting.Quality.Low );
        this._isPushResistTarget = false;
        // A block blends out over 0.25 s, any other skill over 0.15 s, unless a combo step sets a
        // manual cutout time.
        float blendOutTime = this._isBlocking ? 0.25f : 0.15f;
        bool isManuallyCutoutAnim = false;
        string animName;

        do
        {
            bool isOccuredLaggedAnimEnd = false;
            TorchCharacterController.ResistPriority targetResistPriority = TorchCharacterController.ResistPriority.zero;
            bool isTargetAttackState = false;
            TorchPCSkillTable.ComboData currCombo = currMeleeData._combos[this._currMeleeComboIndex];
            uint targetObjectId = 0;
            // Skills that need a target run auto-targeting again on every step, within
            // _autoTargetAngle; other skills clear the target.
            if ( currMeleeData._isReqTarget )
            {
                this._InternalAutoTarget( true, currMeleeData._autoTargetAngle );
            }
            else
            {
                this._mainTarget = null;
            }

            if ( null != this._mainTarget )
            {
                this._comboStartDir = _mainTarget.position - transform.position;
                this._comboStartDir.y = 0f;

                TorchCharacterController targetController = this._mainTarget.GetComponent<TorchCharacterController>();
                if ( null != targetController )
                {
                    targetObjectId = targetController.GetObjectId();
                    targetResistPriority = targetController.GetResistPriority( -1 );
                    isTargetAttackState = targetController.IsAttackState();
                }
            }
            else
            {
                if ( this._isJoystickInputEnabled )
                {
                    this._comboStartDir = _targetDirection;
                }
                else
                {
                    this._comboStartDir = this.transform.forward;
                }
            }

            // apply push resist
            if ( JDConfig.Instance._roomType == obritia.Game.RoomType.DeathMatch )
            {
                // In DeathMatch rooms, the push-resist flag follows whether the target is
                // attacking on this step.
                this._isPushResistTarget = isTargetAttackState;
            }
            else
            {
                // Elsewhere it turns on once a step's push priority is below the target's, and
                // stays on until the skill ends.
                if ( !this._isPushResistTarget && currCombo._resistPriority._pushResistPriority < targetResistPriority._pushResistPriority )
                {
                    this._isPushResistTarget = true;
                }
            }

            float animSpeed = currCombo._animPlaySpeed * _affect_SpeedModifier;
            // A manual cutout time replaces the blend-out and later makes the clip run fast
            // through its end.
            if ( currCombo._manualCutOutTime > 0f )
            {
                blendOutTime = currCombo._manualCutOutTime;
                isManuallyCutoutAnim = true;
            }
            else
            {
                blendOutTime = this._isBlocking ? 0.25f : 0.15f;
                isManuallyCutoutAnim = false;
            }

            animName = currCombo._anim.name;
            // Layer 1 puts the attack above locomotion; the clip restarts from 0 at this step's
            // speed.
            animation[animName].layer = 1;
            animation[animName].time = 0f;
            animation[animName].speed = animSpeed;

            // A negative blend-in time in the data means the 0.1 s default.
            float blendInTime = ( 0 <= currCombo._blendInTime ) ? currCombo._blendInTime : 0.1f;
            animation.CrossFade( animName, blendInTime );

            if ( currCombo._camShakeAnimIndex >= 0 )
            {
                this._camController.ShakeCamera_MaxCamera( currCombo._camShakeAnimIndex, animSpeed, -1f );
            }

            if ( currCombo._illusionContexts.Length > 0 )
            {
                _illusionAnimName = animName;
                foreach ( TorchPCSkillTable.Skill_Illusion illusionCtx in currCombo._illusionContexts )
                {
                    _queueIllusions.Enqueue( illusionCtx );
                }
            }

            if ( null != currCombo._attackStartEffect )
            {
                // The warm-up effect is attached to the character with the prefab's own local
                // placement and told the step's play speed.
                Transform warmUpAttackEffect = Instantiate( currCombo._attackStartEffect, transform.position, transform.rotation ) as Transform;
                warmUpAttackEffect.parent = transform;
                warmUpAttackEffect.localPosition = currCombo._attackStartEffect.localPosition;
                warmUpAttackEffect.localRotation = currCombo._attackStartEffect.localRotation;

                EscapeEffectHandler escape = warmUpAttackEffect.GetComponent<EscapeEffectHandler>();
                if ( null != escape )
                {
                    escape.Initialize( animSpeed );
                }
            }

            // Only the first combo sends its packet here; each later combo sends its own just
            // before the index advances.
            if ( this._currMeleeComboIndex == 0 )
            {
                sendComboSkillPacket( targetObjectId, this._currMeleeComboIndex );
            }

            this._isAcceptableMoveInputInMeleeCombo = false;

            for ( int di = 0; di < currCombo._hitDetects.Length; ++di )
            {
                // Once the clip has faded out early, the remaining hit detects of this step are
                // skipped.
                if ( isOccuredLaggedAnimEnd )
                    continue;

                TorchPCSkillTable.HitDetectContext hitDetect = currCombo._hitDetects[di];
                float remainedTimeToHitDetect = hitDetect._hitFrameStart - animation[animName].time;

                if ( remainedTimeToHitDetect > 0f )
                {
                    // Hit frame times are in animation time, so the wait is divided by the play
                    // speed: a hit at 0.4 s played at 2x waits 0.2 s.
                    yield return new WaitForSeconds( remainedTimeToHitDetect / animSpeed  );
                }

                if ( null != hitDetect._hitEffect )
                {
                    Instantiate( hitDetect._hitEffect, transform.position + transform.rotation * hitDetect._hitEffectSpawnOffset, transform.rotation * hitDetect._hitEffect.localRotation );
                }

                if ( hitDetect._hitShakeCamDuration > 0.01f )
                {
                    this._camController.ShakeCamera_iTweenPath( hitDetect._hitShakeCamPathName, hitDetect._hitShakeCamDuration );
                }
                
                int targetCount = 0;
                float hitDetectRadii = hitDetect._hitDetectRadii;
                Vector3 frontVec = transform.TransformDirection( Vector3.forward );
                int frameFreezedTargetCnt = 0;
                do 
                {
                    // On Low quality, thisFrameFreezed starts true, so frame freezing never
                    // happens.
                    bool thisFrameFreezed = isLowQuality;

                    this.ProcessHitDetect_MeleeCombo( hitDetect );
                    // Counts hits accepted within this pass.
                    this._currentMultiHitIndex = 0;
                    for ( int hitTargetIndex = 0; hitTargetIndex < this._currHitDetects.Count; ++hitTargetIndex )
                    {
                        // Empty entries and the character itself are skipped.
                        if ( null == this._currHitDetects[hitTargetIndex] ||
                             transform == this._currHitDetects[hitTargetIndex] )
                        {
                            continue;
                        }

                        bool isProcessedHit = false;
                        // Victims already hit during this hit window are skipped, so a target
                        // takes one hit per hit detect even though detection runs every frame.
                        for ( int victimIndex = 0; victimIndex < MAX_TARGET_COUNT; ++victimIndex )
                        {
                            if ( null != this._currMeleeVictims[victimIndex] &&
                                 this._currHitDetects[hitTargetIndex] == this._currMeleeVictims[victimIndex] )
                            {
                                isProcessedHit = true;
                                break;
                            }
                        }

                        if ( isProcessedHit ) continue;

                        // At most MAX_TARGET_COUNT (15) distinct victims per hit window; the list
                        // is cleared once the window ends.
                        if ( targetCount < MAX_TARGET_COUNT )
                        {
                            TorchCharacterController victimController = this._currHitDetects[hitTargetIndex].GetComponent<TorchCharacterController>();
                            if ( null != victimController &&
                                 victimController.IsValidLocalAttackTarget( this ) )
                            {
                                this._currMeleeVictims[  targetCount++ ] = this._currHitDetects[hitTargetIndex];
                                // Critical when a roll in 0 to 100 is at most CritPer, so CritPer
                                // 25 crits about a quarter of hits.
                                bool critical = ( Random.Range( 0f, 100f ) <= JDGameData.CritPer ? true : false );
                                // hitDetect._damage is a percentage: CalcAttack adds that share of
                                // the weapon's random attack to the base attack.
                                int damage = this.CalcAttack( hitDetect._damage );
                                Quaternion attackRot = Quaternion.LookRotation( this._currHitDetects[hitTargetIndex].position - transform.position );

                                TorchCharacterController.HitStatusAttr applyAttr = hitDetect._applyAttr;

                                applyAttr = ApplyElementalAttack( applyAttr );

                                // The rage count and the last combo time advance only when the
                                // victim reports the hit as processed.
                                if ( victimController.ProcessHit_Local( transform, ( uint )this._selectedSkillIndex, ( uint )this._currMeleeComboIndex, ( uint )di, damage, applyAttr, false, critical, transform.position, attackRot.eulerAngles.y ) )
                                {
                                    if ( hitDetect._applyRageComboCnt )
                                    {
                                        this._rageModeCurrComboCnt++;
                                    }
                                    this._lastComboAttackTime = Time.time;
                                    this._currentMultiHitIndex++;
                                }

                                // Hit-stop: the attack animation pauses for the freeze time on the
                                // first _frameFreezingCount victims, at most once per frame; rage
                                // mode turns it off.
                                if ( ! _isRageMode && frameFreezedTargetCnt < hitDetect._frameFreezingCount && ! thisFrameFreezed )
                                {
                                    animation[animName].speed = 0f;
                                    if ( hitDetect._frameFreezingTime > 0.01f )
                                    {
                                        yield return new WaitForSeconds( hitDetect._frameFreezingTime );
                                    }
                                    animation[animName].speed = animSpeed;
                                    ++frameFreezedTargetCnt;
                                    thisFrameFreezed = true;
                                }
                            }
                        }
                    }
                    // Detection repeats once per frame until the clip's time passes the end of the
                    // hit window.
                    yield return null;

                    // An attack whose weight has faded out was ended by another crossfade; the
                    // remaining waits are skipped and the blend-out becomes instant.
                    if ( animation[animName].weight < 0.001f )
                    {
                        isOccuredLaggedAnimEnd = true;
                        blendOutTime = 0.0f;
                        break;
                    }
                } while ( animation[animName].time < hitDetect._hitFrameEnd );

                // Victims are cleared after each hit detect, so the next hit detect in the same
                // step can strike the same targets again.
                for ( int victimClearIndex = 0; victimClearIndex < MAX_TARGET_COUNT; ++victimClearIndex )
                {
                    this._currMeleeVictims[victimClearIndex] = null;
                }
            }

            // The last step, or any step while blocking, ends the skill after this step.
            bool isFinalBlow = ( this._currMeleeComboIndex == ( currMeleeData._combos.Length - 1 ) );
            if ( isFinalBlow || this._isBlocking )
            {
                // The server is told the skill has ended before the final wait.
                Network.Instance.SendSkillEndReq( this );

                this._isAcceptableMoveInputInMeleeCombo = currCombo._isCancelable_ByMove;
                // Waits until blendOutTime before the clip's end, converted from animation time by
                // the play speed.
                float waitTimeForComboEnd = animation[animName].length - animation[animName].time - blendOutTime;
                if ( waitTimeForComboEnd > 0.01f && ! isOccuredLaggedAnimEnd )
                {
                    yield return new WaitForSeconds( waitTimeForComboEnd / animSpeed );
                }

                if ( this._isBlocking )
                {
                    this._isBlocking = false;
                    this.AnimateSkillBtn( false );
                    DestroySkillEffect();
                }

                break;
            }
            else
            {
                // Waits until the step's next-combo frame before deciding whether to continue.
                float waitTimeForNextCombo = currCombo._nextFrameTime - animation[animName].time;
                if ( waitTimeForNextCombo > 0.01f && ! isOccuredLaggedAnimEnd )
                {
                    yield return new WaitForSeconds( waitTimeForNextCombo / animSpeed );
                }
                this._isAcceptableMoveInputInMeleeCombo = currCombo._isCancelable_ByMove;
                // The combo continues only if the button is still held or was pressed again for
                // the next combo; otherwise the skill ends after the rest of the animation.
                if ( ! this._isNeedToContinueNextCombo &&
                     this._currMeleeComboInputIndex != ( this._currMeleeComboIndex + 1 ) )
                {
                    isCancelingCombo = true;

                    Network.Instance.SendSkillEndReq( this );

                    float waitTimeForComboEnd = animation[animName].length - animation[animName].time - blendOutTime;
                    if ( waitTimeForComboEnd > 0.01f && ! isOccuredLaggedAnimEnd )
                    {
                        yield return new WaitForSeconds( waitTimeForComboEnd / animSpeed );
                    }
                    break;
                }
                else
                {
                    // Each later step's packet is sent here, just before the index advances.
                    sendComboSkillPacket( targetObjectId, this._currMeleeComboIndex + 1 );
                    ++_currMeleeComboIndex;
                }
            }
        } while ( this._currMeleeComboIndex < currMeleeData._combos.Length );
        

        // Idle restarts from its first frame for the blend.
        animation[_animContext.idleAnim.name].time = 0f;
        
        // A manual cutout plays the animation at 50x so the blend to idle takes blendOutTime / 50
        // seconds.
        float cutoutSpeed = isManuallyCutoutAnim ? 50f : animation[animName].speed;
        animation[animName].speed = cutoutSpeed; 
        float waitTime = blendOutTime / cutoutSpeed;

        // _isEasingOutRootMotion mirrors _applyRootMotion for the length of the idle blend.
        this._isEasingOutRootMotion = this._applyRootMotion;
        animation[animName].layer = 0;
        animation.CrossFade( _animContext.idleAnim.name, waitTime, PlayMode.StopAll );
        if ( waitTime > 0.01f )
        {
            yield return new WaitForSeconds( waitTime );
        }

        this._applyRootMotion = false;
        this._isEasingOutRootMotion = false;
        this._isPushResistTarget = false;

        // A combo ended for lack of input resets without forcing idle, because the idle crossfade
        // has already started.
        if ( isCancelingCombo )
        {
            ResetSkillAttackState( false );
        }
        else
        {
            // Still in an attack state after the blend means a skill button is held; the next
            // skill starts at once or the state resets.
            if ( IsAttackState() )
            {
                if ( ! StartSkillAttack() )
                {
                    ResetSkillAttackState( false );
                }
            }
        }
    }

    /// <summary>
    /// Offline, adds the equipped elemental effect to a copy of the hit attributes. Fire is checked
    /// first, then poison, then ice, so only one applies. Each lasts 5 s with 1 s ticks, and the
    /// attributes passed in are not changed here.
    /// </summary>
    TorchCharacterController.HitStatusAttr ApplyElementalAttack( TorchCharacterController.HitStatusAttr applyAttr )
    {
        // Elemental damage from equipment is added on the client only in offline mode; online it
        // is left as sent.
        if ( !Network.Instance._offlineMode )
            return applyAttr;

        PridaRix.JDGameData.ElementalAttack fireAttack = PridaRix.JDGameData.FireAttack;
        PridaRix.JDGameData.ElementalAttack poisonAttack = PridaRix.JDGameData.PoisonAttack;
        PridaRix.JDGameData.ElementalAttack iceAttack = PridaRix.JDGameData.IceAttack;

        if ( null != fireAttack )
        {
            TorchCharacterController.HitStatusAttr newAttr = new TorchCharacterController.HitStatusAttr();
            applyAttr.CopyTo( newAttr );
            
            newAttr._elementalType = TorchCharacterController.ElementalType.Elemental_Fire;
            newAttr._elementalContext._elementalDuration = 5f;
            newAttr._elementalContext._elementalAffectInterval = 1f;
            // Fire and poison store the rate times 100 as the affect value; ice stores the raw
            // rate.
            newAttr._elementalContext._elementalAffectVal = fireAttack._applyRate * 100f;
            
            applyAttr = newAttr;
        }
        else if ( null != poisonAttack )
        {
            TorchCharacterController.HitStatusAttr newAttr = new TorchCharacterController.HitStatusAttr();
            applyAttr.CopyTo( newAttr );
            
            newAttr._elementalType = TorchCharacterController.ElementalType.Elemental_Poison;
            newAttr._elementalContext._elementalDuration = 5f;
            newAttr._elementalContext._elementalAffectInterval = 1f;
            newAttr._elementalContext._elementalAffectVal = poisonAttack._applyRate * 100f;
            
            applyAttr = newAttr;
        }
        else if ( null != iceAttack )
        {
            TorchCharacterController.HitStatusAttr newAttr = new TorchCharacterController.HitStatusAttr();
            applyAttr.CopyTo( newAttr );
            
            newAttr._elementalType = TorchCharacterController.ElementalType.Elemental_Ice;
            newAttr._elementalContext._elementalDuration = 5f;
            newAttr._elementalContext._elementalAffectInterval = 1f;
            newAttr._elementalContext._elementalAffectVal = iceAttack._applyRate;
            
            applyAttr = newAttr;
        }

        return applyAttr;
    }

    /// <summary>
    /// Sweeps a sphere of the hit radius from just behind the character's centre, at the weapon
    /// base's height, across the weapon's length flattened to horizontal. Every character transform
    /// it touches is collected.
    /// </summary>
    private void HitDetectBy_WeaponTip( TorchPCSkillTable.HitDetectContext hitDetect )
    {
        MeleeWeaponTrail trail;
        if ( TorchPCSkillTable.WeaponUseCase.e_Left == hitDetect._currUsedWeapon )
        {
            trail = this._leftWeaponTrail;
        }
        else
        {
            trail = this._rightWeaponTrail;
        }
        // The base is moved to the character's centre at the trail base's height, so the sweep
        // starts at the body rather than at the hand.
        Vector3 modifiedWeaponTrailBase = transform.position
            + ( trail._base.position.y - transform.position.y ) * Vector3.up;
        Vector3 weaponDetectDir = trail._tip.position - modifiedWeaponTrailBase;
        // The length is measured before flattening, so a weapon pointing up or down still sweeps
        // its full length horizontally.
        float cachedDetectDistance = weaponDetectDir.magnitude;
        weaponDetectDir.y = 0f;
        weaponDetectDir.Normalize();
        
        // Character colliders near the weapon have their trigger flag flipped around the sphere
        // cast and flipped back just after, so the cast sees colliders it would otherwise skip.
        Collider[] overlapCheck = Physics.OverlapSphere( modifiedWeaponTrailBase, cachedDetectDistance + 5f, TorchCharacterController.charLayerMask );
        foreach ( Collider col in overlapCheck ) 
        {
            col.isTrigger = ! col.isTrigger;
        }
        
        // The cast starts 1.5 radii behind the weapon base so targets pressed against the body are
        // still hit.
        Vector3 detectStartPos = modifiedWeaponTrailBase - 1.5f * _charController.radius * weaponDetectDir;
        detectStartPos.y = modifiedWeaponTrailBase.y;
        RaycastHit[] hitDetectResults = Physics.SphereCastAll( detectStartPos, hitDetect._hitDetectRadii, weaponDetectDir, 
            cachedDetectDistance + 1.5f * _charController.radius, TorchCharacterController.charLayerMask );
        
        foreach ( Collider col in overlapCheck ) 
        {
            col.isTrigger = ! col.isTrigger;
        }
        
        foreach ( RaycastHit hitResult in hitDetectResults )
        {
            this._currHitDetects.Add( hitResult.transform );
        }
    }
    
    private void HitDetectBy_OverlapSphere( TorchPCSkillTable.HitDetectContext hitDetect )
    {
        // The overlap sphere is centred one unit up from the rotated offset and grows by the
        // controller radius.
        Vector3 hitDetectOffset = transform.rotation * hitDetect._hitDetectOffset + Vector3.up;
        Vector3 hitDetectCenter = transform.position + hitDetectOffset;
        Collider[] hitColliders = Physics.OverlapSphere( hitDetectCenter, _charController.radius + hitDetect._hitDetectRadii
                                                            , TorchCharacterController.charLayerMask );
        
        foreach ( Collider hitCol in hitColliders ) 
        {
            // Each collider adds its transform, so a character with two colliders can appear
            // twice; the victim list keeps it from taking damage twice.
            this._currHitDetects.Add( hitCol.transform );
        }
    }
    
    /// <summary>
    /// Hit-detect method 1 uses the overlap sphere; every other value uses the weapon-tip sweep.
    /// </summary>
    private void ProcessHitDetect_MeleeCombo( TorchPCSkillTable.HitDetectContext hitDetect )
    {
        this._currHitDetects.Clear();
        
        if ( hitDetect._hitDetectMethodIdx == 1 )
        {
            this.HitDetectBy_OverlapSphere( hitDetect );
        }
        else
        {
            this.HitDetectBy_WeaponTip( hitDetect );
        }
    }
    
    /// <summary>
    /// Runs one projectile skill. It checks mana and hit states, hides the weapons if the skill
    /// asks, spends the cooldown and mana, auto-targets when there is no target and plays the cast
    /// clip with a warm-up effect. Online it also tells the server. After the spawn delay it spawns
    /// the casting effect and projectile and hands each ProjectileBase the damage, attributes and a
    /// critical roll. It then blends to idle, restores the weapons and may start a held skill.
    /// </summary>
    private IEnumerator ProcessSkillAttack_Projectile()
    {
        this._selectedSkillIndex = this.GetSkillIndex( this._skillInputIndex + 1 );
        TorchPCSkillTable.Skill selectedSkill = _skillList[_selectedSkillIndex];
        // Unlike StartSkillAttack, this needs mana strictly above the cost: a cast leaving exactly
        // zero mana does nothing.
        if ( ( _currMana - selectedSkill._requiredMana ) <= 0 )
        {
            yield break;
        }

        if ( JDConfig.Instance.IsPVP() )
        {
            if ( this.IsHitState() )
                yield break;
        }
        else if ( IsHitState() )
        {
            yield break;
        }

        if ( this.IsDeadReserved() )
            yield break;

        if ( selectedSkill._projContext._hideWeapon )
        {
            if ( null != _leftWeapon )
            {
                MeshRenderer renderer = _leftWeapon.GetComponentInChildren<MeshRenderer>();
                renderer.enabled = false;
                if ( null != _leftWeaponElemental )
                    _leftWeaponElemental.gameObject.SetActiveRecursively( false );
            }
            
            if ( null != _rightWeapon )
            {
                MeshRenderer renderer = _rightWeapon.GetComponentInChildren<MeshRenderer>();
                renderer.enabled = false;
                if ( null != _rightWeaponElemental )
                    _rightWeaponElemental.gameObject.SetActiveRecursively( false );
            }
        }

        selectedSkill._currCoolTime = selectedSkill._coolTime;
        this._currMana = Mathf.Max( 0f, this._currMana - selectedSkill._requiredMana );
        this.UpdateUI_Mana();

        if ( null == this._mainTarget )
        {
            // Only picks a target when none is set; the aim point was fixed in StartSkillAttack,
            // so a target found here changes the reported target id but not the aim.
            this._InternalAutoTarget( true, 90f );
        }

        Transform skillWarmUp = null;
        Transform skillFire = null;
        
        _charState = eCharState.e_SkillAttack_Projectile;
        string animName = selectedSkill._projContext._anim.name;
        this._applyRootMotion = selectedSkill._projContext._isRootMotion;
        animation[animName].layer = 1;
        animation[animName].time = 0f;
        animation[animName].speed = selectedSkill._projContext._animPlaySpeed * _affect_SpeedModifier;
        animation.CrossFade( animName, 0.15f, PlayMode.StopAll );
        
        Transform effectParent;
        if ( selectedSkill._projContext._weaponIndex != -1 )
        {
            // _weaponIndex 0 is the left weapon, any other value except -1 the right, and -1 the
            // character itself.
            effectParent =( selectedSkill._projContext._weaponIndex == 0 ) ? _leftWeapon : _rightWeapon;
        }
        else
        {
            effectParent = transform;
        }
        
        if ( null != selectedSkill._projContext._prefab_WarmUp )
        {
            skillWarmUp = Instantiate( selectedSkill._projContext._prefab_WarmUp, Vector3.zero, Quaternion.identity ) as Transform;
            skillWarmUp.parent = effectParent;
            skillWarmUp.localPosition = Vector3.zero;
            skillWarmUp.localRotation = Quaternion.identity;
        }

        if ( ! Network.Instance._offlineMode )
        {
            uint targetObjectId = 0;
            // Without a usable target, the reported yaw is the character's own facing.
            float targetRotationY = transform.rotation.eulerAngles.y;
            if ( null != _mainTarget )
            {
                TorchCharacterController targetController = _mainTarget.GetComponent<TorchCharacterController>();
                if ( null != targetController )
                {
                    targetObjectId = targetController.GetObjectId();
                    Vector3 dirVec = _projSkillTargetPos - transform.position;
                    Quaternion targetRotation = Quaternion.LookRotation( dirVec );
                    targetRotationY = targetRotation.eulerAngles.y;
                }
            }

            Network.Instance.SendSkillReq( transform.position, targetRotationY, this._selectedSkillIndex, 0, targetObjectId, this._projSkillTargetPos );
        }

        // Spawn delay is in animation time, so it is divided by the play speed just set.
        yield return new WaitForSeconds( selectedSkill._projContext._spawnDelay / animation[animName].speed );

        if ( null != skillWarmUp )
        {
            skillWarmUp.parent = null;
            skillWarmUp.gameObject.active = false;
            Destroy( skillWarmUp.gameObject );
        }
        
        // The play speed is reset to the speed modifier after the spawn, so the remaining wait and
        // blend-out are based on that speed.
        this.animation[animName].speed = this._affect_SpeedModifier * 1f;
        Vector3 skillFrontVec = _projSkillTargetPos - transform.position;
        skillFrontVec.y = 0;
        if ( null != selectedSkill._projContext._prefab_Casting )
        {
            Instantiate( selectedSkill._projContext._prefab_Casting , effectParent.position, transform.rotation );
        }

        if ( null != selectedSkill._projContext._prefab_Projectile )
        {
            Transform projectile = Instantiate( selectedSkill._projContext._prefab_Projectile
                                                   , effectParent.position + transform.rotation * selectedSkill._projContext._spawnOffset
                                                   , transform.rotation ) as Transform;
            ProjectileBase[] projectileScripts = projectile.GetComponentsInChildren<ProjectileBase>();
            
            foreach ( ProjectileBase script in projectileScripts )
            {
                uint skillIndex = ( uint )this._selectedSkillIndex;
                // Each projectile script gets its own critical roll.
                bool critical = ( Random.Range( 0f, 100f ) <= JDGameData.CritPer ? true : false );
                
                script.Initialize( selectedSkill._projContext._damage, transform, null, skillIndex, selectedSkill._projContext._applyAttr, null, critical );
            }
        }

        float blendOutTime = 0.15f;
        // Waits until 0.15 s of animation time before the clip ends.
        float waitTime = animation[animName].length - animation[animName].time - blendOutTime;
        if ( waitTime > 0.01f )
        {
            yield return new WaitForSeconds( waitTime / animation[animName].speed );
        }

        animation[_animContext.idleAnim.name].time = 0f;

        this._isEasingOutRootMotion = this._applyRootMotion;
        animation[animName].layer = 0;
        // With the speed reset to the modifier, a modifier of 1 gives a 0.15 s blend.
        float adjustedBlendOutTime = blendOutTime / animation[animName].speed;
        animation.CrossFade( _animContext.idleAnim.name, adjustedBlendOutTime, PlayMode.StopAll );
        if ( adjustedBlendOutTime > 0.01f )
        {
            yield return new WaitForSeconds( adjustedBlendOutTime );
        }
        if ( selectedSkill._projContext._hideWeapon )
        {
            if ( null != _leftWeapon )
            {
                MeshRenderer renderer = _leftWeapon.GetComponentInChildren<MeshRenderer>();
                renderer.enabled = true;
                if ( null != _leftWeaponElemental )
                    _leftWeaponElemental.gameObject.SetActiveRecursively( true );
            }
            
            if ( null != _rightWeapon )
            {
                MeshRenderer renderer = _rightWeapon.GetComponentInChildren<MeshRenderer>();
                renderer.enabled = true;
                if ( null != _rightWeaponElemental )
                    _rightWeaponElemental.gameObject.SetActiveRecursively( true );
            }
        }

        this._applyRootMotion = false;
        this._isEasingOutRootMotion = false;
        this._isPushResistTarget = false;
        if ( IsAttackState() )
        {
            if ( ! StartSkillAttack() )
            {
                ResetSkillAttackState( false );
            }
        }
    }
    
    /// <summary>
    /// Reads this frame's root motion, turns it into a world-space move on the ground plane and
    /// applies it with the collision check. With a main target and no forced apply, the step is
    /// dropped when it would end nearer than the stop distance or with the target no longer ahead.
    /// </summary>
    void ApplyRootMotion( bool checkTargetCollision, bool forceApply )
    {
        if ( null == _rootMotionComputer )
        {
            return;
        }
        
        _rootMotionComputer.ComputeRootMotion();
        
        Vector3 movement = transform.TransformDirection( _rootMotionComputer.deltaPosition );
        movement.y = 0f;
        
        if ( null != _mainTarget && ! forceApply )
        {
            TorchCharacterController targetCharCtrl = _mainTarget.GetComponent<TorchCharacterController>();
            Vector3 moveableMeleeToCenter = _mainTarget.position - ( transform.position + movement );
            moveableMeleeToCenter.y = 0;
            // With a push-resisting target the character stops at the sum of both colliders' half
            // depths; otherwise it stops 0.3 units from the target's centre.
            float minMovableDist = ( checkTargetCollision ? _mainTarget.collider.bounds.extents.z + collider.bounds.extents.z : 0.3f );
            // Root motion moves the character only while the target is still ahead and farther
            // than the minimum distance, so a lunge never walks through the target.
            if ( moveableMeleeToCenter.sqrMagnitude >= minMovableDist * minMovableDist && Vector3.Dot( transform.forward, moveableMeleeToCenter ) > 0.0f )
            {
                this.moveWithCollisionCheck( movement, true );
            }
        }
        else
        {
            this.moveWithCollisionCheck( movement, true );
        }
    }
    
    /// <summary>
    /// Runs after animation. It turns an attacking character toward its combo direction or target,
    /// applies skill or hit root motion, and zeroes bone drift. A moved character is snapped to the
    /// floor. It then refreshes the hurt overlay, rage, the target ring and mana regeneration.
    /// </summary>
    void LateUpdate()
    {
        if ( Time.timeScale < 0.01f )
            return;

        if ( JDConfig.Instance._menuPhase )
            return;

        bool bCheckTarget = false;
        // A blocking character keeps its facing.
        if ( this.IsAttackState() && ! _isBlocking )
        {
            if ( eCharState.e_SkillAttack_Melee == _charState )
            {
                this._targetDirVec = _comboStartDir;
                bCheckTarget = true;
            }
            else if ( null != _mainTarget )
            {
                _targetDirVec = _mainTarget.position - transform.position;
                _targetDirVec.y = 0f;
                bCheckTarget = true;
            }
        }

        if ( bCheckTarget && _targetDirVec != Vector3.zero )
        {
            _targetDirVec.Normalize();
            _toTargetDirRot.SetLookRotation( _targetDirVec );

            // Turns toward the target at up to 1000 degrees per second, about 16.7 degrees at 60
            // fps.
            float rotationDegree = 1000f * Time.deltaTime;
            if ( rotationDegree < 0.00001f )
            {
                TorchLogger.LogWarning( "[DEBUG] degree delta is about zero" );
            }
            else
            {
                transform.rotation = Quaternion.RotateTowards( transform.rotation, _toTargetDirRot, rotationDegree );
            }
        }

        bool bApplyRootMotion = false;
        if ( this.IsAttackState() )
        {
            if ( this._selectedSkillIndex != -1 )
            {
                TorchPCSkillTable.Skill selSkill = _skillList[_selectedSkillIndex];
                if ( TorchPCSkillTable.SkillCategory.e_Melee == selSkill._skillCategory )
                {
                    if ( selSkill._meleeContext._isRootMotion )
                    {
                        bApplyRootMotion = true;
                        // Reads the current combo step, so _currMeleeComboIndex must be valid
                        // while the melee state is set.
                        TorchPCSkillTable.ComboData selCombo = selSkill._meleeContext._combos[_currMeleeComboIndex];
                        this.ApplyRootMotion( this._isPushResistTarget, selCombo._forceApplyRootMotion );
                    }
                }
                else if ( TorchPCSkillTable.SkillCategory.e_Projectile == selSkill._skillCategory )
                {
                    if ( selSkill._projContext._isRootMotion )
                    {
                        bApplyRootMotion = true;
                        // Projectile root motion is always forced, ignoring the distance-to-target
                        // stop.
                        this.ApplyRootMotion( this._isPushResistTarget, true );
                    }
                }
            }
        }
        else if ( this.IsHitState() )
        {
            // Hit reactions move the character either through the legacy bone offset or through
            // the root-motion computer.
            bApplyRootMotion = true;
            if ( this._animContext.applyLegacyRootMotion )
            {
                if ( this._applyRootMotion )
                {
                    Vector3 posBone = transform.InverseTransformPoint( this._animContext.rootMotionBone_1.position );
                    posBone.y = 0f;

                    // Legacy root motion: the root bone's horizontal offset is applied to the
                    // start position, and a wall between the last position and the new one undoes
                    // the move.
                    transform.position = this._animContext.rootMotionStartPos + transform.rotation * posBone;
                    Vector3 movement = transform.position - this._prevPos;
                    movement.y = 0f;
                    RaycastHit hitResult;
                    if ( Physics.Raycast( this._prevPos, movement, out hitResult, movement.magnitude + transform.collider.bounds.extents.z,
                                          bgObjLayerMask | bgVerticalCollisionLayerMask | pcCheckVerticalCollisionLayerMask ) )
                    {
                        transform.position = this._prevPos;
                    }
                }
            }
            else
            {
                this.ApplyRootMotion( false, true );
            }
        }
        
        if ( this._animContext.applyLegacyRootMotion )
        {
            // The bone's horizontal offset is zeroed after it is used, so the mesh does not also
            // drift visually away from the transform.
            Vector3 originBonePos = this._animContext.rootMotionBone_1.localPosition;
            originBonePos.x = 0f;
            originBonePos.z = 0f;
            this._animContext.rootMotionBone_1.localPosition = originBonePos;
        }
        else if ( ! this._applyRootMotion )
        {
            bool b = ( this._isEasingOutRootMotion || ( this.IsMovingState() && this._isAcceptableMoveInputInMeleeCombo ) );
            if ( null != _rootMotionComputer && b )
            {
                Vector3 originBonePos = this._rootMotionComputer.pelvis.localPosition;
                originBonePos.x = 0f;
                originBonePos.z = 0f;
                this._rootMotionComputer.pelvis.localPosition = originBonePos;
            }
        }

        // Floor snapping runs after running and after any root motion.
        if ( this.IsMovingState() || bApplyRootMotion )
        {
            RaycastHit floorHit;
            // Snaps to the floor after any movement; with no floor found the character returns to
            // the last grounded position.
            if ( this.GetFloor( out floorHit ) )
            {
                _floorConfirmationPos.x = transform.position.x;
                _floorConfirmationPos.y = floorHit.point.y;
                _floorConfirmationPos.z = transform.position.z;
                this.transform.position = _floorConfirmationPos;
                _prevPos = transform.position;
            }
            else
            {
                this.transform.position = this._prevPos;
            }
        }

        this.UpdateUI_Hurt();
        this.UpdateRageStatus();
        this.UpdateTargetIndicator();

        if ( this._charState != eCharState.e_Dead )
        {
            // Mana regenerates every frame but the bar and skill buttons are refreshed only once
            // the accumulated change passes 0.1, to avoid per-frame UI work.
            float adjustedMana = Mathf.Min( this._MaxMana, this._currMana + ( manaRegenRate + PridaRix.JDGameData.AddMPRegenRate ) * PridaRix.JDGameData.MPRegenFactor * Time.deltaTime );
            float notUpdated = Mathf.Abs( adjustedMana - this._currMana );
            this._currMana = adjustedMana;
            this._notUpdatedMana += notUpdated;
            // At 150 per second, a factor of 1 and 60 fps, each frame adds 2.5, so the bar redraws
            // every frame; at full mana the change is 0 and nothing is redrawn.
            if ( this._notUpdatedMana > 0.1f )
            {
                this.UpdateUI_Mana();
                this._notUpdatedMana = 0f;
            }
        }
    }

    /// <summary>
    /// Advances the hurt-overlay pulse by one frame and writes the alpha into the material colour.
    /// </summary>
    void TickHurtUI( float interval, float maxAlpha )
    {
        Color curColor = this._pcHurtUI.renderer.material.color;
        if ( _hurtFlickerAccum > interval )
        {
            this._hurtFlickerAccum = 0f;
            curColor.a = maxAlpha;
        }
        else
        {
            // The overlay fades from maxAlpha to 0.5 over each interval and then jumps back,
            // giving a pulse.
            curColor.a = Mathf.Lerp( maxAlpha, 0.5f, _hurtFlickerAccum / interval );
            _hurtFlickerAccum += Time.deltaTime;              
        }
        _pcHurtUI.renderer.material.color = curColor;
    }

    /// <summary>
    /// Above the threshold the overlay is hidden; at or below it, the overlay pulses every
    /// _hurtFlickerInterval. This method does not activate it; HitEffect turns it on.
    /// </summary>
    void UpdateUI_Hurt()
    {
        if ( null != this._pcHurtUI )
        {
            if ( this._currHP > this._hurtThresholdHP )
            {
                this._pcHurtUI.gameObject.active = false;
            }
            else
            {
                TickHurtUI( this._hurtFlickerInterval, 1f );
            }
        }
    }

    /// <summary>
    /// With max HP 1000 at 250 HP, the bar truncates at 0.24 + 0.67 * 0.25 = 0.4075.
    /// </summary>
    void UpdateUI_HP()
    {
        if ( null != this._pcHPBarUI )
        {
            AutoSpriteControlBase curHP = this._pcHPBarUI.GetComponent<AutoSpriteControlBase>();
            if ( null != curHP )
            {
                float truncValue = 1f - ( this._hpmpBarMat_LeftOffset + this._hpmpBarMat_RightOffset );
                curHP.TruncateRight( truncValue * this._currHP / this._MaxHP + this._hpmpBarMat_LeftOffset );
            }
        }
    }

    /// <summary>
    /// Redraws the mana bar and, for each equipped skill not cooling down, greys or enables its
    /// button according to mana.
    /// </summary>
    void UpdateUI_Mana()
    {
        if ( null != this._pcManaBarUI )
        {
            AutoSpriteControlBase curMana = this._pcManaBarUI.GetComponent<AutoSpriteControlBase>();
            if ( null != curMana )
            {
                float truncValue = 1f - ( this._hpmpBarMat_LeftOffset + this._hpmpBarMat_RightOffset );
                curMana.TruncateRight( truncValue * this._currMana / this._MaxMana + this._hpmpBarMat_LeftOffset );
            }
        }

        foreach ( TorchPCSkillTable.Skill skillData in this._skillList )
        {
            if ( ! skillData._equiped )
                continue;

            if ( skillData._currCoolTime < 1.1754944e-38f )
            {
                // Both sides are cast to uint, dropping the fraction: 49.8 mana against a cost of
                // 50 compares 49 with 50.
                if ( ( uint )skillData._requiredMana > ( uint )_currMana )
                {
                    this.EnableSkillButtons( skillData, false );
                }
                else
                {
                    this.EnableSkillButtons( skillData, true );
                }
            }
        }
    }

    /// <summary>
    /// Death sequence. It counts the death, stops attacks and hit reactions, clears effects, buffs,
    /// targets and input, and disables the CharacterController. It plays the death clip, held on
    /// its last frame, then waits for it plus a second. Finally it starts the PVP or time-attack
    /// resurrect countdown, or in other modes shows the resurrect menu unless the game has ended.
    /// </summary>
    IEnumerator Process_PCDeath()
    {
        this._gameResult.deadCount++;
        if ( IsAttackState() )
        {
            this.StopCoroutine( "ProcessSkillAttack_Melee" );
            this.StopCoroutine( "ProcessSkillAttack_Projectile" );
            ResetSkillAttackState( true );
        }
        
        if ( IsHitState() )
        {
            this.StopCoroutine( "Process_PCHit" );
            ResetPCHitState();
        }

        StopAllElementalAffects();

        this._charState = eCharState.e_Dead;
        this._moveSpeed = 0f;
        this._isMoveToIdleTransit = false;
        this._isChampionHitHurtFlicker = false;
        this._isUpdatingElementalHitColor = false;
        this.ShowDestPosIndicator( false );
        ResetJoystickState();

        MarkAsTarget( null );
        SetDirArrowTarget( null );
        this.turnOffAllInGameEffects();
        this.removeItemAbnormal();
        
        _targetPicked = null;
        currAttacker = null;
        // With the controller disabled the character neither collides nor moves until Resurrect
        // enables it again.
        _charController.enabled = false;

        if ( null != _dieSound )
        {
            PlaySound( _dieSound, 1f );
        }
        
        string deadAnim = _animContext.dead_standingAnim.name;
        // Layer 20 keeps the death clip above every attack and hit layer.
        animation[deadAnim].layer = 20;
        animation[deadAnim].speed = this._animContext.deadAnimPlayRate;
        animation[deadAnim].wrapMode = WrapMode.ClampForever;
        animation.CrossFade( deadAnim, 0.2f, PlayMode.StopAll );
        // Waits through the death animation plus one second before showing respawn options.
        yield return new WaitForSeconds( ( animation[deadAnim].length / animation[deadAnim].speed ) + 1.0f );

        if ( JDConfig.Instance.IsPVP() )
        {
            StartCoroutine( "Process_DeathMatch_ResurrectTimer", 5 );
        }
        else if ( JDConfig.Instance.IsMultiTimeAttack() )
        {
            StartCoroutine( "Process_TimeAttack_ResurrectTimer" );
        }
        else
        {
            if ( this._gameResult.isGameEnd )
                yield break;
            
            this._uiController._resurrectMenu.gameObject.SetActiveRecursively( true );
        }
    }

    /// <summary>
    /// Hides whichever resurrect UI the mode uses and stops its countdown; the pause button comes
    /// back.
    /// </summary>
    public void StopResurrectUI()
    {
        _uiController._btnPause.gameObject.SetActiveRecursively(true);
        if ( JDConfig.Instance.IsPVP() )
        {
            this.StopCoroutine( "Process_DeathMatch_ResurrectTimer" );

            _uiController._resurrectTime.gameObject.SetActiveRecursively( false );
        }
        else if ( JDConfig.Instance.IsMultiTimeAttack() )
        {
            this.StopCoroutine( "Process_TimeAttack_ResurrectTimer" );
            
            _uiController._resurrectTime.gameObject.SetActiveRecursively( false );
        }
        else
        {
            this._uiController._resurrectMenu.gameObject.SetActiveRecursively( false );
        }
    }

    /// <summary>
    /// Shows a whole-second countdown from resurrectTime, then asks the server to resurrect; if the
    /// match ends first, the countdown hides and no request is sent.
    /// </summary>
    IEnumerator Process_DeathMatch_ResurrectTimer( int resurrectTime )
    {
        _uiController._resurrectTime.gameObject.SetActiveRecursively( true );

        // Counts down whole seconds, ending early if the match ends.
        while ( resurrectTime > 0 )
        {
            if ( DeathMatchContext.Instance.IsGameEnded() )
            {
                this._uiController._resurrectTime.gameObject.SetActiveRecursively( false );
                yield break;
            }

            _uiController._resurrectTime.Text = TorchStringTable.Instance.GetString("resurrect_wait") + "\r\n" + resurrectTime.ToString();

            yield return new WaitForSeconds( 1.0f );

            --resurrectTime;
        }

        this._uiController._resurrectTime.gameObject.SetActiveRecursively( false );
        Network.Instance.SendResurrectReq( ObjectManager.Instance.GetLocalPCObjectId() );
    }

    /// <summary>
    /// Counts the death, shows the menu and a countdown of ResurrectDelay seconds, then resurrects
    /// locally at full HP and mana when offline, or asks the server when online. If the time runs
    /// out first, the countdown hides and the menu stays.
    /// </summary>
    IEnumerator Process_TimeAttack_ResurrectTimer()
    {
        _uiController._resurrectTime.gameObject.SetActiveRecursively( true );
        TimeAttackContext.Instance.DeathCount++;
        this._uiController._resurrectMenu.gameObject.SetActiveRecursively( true );

        int resurrectTime = TimeAttackContext.Instance.ResurrectDelay;
        while ( resurrectTime > 0 )
        {
            if ( TimeAttackContext.Instance.IsTimeExpired() )
            {
                this._uiController._resurrectTime.gameObject.SetActiveRecursively( false );
                yield break;
            }
            
            _uiController._resurrectTime.Text = TorchStringTable.Instance.GetString("resurrect_wait") + "\r\n" + resurrectTime.ToString();
            
            yield return new WaitForSeconds( 1.0f );
            
            --resurrectTime;
        }
        
        this._uiController._resurrectTime.gameObject.SetActiveRecursively( false );
        this._uiController._resurrectMenu.gameObject.SetActiveRecursively( false );
        
        if ( Network.Instance._offlineMode )
        {
            this.Resurrect( ( int )this._MaxHP, ( int )this._MaxMana );
        }
        else
        {
            Network.Instance.SendResurrectReq( ObjectManager.Instance.GetLocalPCObjectId() );
        }
    }

    /// <summary>
    /// After the base restores HP and mana, redraws both bars, clears all cooldowns, enables the
    /// controller again and snaps to idle; outside the unlimited tower it also gives three seconds
    /// of invincibility.
    /// </summary>
    public override void Resurrect( int resultHp, int resultMp )
    {
        base.Resurrect( resultHp, resultMp );

        this.UpdateUI_HP();
        this.UpdateUI_Mana();
        this.ResetCoolTimes();
        this._charController.enabled = true;
        this.SmoothTransitToIdle( 0f, true );

        if ( ! JDConfig.Instance.IsUnlimitTower() )
        {
            StartCoroutine( "Process_ResurrectInvincible", 3.0f );
        }
    }

    /// <summary>
    /// Runs the base kill, then the local death sequence.
    /// </summary>
    public override void Kill( Transform attacker, Vector3 attackPos )
    {
        base.Kill( attacker, attackPos );
        StartCoroutine( this.Process_PCDeath() );
    }

    /// <summary>
    /// A champion's hit shakes the camera. Above the hurt threshold, the overlay flashes for 0.5 s
    /// starting from alpha 0.8, then hides if HP is still above the threshold.
    /// </summary>
    IEnumerator UpdateHitEffect_HitByEnemy( bool isChampion )
    {
        if ( isChampion )
        {
            this._camController.ShakeCamera_iTweenPath( "Critical", 0.45f );
        }
        // A short flash is shown only when above the hurt threshold; below it the constant pulse
        // is already running.
        if ( null == this._pcHurtUI || this._currHP <= this._hurtThresholdHP )
        {
            yield break;
        }

        const float hitFlickerDuration = 0.5f;
        this._pcHurtUI.gameObject.active = true;

        this._hurtFlickerAccum = 0f;
        while ( this._hurtFlickerAccum < hitFlickerDuration )
        {
            TickHurtUI( hitFlickerDuration, 0.8f );
            yield return null;
        }
        this._isChampionHitHurtFlicker = false;
        if ( this._currHP > this._hurtThresholdHP )
        {
            this._pcHurtUI.gameObject.active = false;
        }
    }

    /// <summary>
    /// Starts from the character's own resist priorities and raises each to the skill's where that
    /// is higher: the projectile's values, or for melee those of the current combo step. The skill
    /// is hitSkillIndex when given, otherwise the running skill; with neither, the base values are
    /// returned.
    /// </summary>
    public override TorchCharacterController.ResistPriority GetResistPriority( int hitSkillIndex )
    {
        TorchCharacterController.ResistPriority ret = new TorchCharacterController.ResistPriority( this._resistPriority._hitStateResistPriority, this._resistPriority._pushResistPriority );
        int targetSkillIndex = -1;
        if ( hitSkillIndex != -1 )
        {
            targetSkillIndex = hitSkillIndex;
        }
        else if ( IsAttackState() )
        {
            targetSkillIndex = this._selectedSkillIndex;
        }

        if ( targetSkillIndex == -1 )
            return ret;
        
        TorchPCSkillTable.Skill targetSkill = _skillList[targetSkillIndex];
        if ( null == targetSkill )
            return ret;
        
        if ( targetSkill._skillCategory == TorchPCSkillTable.SkillCategory.e_Projectile )
        {
            ret._hitStateResistPriority = Mathf.Max( ret._hitStateResistPriority, targetSkill._projContext._resistPriority._hitStateResistPriority );
            ret._pushResistPriority = Mathf.Max( ret._pushResistPriority, targetSkill._projContext._resistPriority._pushResistPriority );
        }
        else if ( this._currMeleeComboIndex != -1 )
        {
            TorchPCSkillTable.ComboData targetCombo = targetSkill._meleeContext._combos[this._currMeleeComboIndex];
            if ( null == targetCombo )
                return ret;
            
            ret._hitStateResistPriority = Mathf.Max( ret._hitStateResistPriority, targetCombo._resistPriority._hitStateResistPriority );
            ret._pushResistPriority = Mathf.Max( ret._pushResistPriority, targetCombo._resistPriority._pushResistPriority );
        }
        
        return ret;
    }

    /// <summary>
    /// Decides between a full hit reaction and a short reaction. Blocking shows the block effect
    /// and shakes the camera.
    /// </summary>
    private void StartHitState( bool isGoToHitState, Transform attacker, TorchCharacterController.HitStatusAttr attr )
    {
        if ( this._isBlocking && null != this._blockEffect )
        {
            this._blockEffect.gameObject.SetActiveRecursively( true );
            Vector3 attackDir = attacker.position - transform.position;
            attackDir.y = 0;
            // The block effect is turned to face the attacker.
            this._blockEffect.rotation = Quaternion.LookRotation( attacker.position - transform.position );
            this._camController.ShakeCamera_iTweenPath( "PCBlock", 0.3f );
        }

        // A hit state starts when a hit would cause one without a block, or when a knockdown
        // breaks through a block.
        bool isStartHitState = ( isGoToHitState &&
                                 !  this._isBlocking ) ||
                               ( attr.isKnockdowned && this._isBlocking );

        if ( isStartHitState )
        {
            // A knockdown in progress is never interrupted by another hit.
            if ( this._charState == TorchCharacterController.eCharState.e_Hit_Knockdowned )
                return;

            // An attack in progress is stopped and force-reset before the hit starts.
            if ( IsAttackState() )
            {
                this.StopCoroutine( "ProcessSkillAttack_Melee" );
                this.StopCoroutine( "ProcessSkillAttack_Projectile" );
                ResetSkillAttackState( true );
            }
            
            // A running hit reaction is stopped and reset, so each new hit restarts the reaction
            // from the beginning.
            this.StopCoroutine( "Process_PCHit" );
            ResetPCHitState();
            
            this._pcHitArg.attacker = attacker;
            this._pcHitArg.attr = attr;
            StartCoroutine( "Process_PCHit" );
        }
        else
        {
            if ( null != attacker )
            {
                // Without a hit state, an attacker still triggers the short hit reaction, flagged
                // by whether the character was blocking.
                StartCoroutine( this.Process_HitReaction( this._isBlocking ) );
            }
        }
    }

    public override void CalcResist( Transform attacker, int hitSkillIndex, TorchCharacterController.HitStatusAttr attr, ref bool isGotoHitState, ref bool isPushBack )
    {
        if ( !  JDConfig.Instance.IsPVP() &&
                IsAttackState() &&
                this._selectedSkillIndex > 0 )
        {
            // Outside PVP, any skill past index 0 gives super armor: no hit state and no push.
            isGotoHitState = false  ;
            isPushBack = false;
        }
        else
            base.CalcResist( attacker, hitSkillIndex, attr, ref isGotoHitState, ref isPushBack );
    }

    /// <summary>
    /// Applies the local results of a hit. Offline the hit state and push come from CalcResist, in
    /// PVP from the attributes. It then plays the hit colour, flash and sound, and kills at zero
    /// HP. Otherwise it starts the hit state, queues a push, turns on the low-HP overlay and starts
    /// elemental effects.
    /// </summary>
    public override void HitEffect( Transform attacker, int hitSkillIndex, TorchCharacterController.HitStatusAttr attr, float pushRotation, bool applyLocalHitResponse )
    {
        Vector3 attackPos = ( null == attacker ) ? this.transform.position : attacker.position;
        bool preparedToNormalHitState = false;
        bool preparedForPhysicalPush = false;

        bool isInvincible = false;

        bool isPVP = JDConfig.Instance.IsPVP();
        if ( !  isPVP )
        {
            CalcResist( attacker, hitSkillIndex, attr, ref preparedToNormalHitState, ref preparedForPhysicalPush );

            if ( IsAttackState() &&
                _selectedSkillIndex != -1 )
            {
                // Outside PVP, a running skill marked _isInvincible blocks the hit reaction and
                // the hit colour.
                isInvincible = _skillList[_selectedSkillIndex]._isInvincible;
            }
        }
        else
        {
            // In PVP the hit state and push come straight from the attributes; a push distance
            // over 0.01 counts as a push.
            preparedToNormalHitState = attr.isGotoHitState;
            preparedForPhysicalPush = ( attr.pushBackDist > 0.01f ? true : false );

            // In PVP, a skill past index 0 keeps super armor against hit states, though pushes
            // still apply.
            if ( this.IsAttackState() && _selectedSkillIndex > 0 )
            {
                preparedToNormalHitState = false;
            }

            if ( null != attacker )
            {
                TorchCharacterController attackerCtrl = attacker.GetComponent<TorchCharacterController>();
                if ( null != attackerCtrl &&
                     attackerCtrl.GetObjectType() == TorchRaceContext.eRaceID.e_Assassin )
                {
                    // In PVP an Assassin's skill 1 never sends this character into a hit state.
                    if ( hitSkillIndex == 1 )
                    {
                        preparedToNormalHitState = false;
                    }
                }
            }
        }

        bool skipHitColorChecking = false;
        if ( !  isInvincible && !  _isBlocking )
        {
            // Slowing hits skip the hit colour and flash.
            if ( attr.slowDuration > 0.01f )
            {
                skipHitColorChecking = true;
            }
            else
            {
                StopCoroutine( "UpdateCharHitColor" );
                StartCoroutine( "UpdateCharHitColor", attr );

                if ( null != attacker )
                {
                    TorchMobAIController aiController = attacker.GetComponent<TorchMobAIController>();
                    bool isChampion = ( null != aiController && aiController._isChampion );

                    this.StopCoroutine( "UpdateHitEffect_HitByEnemy" );
                    StartCoroutine( "UpdateHitEffect_HitByEnemy", isChampion );
                    
                    if ( null != aiController && null != aiController._currAttackContext.hitSounds && aiController._currAttackContext.hitSounds.Length > 0 )
                    {
                        AudioManager.Instance.Play3DSound( aiController._currAttackContext.hitSounds[UnityEngine.Random.Range( 0, aiController._currAttackContext.hitSounds.Length )].clipToPlay,
                            transform.position,
                            1.0f,
                            UnityEngine.Random.Range( 0.98f, 1.02f ),
                            0f );
                    }
                }

                StartCoroutine( "WaitForHitEffectEnd" );
            }
        }

        // The cast truncates, so 0.9 HP counts as dead.
        if ( (int)_currHP <= 0 )
        {
            Kill( attacker, attackPos );
        }
        else
        {
            if ( attr != null )
            {
                if ( _isBlocking || ! isInvincible )
                {
                    this.StartHitState( preparedToNormalHitState, attacker, attr );
                }
                
                if ( this._charState != TorchCharacterController.eCharState.e_Hit_Knockdowned &&
                     preparedForPhysicalPush )
                {
                    TorchCharacterController attackerController = attacker.GetComponent<TorchCharacterController>();
                    if ( null != attackerController )
                    {
                        uint attackerObjectID = attackerController.GetObjectId();
                        TorchCharacterController.PushBackContext pushBackCtx = new TorchCharacterController.PushBackContext( attackerObjectID, pushRotation, attr.pushBackDist, attr.pushBackDuration, this.transform );
                        // Only one push is queued per attacker at a time.
                        if ( ! _pushBackList.ContainsKey( attackerObjectID ) )
                        {
                            _pushBackList.Add( attackerObjectID, pushBackCtx );
                        }
                        
                        // A push coroutine starts only when none is running; otherwise the new
                        // entry just joins _pushBackList.
                        if ( ! _isPushedByHit )
                        {
                            StartCoroutine( this.Process_PushByHit( attacker ) );
                        }
                    }
                }
            }

            // The overlay turns on the moment HP drops to the threshold, restarting its pulse.
            if ( this._currHP <= this._hurtThresholdHP && !  ( bool )this._pcHurtUI.gameObject.active )
            {
                this._pcHurtUI.gameObject.active = true;
                this._hurtFlickerAccum = 0f;
            }

            // Elemental effects start only from a hit carrying _isStartElemental, and not while
            // invincible or blocking.
            if ( attr._elementalType != TorchCharacterController.ElementalType.Elemental_None && !  isInvincible && !  this._isBlocking && attr._isStartElemental )
            {
                this.SetElementalAttr( attacker, attr );
            }
        }
    }

    /// <summary>
    /// Brings any non-idle state back to idle at once: both hit clips go back to layer 0 with zero
    /// weight, and idle plays with no blend. Root motion is turned off in every case.
    /// </summary>
    private void ResetPCHitState()
    {
        this._applyRootMotion = false;
        if ( eCharState.e_Idle != _charState )
        {
            this.animation[_animContext.hit_knockdownAnim.name].layer = 0;
            this.animation[_animContext.hit_standingAnim.name].layer = 0;
            this.animation[_animContext.hit_knockdownAnim.name].weight = 0f;
            this.animation[_animContext.hit_standingAnim.name].weight = 0f;
            _charState = TorchCharacterController.eCharState.e_Idle;
            this.animation.CrossFade( _animContext.idleAnim.name, 0.0f, PlayMode.StopAll );
        }
    }

    /// <summary>
    /// Plays the hit reaction read from _pcHitArg. It stops early if the needed clip is missing,
    /// ends blocking, and turns to face the attacker on a knockdown. It plays the knockdown,
    /// standing or blocked clip on layer 1, syncs position while online, then blends to idle and
    /// sends a final position sync.
    /// </summary>
    private IEnumerator Process_PCHit()
    {
        Transform attacker = this._pcHitArg.attacker;
        TorchCharacterController.HitStatusAttr attr = this._pcHitArg.attr;
        bool isKnockdowned = attr.isKnockdowned;
    
        if ( ( isKnockdowned && ( null == _animContext.hit_knockdownAnim ) )
          || ( ! isKnockdowned && ( null == _animContext.hit_standingAnim ) ) )
        {
            yield break;
        }

        bool isPrevBlockingState = this._isBlocking;
        this._isBlocking = false;

        // Only knockdowns move the character through root motion.
        this._applyRootMotion = isKnockdowned;
        this._lastHitTime = Time.time;

        if ( isKnockdowned )
        {
            if ( null != this._blockKnockdownEffectPrefab &&
                 null != this._blockKnockdownEffectParent )
            {
                Transform spawnedEffect = Instantiate( this._blockKnockdownEffectPrefab, this._blockKnockdownEffectParent.position, this._blockKnockdownEffectPrefab.rotation ) as Transform;
                FollowParent parentFollowScript = spawnedEffect.GetComponent<FollowParent>();
                if ( null != parentFollowScript )
                {
                    parentFollowScript._parent = this._blockKnockdownEffectParent;
                }
            }

            // A knockdown turns the character to face the attacker.
            Vector3 attackDir = this.transform.position - attacker.position;
            attackDir.y = 0;
            transform.rotation = Quaternion.LookRotation( -attackDir );
        }

        this._charState = isKnockdowned ? TorchCharacterController.eCharState.e_Hit_Knockdowned : TorchCharacterController.eCharState.e_Hit_Standing;
        
        string hitAnimName = isKnockdowned ? _animContext.hit_knockdownAnim.name : _animContext.hit_standingAnim.name;
        // A hit taken while blocking always uses the blocked-knockdown clip and its rate.
        if ( isPrevBlockingState )
        {
            hitAnimName = _animContext.blocked_KnockdownAnim.name;
        }
        AnimationState hitAnimState = this.animation[hitAnimName];
        _animContext.rootMotionStartPos = transform.position;
        hitAnimState.layer = 1;
        hitAnimState.time = 0f;

        float hitAnimSpeed = isKnockdowned ? _animContext.hit_knockdownAnimPlayRate : _animContext.hit_standingAnimPlayRate;
        if ( isPrevBlockingState )
        {
            hitAnimSpeed = _animContext.blocked_KnockdownAnimPlayRate;
        }
        // A play rate of 0 in the data is read as 1.
        hitAnimState.speed = _affect_SpeedModifier * ( hitAnimSpeed == 0f ? 1f : hitAnimSpeed );
        // Blend-out is 0.2 s of animation time; at speed 2 that is 0.1 s.
        float animBlendOutTime = 0.2f / hitAnimState.speed;
        this.animation.CrossFade( hitAnimState.name, 0.1f, PlayMode.StopAll );

        // A 1.2 s clip at speed 1 plays for 1.2 - 0.2 = 1.0 s before the idle blend.
        float playTime = hitAnimState.length / hitAnimState.speed - animBlendOutTime;
        if ( ! Network.Instance._offlineMode )
        {
            StartCoroutine( "Process_SendSyncPosRotReq_During_HitState", playTime );
        }

        yield return new WaitForSeconds( playTime );
        this._applyRootMotion = false;
        this._isEasingOutRootMotion = isKnockdowned;
        
        this.animation[_animContext.idleAnim.name].time = 0f;
        this.animation[hitAnimState.name].layer = 0;
        this.animation.CrossFade( _animContext.idleAnim.name, animBlendOutTime, PlayMode.StopAll );
        yield return new WaitForSeconds( animBlendOutTime );

        this._isEasingOutRootMotion = false;
        _charState = TorchCharacterController.eCharState.e_Idle;

        Network.Instance.SendSyncPosRotReq( this.GetObjectId(), transform.position, transform.rotation );
    }

    /// <summary>
    /// A 1.2 s play time with a 0.5 s interval checks twice, at 0.5 s and 1.0 s.
    /// </summary>
    private IEnumerator Process_SendSyncPosRotReq_During_HitState( float playTime )
    {
        float syncInterval = _moveSyncInterval;
        Vector3 prevPos = transform.position;
        // Position is sent during the hit only when the character moved more than 0.5 units (0.25
        // squared) since the last check.
        while ( playTime > syncInterval )
        {
            yield return new WaitForSeconds( syncInterval );
            Vector3 delta = transform.position - prevPos;
            delta.y = 0f;
            if ( delta.sqrMagnitude > 0.25f )
            {
                Network.Instance.SendSyncPosRotReq( this.GetObjectId(), transform.position, transform.rotation );
            }
            playTime -= syncInterval;
        }
    }

    /// <summary>
    /// Sends a position sync when the caller's accumulated time reaches the sync interval (0.3 s in
    /// PVP) or when forced. A forced send with 0.1 s accumulated leaves -0.4 s against a 0.5 s
    /// interval.
    /// </summary>
    public void SendPushSyncToServer( ref float accumTime, bool forcely = false )
    {
        float syncInterval = _moveSyncInterval;
        if ( JDConfig.Instance.IsPVP() )
        {
            syncInterval = this._moveSyncIntervalPVP;
        }

        if ( accumTime >= syncInterval || forcely )
        {
            Network.Instance.SendSyncPosRotReq( this.GetObjectId(), transform.position, transform.rotation );
            // The remainder is kept, so a call at 0.7 s with a 0.5 s interval leaves 0.2 s toward
            // the next send.
            accumTime = accumTime - syncInterval;
        }
    }

    /// <summary>
    /// After the base applies the change, damage is added to the session's damage taken and a
    /// random hurt sound plays at 0.7 volume; the HP bar redraws in either case.
    /// </summary>
    public override void ChangeHp( Transform attacker, int hpDelta, bool bCritical, int resultHp )
    {
        base.ChangeHp( attacker, hpDelta, bCritical, resultHp );

        if ( hpDelta < 0 )
        {
            this._gameResult.totalDamageFrom += -hpDelta;
            PlaySound( _damageSounds[UnityEngine.Random.Range( 0, _damageSounds.Length )], 0.7f );
        }

        this.UpdateUI_HP();
    }

    public override void ChangeMp( int mpDelta, int resultMp )
    {
        base.ChangeMp( mpDelta, resultMp );
        this.UpdateUI_Mana();
    }

    /// <summary>
    /// A hit from an object rather than a skill: the base processes it with skill, combo and hit
    /// detect all 0, the server is told when online, and HitEffect runs with skill index -1.
    /// attackRot faces from the attacker toward this character.
    /// </summary>
    public override bool ProcessHit_Local_ByObj( Transform attacker, int damage, TorchCharacterController.HitStatusAttr applyAttr )
    {
        Vector3 attackDirection = this.transform.position - attacker.position;
        attackDirection.y = 0;
        Quaternion attackRot = Quaternion.LookRotation( attackDirection );
        
        if ( !  base.ProcessHit_Local( attacker, 0, 0, 0, damage, applyAttr, false, false, attacker.position, attackRot.eulerAngles.y ) )
        {
            return false;
        }
        
        if ( ! Network.Instance._offlineMode )
        {
            Network.Instance.SendHitReq( attacker.GetComponent<TorchCharacterController>(), this, 0, 0, 0, attackRot.eulerAngles.y, false );
        }
        
        
        this.HitEffect( attacker, -1, applyAttr, attackRot.eulerAngles.y, false );
        return true;
    }

    protected override void CalcDamage( Transform attacker, ref int damage, ref bool isCritical, TorchCharacterController.HitStatusAttr attr )
    {
        // Dodge, armor and resists are applied only offline; online, damage is used as received.
        if ( ! Network.Instance._offlineMode )
            return;
            
        // A running invincible skill takes no damage and no critical.
        if ( IsAttackState() && 
           _selectedSkillIndex != -1 && _skillList[_selectedSkillIndex]._isInvincible )
        {
            damage = 0;
            isCritical = false;
            return;
        }

        float attackRate = 0f;
        if ( null != attacker )
        {
            TorchMobAIController attackerCtrl = attacker.GetComponent<TorchMobAIController>();
            if ( null != attackerCtrl )
            {
                attackRate = attackerCtrl._chanceToHit;
            }
        }

        // The attacker's hit chance lowers the dodge percent, not below zero.
        float dodgeChance = PridaRix.JDGameData.DodgePer - attackRate;
        if ( dodgeChance < 0 )
        {
            dodgeChance = 0;
        }

        // DodgePer 20 against a hit chance of 5 dodges when the roll is at most 15.
        bool isDodgedAttack = ( Random.Range( 0f, 100f ) <= dodgeChance ? true : false );
        if ( isDodgedAttack )
        {
            damage = 0;
            isCritical = false;
        }
        else
        {
            if ( ( attr._elementalType != TorchCharacterController.ElementalType.Elemental_None ) && 
               ! attr._isStartElemental )
            {
                // Damage-over-time ticks for other elemental types keep their damage unchanged.
                switch ( attr._elementalType )
                {
                // 100 fire damage with fire resist 20 and armor 40 gives (int)(10000 / 140) = 71.
                case TorchCharacterController.ElementalType.Elemental_Fire:
                    // Fire and poison damage over time use their resist plus half the armor, and
                    // are truncated rather than rounded.
                    damage = ( int )( ( ( float )damage * 100f ) / ( 100f + ( float )PridaRix.JDGameData.FireResist + ( PridaRix.JDGameData.TotalArmor / 2f ) ) );
                    break;

                case TorchCharacterController.ElementalType.Elemental_Poison:
                    damage = ( int )( ( ( float )damage * 100f ) / ( 100f + ( float )PridaRix.JDGameData.PoisonResist + ( PridaRix.JDGameData.TotalArmor / 2f ) ) );
                    break;
                }
            }
            else
            {
                // Armor counts double against physical damage: 100 damage at 50 armor gives
                // (int)(100 * 100 / 200 + 0.5) = 50.
                damage = ( int )( ( ( float )damage * 100f ) / ( 100f + ( 2f * PridaRix.JDGameData.TotalArmor ) ) + 0.5f );
            }
        }

        // Damage is clamped at zero before a critical doubles it.
        if ( damage < 0 ) { damage = 0; }
        // A critical doubles damage after armor.
        if ( isCritical ) { damage = damage * 2; }
    }

    /// <summary>
    /// After the base accepts the hit, this reports projectile hits to the server when online
    /// outside PVP, picks the hit effect indices and redraws HP. Outside PVP it also applies
    /// HitEffect here.
    /// </summary>
    public override bool ProcessHit_Local( Transform attacker, uint skillIndex, uint comboIndex, uint hitDetectIndex, int damage, TorchCharacterController.HitStatusAttr applyAttr, bool isProjectile, bool isCritical, Vector3 skillStartPos, float skillStartRotY )
    {
        if ( ! base.ProcessHit_Local( attacker, skillIndex, comboIndex, hitDetectIndex, damage, applyAttr, isProjectile, isCritical, skillStartPos, skillStartRotY ) )
        {
            return false;
        }

        // Outside PVP and online, projectile hits on this character are reported to the server
        // from here.
        if ( ! JDConfig.Instance.IsPVP() && ! Network.Instance._offlineMode &&
             null != attacker && isProjectile )
        {
            TorchCharacterController attackerController = attacker.GetComponent<TorchCharacterController>();
            if ( null != attackerController )
            {
                Network.Instance.SendHitReq( attackerController, this, skillIndex, comboIndex, hitDetectIndex, skillStartRotY, isCritical );
            }
        }

        bool isStunned = false;
        float stunDuration = 0f;

        if ( null != applyAttr )
        {	
            isStunned = applyAttr.isStunned;
            stunDuration = applyAttr.stunDuration;

            // Mathf.Min(0, length - 1) is 0 when hit effects exist and -1 when there are none.
            _currHitEffectIdx1 = applyAttr.idxEffect1 == -1 ? Mathf.Min( 0, _hitEffects.Length - 1 ) : -1;
            _currHitEffectIdx2 = applyAttr.idxEffect2 == -1 ? Mathf.Min( 0, _hitEffects.Length - 1 ) : -1;
        }

        this.UpdateUI_HP();

        if ( ! JDConfig.Instance.IsPVP() )
        {
            HitEffect( attacker, ( int )skillIndex, applyAttr, skillStartRotY, false );
        }

        return true;
    }

    /// <summary>
    /// Handler for the HP potion button. While the potion is cooling down it shows a notice;
    /// otherwise it uses the potion component on the button through UseItem, which checks for a
    /// saved stack first.
    /// </summary>
    public void UsePotion_HP()
    {
        if ( this._currHPPotionCoolTime > 1.1754944e-38f )
        {
            _uiController.ShowNotice( TorchStringTable.Instance.GetString("potion_not_ready"), 2f, true );
            return;
        }

        TorchItemBehaviour_Potion potion = this._uiHPPotion.GetComponent<TorchItemBehaviour_Potion>();
        this.UseItem( potion );
    }

    public void UsePotion_MP()
    {
        if ( this._currMPPotionCoolTime > 1.1754944e-38f )
        {
            _uiController.ShowNotice( TorchStringTable.Instance.GetString("potion_not_ready"), 2f, true );
            return;
        }

        TorchItemBehaviour_Potion potion = this._uiMPPotion.GetComponent<TorchItemBehaviour_Potion>();
        this.UseItem( potion );
    }

    public Transform GetCurrentAutoTarget()
    {
        return this._mainTarget;
    }

    /// <summary>
    /// Picks the enemy with the lowest score among living characters of other teams within 15 units
    /// and marks it, or clears the target when none qualifies. DeathMatch rooms include player
    /// characters. Assassins rank candidates by the movement direction and drop those outside the
    /// threshold; other races rank by facing with no cut-off.
    /// </summary>
    void _InternalAutoTarget( bool bIgnoreBgObj, float thresholdAngle )
    {
        if ( this._charState == eCharState.e_Dead )
            return;

        bool bIgnoreCollision = ( this._objectType == TorchRaceContext.eRaceID.e_Assassin );
        
        Transform newCandidate = null;
        float cosine, candidateCosine;
        float minDistance = 1000f;
        Vector3 deltaVec = Vector3.zero;
        // The angle is passed to Mathf.Cos as radians, so a value of 90 gives cos(90 rad), about
        // -0.45.
        float radThresholdAngle = Mathf.Cos( thresholdAngle );
        int charLayerMask = TorchCharacterController.charMobLayerMask;

        if ( JDConfig.Instance._roomType == obritia.Game.RoomType.DeathMatch )
        {
            charLayerMask |= TorchCharacterController.charPCLayerMask;
        }

        // Only characters within 15 units can be targeted.
        Collider[] autoTargetList = Physics.OverlapSphere( this.transform.position, 15f, charLayerMask );

        for ( int i = 0; i < autoTargetList.Length; ++i )
        {
            TorchCharacterController candidCtrl = autoTargetList[i].transform.GetComponent<TorchCharacterController>();
            if ( null == candidCtrl ||
                 candidCtrl.GetCharState() == eCharState.e_Dead ||
                 candidCtrl.GetTeamID() == this._teamID )
                continue;

            deltaVec = autoTargetList[i].transform.position - transform.position;
            deltaVec.y = 0f;
            
            if ( bIgnoreCollision )
            {
                cosine = Vector3.Dot( this._targetDirection, deltaVec.normalized );
                if ( cosine < radThresholdAngle )
                    continue;
            }
            else
            {
                cosine = Vector3.Dot( transform.forward, deltaVec.normalized );
            }
            
            // Score is distance plus up to 6 units for facing away; the lowest score wins.
            candidateCosine = deltaVec.magnitude + ( 1f - cosine ) * 3f;
            // Spawn areas are skipped for skill targeting and get a 12.5 penalty for manual
            // targeting, so characters win out over them.
            if ( autoTargetList[i].transform.CompareTag( "SpawnArea" ) )
            {
                if ( bIgnoreBgObj || bIgnoreCollision )
                    continue;
                candidateCosine += 12.5f;
            }
            
            // A target 4 units away directly behind scores 4 + 2 * 3 = 10, so one 8 units ahead at
            // score 8 wins.
            if ( candidateCosine < minDistance )
            {
                minDistance = candidateCosine;
                newCandidate = autoTargetList[i].transform;
            }
        }

        this.MarkAsTarget( newCandidate );
    }

    /// <summary>
    /// Manual targeting from the UI button; it allows spawn areas, at a score penalty.
    /// </summary>
    public void SetAutoTarget()
    {
        this._InternalAutoTarget( false, 90f );
    }

    /// <summary>
    /// Shows a potion's count on its button, clamped at zero. When one is used with stock left, it
    /// starts the potion cooldown and switches the icon's texture to the cooling half.
    /// </summary>
    public override void Update_ItemUI( TorchItemDef.ItemType itemId, int itemCount, bool isUsed )
    {
        itemCount = Mathf.Max( 0, itemCount );

        UIButton targetBtn = null;

        if ( itemId == TorchItemDef.ItemType.HealthPotion_Small )
        {
            targetBtn = this._uiHPPotion.GetComponent<UIButton>();
        }
        else if ( itemId == TorchItemDef.ItemType.ManaPotion_Small )
        {
            targetBtn = this._uiMPPotion.GetComponent<UIButton>();
        }

        if ( null != targetBtn )
        {
            targetBtn.Text = itemCount.ToString();
        }

        // The potion cooldown starts only when a potion was used and some remain.
        if ( itemCount > 0 && isUsed )
        {
            if ( itemId == TorchItemDef.ItemType.HealthPotion_Small )
            {
                this._uiHPPotionCool.gameObject.SetActiveRecursively( true );
                this._currHPPotionCoolTime = this._coolTimePotionUse;
                this._uiHPPotion.renderer.material.SetTextureOffset( "_MainTex", new Vector2( 0.5f, 0f ) );
            }
            else if ( itemId == TorchItemDef.ItemType.ManaPotion_Small )
            {
                this._uiMPPotionCool.gameObject.SetActiveRecursively( true );
                this._currMPPotionCoolTime = this._coolTimePotionUse;
                this._uiMPPotion.renderer.material.SetTextureOffset( "_MainTex", new Vector2( 0.5f, 0f ) );
            }
        }

    }

    /// <summary>
    /// Handles a picked-up item. Items not used at once are stored: a single-stack item goes into
    /// the session list with its weapon attack range, cloth armor or accessory options copied, and
    /// a stackable item adds one to the saved stack. The save may then be flushed and the button
    /// count updated. Every item is finally told it was picked up.
    /// </summary>
    public void PickUpItem( TorchItemBehaviour itemBehav, ulong iid )
    {
        TorchItemDef.ItemData itemData = itemBehav._itemData;
        TorchItemDef.ItemType itemId = itemBehav._itemData.id;
        int stackCount = 1;

        if ( !  itemData.useImmediate )
        {
            // Single-stack items such as gear go to the session result list with their rolled
            // stats; stackable items go straight into the saved inventory.
            if ( itemData.maxStackSize == 1 )
            {
                JDSaveData_v1.PerItemInfo itemInfo = new JDSaveData_v1.PerItemInfo();
                itemInfo.itemType = ( uint )itemData.id;
                itemInfo.stackCount = ( uint )stackCount;
                itemInfo.enchantLevel = 0;
                itemInfo.equiped = false;
                itemInfo.minVal = 0;
                itemInfo.maxVal = 0;
                itemInfo.iid = iid;

                if ( itemData.IsWeapon() )
                {
                    TorchItemBehaviour_Weapon weaponBehaviour = itemBehav as TorchItemBehaviour_Weapon;
                    if ( null != weaponBehaviour )
                    {
                        itemInfo.minVal = weaponBehaviour._attackMinVal;
                        itemInfo.maxVal = weaponBehaviour._attackMaxVal;

                        foreach ( KeyValuePair<TorchItemDef.ItemData.OptionName, ItemOption> kvp in weaponBehaviour._options )
                        {
                            itemInfo.options.Add( kvp.Value );
                        }
                    }
                }
                else if ( itemData.IsCloth() )
                {
                    TorchItemBehaviour_Cloth clothBehaviour = itemBehav as TorchItemBehaviour_Cloth;
                    if ( null != clothBehaviour )
                    {
                        itemInfo.minVal = clothBehaviour._armorVal;

                        foreach ( KeyValuePair<TorchItemDef.ItemData.OptionName, ItemOption> kvp in clothBehaviour._options )
                        {
                            itemInfo.options.Add( kvp.Value );
                        }
                    }
                }
                else if ( itemData.IsAccessary() )
                {
                    TorchItemBehaviour_Accessary accBehaviour = itemBehav as TorchItemBehaviour_Accessary;
                    if ( null != accBehaviour )
                    {
                        foreach ( KeyValuePair<TorchItemDef.ItemData.OptionName, ItemOption> kvp in accBehaviour._options )
                        {
                            itemInfo.options.Add( kvp.Value );
                        }
                    }
                }

                this._gameResult.itemList.Add( itemInfo );
            }
            else
            {
                JDSaveData_v1.PerItemInfo itemInfo = PridaRix.JDGameData.GetSelCharItem( itemId );
                if ( null == itemInfo )
                {
                    itemInfo = new JDSaveData_v1.PerItemInfo();
                    itemInfo.itemType = ( uint )itemData.id;
                    itemInfo.stackCount = ( uint )stackCount;
                    itemInfo.enchantLevel = 0;
                    itemInfo.equiped = false;
                    
                    PridaRix.JDGameData.AddSelCharItem( itemInfo, false );
                }
                else
                {
                    // An existing stack of 4 becomes 5, and the button shows 5.
                    stackCount += ( int )itemInfo.stackCount;
                    itemInfo.stackCount = ( uint )stackCount;
                    PridaRix.JDGameData.SetDirty();
                }

            }

            if ( JDConfig.Instance._inGameSaveAlways )
                PridaRix.JDGameData.Flush();

            // Single-stack items pass a count of 1.
            this.Update_ItemUI( itemData.id, stackCount, false );
        }

        itemBehav.PickedUp( transform );
    }

    /// <summary>
    /// Uses an item only when the saved inventory has an entry for it; the item's behaviour then
    /// applies its effect to this character. Dead characters cannot use items.
    /// </summary>
    public void UseItem( TorchItemBehaviour itemBehaviour )
    {
        if ( eCharState.e_Dead == this._charState )
            return;

        TorchItemDef.ItemType itemID = itemBehaviour._itemData.id;
        JDSaveData_v1.PerItemInfo itemInfo = PridaRix.JDGameData.GetSelCharItem( itemID );
        if ( null == itemInfo )
        {
            DebugConsole.LogWarning( "u are requesting non-exist item" );
            return;
        }

        itemBehaviour.Use( this );
    }

    public void RemoveItem( TorchItemDef.ItemType itemID )
    {
        PridaRix.JDGameData.RemoveSelCharItem( ( uint )itemID );
        if ( JDConfig.Instance._inGameSaveAlways )
            PridaRix.JDGameData.Flush();
    }

    public override void AddHP( float hp )
    {
        base.AddHP( hp );
        UpdateUI_HP();
    }

    public override void AddMana( float mana )
    {
        base.AddMana( mana );
        UpdateUI_Mana();
    }

    public void UpdateGold( int gold )
    {
        this._gameResult.gold += gold;

        // Gold cannot go below zero; the session total in _gameResult does record negative
        // changes.
        int newGold = ( int )JDGameData.Gold + gold;
        // A balance of 1000 with a change of -1500 saves 0, while the session total falls by 1500.
        if ( newGold < 0 ) { newGold = 0; }

        PridaRix.JDGameData.Gold = ( uint )newGold;
        if ( JDConfig.Instance._inGameSaveAlways && gold != 0 )
            PridaRix.JDGameData.Flush();

        if ( null != GoldGemBPController.Instance )
        {
            GoldGemBPController.Instance.UpdateUI();
        }

        this._uiController.ShowGainedGold( transform, gold );
    }

    /// <summary>
    /// Adds gems with the same clamp at zero as gold, but keeps no session total.
    /// </summary>
    public void UpdateGem( int gem )
    {
        int newGem = ( int )JDGameData.Gem + gem;
        if ( newGem < 0 ) { newGem = 0; }

        PridaRix.JDGameData.Gem = ( uint )newGem;
        if ( JDConfig.Instance._inGameSaveAlways && gem != 0 )
            PridaRix.JDGameData.Flush();

        if ( null != GoldGemBPController.Instance )
        {
            GoldGemBPController.Instance.UpdateUI();
        }
    }

    /// <summary>
    /// Adds experience plus the AddXP bonus and refreshes the bar. On a level change it restores HP
    /// and mana, plays the level-up effect, checks for skill unlocks, clears cooldowns and notifies
    /// the server and the UI. Zero experience returns early, so the bonus comes only with a real
    /// gain.
    /// </summary>
    public void UpdateExp( int exp )
    {
        if ( exp == 0 )
            return;

        // Exp is unsigned: the added value and the AddXP bonus are cast to uint, so a negative exp
        // wraps.
        uint oldGlobalExp = JDGameData.Exp;
        uint newGlobalExp = oldGlobalExp;
        newGlobalExp += ( uint )exp;
        newGlobalExp += JDGameData.AddXP;
        uint oldPCLevel = JDGameData.Level;
        PridaRix.JDGameData.Exp = newGlobalExp;

        uint currLevelLimitExp = 0;
        uint nextLevelLimitExp = 0;

        // When the level has no table row, a level past the maximum uses the maximum level's row
        // instead.
        if ( !  PridaRix.JDLevelUpTable.GetExp( JDGameData.Level, ref currLevelLimitExp, ref nextLevelLimitExp ) )
        {
            if ( JDGameData.Level > JDLevelUpTable.GetMaxLevel() )
            {
                JDLevelUpTable.GetExp( JDLevelUpTable.GetMaxLevel(), ref currLevelLimitExp, ref nextLevelLimitExp );
            }
        }

        // At the maximum level experience is held at that level's floor, so the bar stays empty.
        if ( JDGameData.Level == JDLevelUpTable.GetMaxLevel() )
        {
            newGlobalExp = currLevelLimitExp;
            PridaRix.JDGameData.Exp = currLevelLimitExp;
        }

        float truncValue = 1f - ( this._expBarMat_LeftOffset + this._expBarMat_RightOffset );
        _uiExpGauge.TruncateRight( truncValue * ( float )( newGlobalExp - currLevelLimitExp ) / ( nextLevelLimitExp - currLevelLimitExp ) + _expBarMat_LeftOffset );
        // Level is read again from JDGameData after Exp is set, so a level change here comes from
        // that store.
        if ( oldPCLevel != JDGameData.Level )
        {
            Network.Instance.SendLevelUpReq();
            // A level-up fully restores HP and mana to the new maximums.
            InitHpMpByLevel();
            LevelUpEffect();

            if (this.UnlockSkill())
            {
                this._gameResult.newSkillUnlock = true;
                PridaRix.JDGameData.DirtySkill = true;
            }
            this.ResetCoolTimes();

            this._uiController.ShowLevelUpEffect();
        }
    }

    /// <summary>
    /// Zeroes every cooldown and redraws each equipped button with the ready material and no
    /// countdown.
    /// </summary>
    public void ResetCoolTimes()
    {
        for ( int i = 0; i < this._skillList.Length; ++i )
        {
            TorchPCSkillTable.Skill skill = _skillList[i];
            skill._currCoolTime = 0f;
            if ( skill._equiped )
                this.EnableSkillButtons( skill, true );
        }
    }

    /// <summary>
    /// Multiplies every combo and projectile play speed by the rate in place. A rate of 1.2 turns a
    /// speed of 1.5 into 1.8, and a second call would compound it.
    /// </summary>
    public void ApplyAttackSpeedRate( float speedRate )
    {
        foreach ( TorchPCSkillTable.Skill skill in this._skillList )
        {
            if ( TorchPCSkillTable.SkillCategory.e_Melee == skill._skillCategory )
            {
                foreach ( TorchPCSkillTable.ComboData combo in skill._meleeContext._combos )
                {
                    combo._animPlaySpeed *= speedRate;
                }
            }
            else
            {
                skill._projContext._animPlaySpeed *= speedRate;
            }
        }
    }

    /// <summary>
    /// Updates the level text and spawns the level-up effect as a child, 0.1 above the character's
    /// feet.
    /// </summary>
    public void LevelUpEffect()
    {
        this._uiCurrLevelText.Text = JDGameData.Level.ToString();
        Transform effectInstance = Instantiate( this._levelUpEffectPrefab, ( Vector3 )this.transform.position, transform.rotation ) as Transform;
        effectInstance.parent = transform;
        effectInstance.localPosition = Vector3.zero + 0.1f * Vector3.up;
    }

    /// <summary>
    /// Attack value for a hit at the given percentage: CharAttack plus that share of
    /// WeaponRandomAttack, rounded. Attack 40, random 20 and 150% give 40 + 30 = 70. A negative
    /// percentage gives 0.
    /// </summary>
    public override int CalcAttack( int skillDamagePerc )
    {
        float rndAttackDamage = 0f;

        if ( skillDamagePerc >= 0 )
        {	
            float maxRndAttackDamageVal = JDGameData.WeaponRandomAttack;
            float currAttackDamageByRnd = maxRndAttackDamageVal * skillDamagePerc / 100f;
            rndAttackDamage = JDGameData.CharAttack + currAttackDamageByRnd;
        }

        return ( int ) ( rndAttackDamage + 0.5f );
    }

    /// <summary>
    /// Applies a buff ball, counting its duration from elapsedTime. PowerBall turns on rage mode,
    /// ArmorBall raises maximum and current HP and sets ArmorFactor to 2, SpeedBall sets the move
    /// speed factor, and CoolBall readies the PVP ultimate. Any buff already running is removed
    /// first, even when the new type matches no case.
    /// </summary>
    public override void UseItem( TorchItemDef.ItemData itemData, float elapsedTime )
    {
        TorchItemDef.ItemType itemType = itemData.id;

        // HealthBall and ManaBall are never tracked as buffs here.
        if ( itemData.id == TorchItemDef.ItemType.HealthBall || itemData.id == TorchItemDef.ItemType.ManaBall )
        {
            return;
        }

        // Only one buff ball at a time: a new one first undoes the previous one's effect.
        if ( null != this._curBuffBall )
        {
            removeItemAbnormal();
        }

        switch ( itemData.id )
        {
        case TorchItemDef.ItemType.PowerBall :
        {
            SetActivate_RageMode( true );
            AddItemAbnormal( itemData, elapsedTime );
        }
            
            break;
            
        case TorchItemDef.ItemType.ArmorBall :
        {
            // ArmorBall scales max and current HP by (100 + value) / 100, and removal divides by
            // the same factor; value 50 turns 1000 into 1500 and back.
            this._MaxHP *= ( 100f + itemData.unionValueMin ) / 100f;
            this._currHP *= ( 100f + itemData.unionValueMin ) / 100f;
            JDGameData.ArmorFactor = 2f;
            Show_PVPEffect( PVPEffectIndex.e_DefenseUp, true );
            AddItemAbnormal( itemData, elapsedTime );
        }      
            break;
            
        case TorchItemDef.ItemType.SpeedBall :
        {
            // A value of 30 gives a factor of 1.3.
            this._moveSpeedFactor = ( 100f + itemData.unionValueMin ) / 100f;
            AddItemAbnormal( itemData, elapsedTime );
        }
            break;
            
        case TorchItemDef.ItemType.CoolBall :
        {
            Show_PVPEffect( PVPEffectIndex.e_PowerUp, true );
            EnableUltimateSkillBtnInPVP( true );
            AddItemAbnormal( itemData, elapsedTime );
        }
            break;
        }
    }

    public void RemoveItemAbnormal()
    {
        removeItemAbnormal();
    }

    /// <summary>
    /// Redraws slot 3 (group 4) for the first equipped ultimate skill as ready or cooling, with no
    /// countdown text.
    /// </summary>
    private void EnableUltimateSkillBtnInPVP( bool enable )
    {
        foreach ( TorchPCSkillTable.Skill skill in this._skillList )
        {
            if ( skill._levelData.SkillGroup == ULTIMATE_SKILL_GROUPINDEX &&
                 skill._equiped )
            {
                UIButton skillBtn = _skillBtns[3];
                skillBtn.SetMaterial( enable ? skill._uiMat : skill._uiCooltimeMat );
                skillBtn.Text = string.Empty;
                break;
            }
        }

    }
    /// <summary>
    /// Undoes the current buff according to its type and clears it; with no buff it does nothing.
    /// ArmorBall divides maximum and current HP by the same factor it multiplied them by, so
    /// current HP keeps its share of the maximum.
    /// </summary>
    private void removeItemAbnormal()
    {
        if ( null == this._curBuffBall )
            return;

        switch ( this._curBuffBall.id )
        {
        case TorchItemDef.ItemType.PowerBall :
            this.SetActivate_RageMode( false );
            break;
            
        case TorchItemDef.ItemType.ArmorBall :
            this._MaxHP /= ( 100f + this._curBuffBall.unionValueMin ) / 100f;
            this._currHP /= ( 100f + this._curBuffBall.unionValueMin ) / 100f;
            JDGameData.ArmorFactor = 1f;
            Show_PVPEffect( PVPEffectIndex.e_DefenseUp, false );
            break;
            
        case TorchItemDef.ItemType.SpeedBall :
            this._moveSpeedFactor = 1f;
            break;
            
        case TorchItemDef.ItemType.CoolBall :
            EnableUltimateSkillBtnInPVP( false );
            Show_PVPEffect( PVPEffectIndex.e_PowerUp, false );
            break;
        }

        this._curBuffBall = null;
        this._curBuffBallElapsedTime = 0;
    }
    /// <summary>
    /// Records the buff and how far into its duration it already is.
    /// </summary>
    private void AddItemAbnormal( TorchItemDef.ItemData itemData, float elapsedTime )
    {
        this._curBuffBall = itemData;
        this._curBuffBallElapsedTime = elapsedTime;
    }

    /// <summary>
    /// Runs the buff's clock each frame and removes the buff once the clock passes its duration.
    /// </summary>
    private void UpdateItemAbnormal()
    {
        if ( null == this._curBuffBall )
            return;

        this._curBuffBallElapsedTime += Time.deltaTime;
        // The elapsed time given when the buff is added is counted toward its duration.
        if ( this._curBuffBallElapsedTime > this._curBuffBall.duration )
        {
            removeItemAbnormal();
        }
    }

    /// <summary>
    /// Counts a kill by race and updates the mob-kill item quest, plus the champion quest, or
    /// failing that the boss quest.
    /// </summary>
    public void AddKillCount( TorchRaceContext.eRaceID objectType, bool isChampion, bool isBoss )
    {
        if ( !  this._gameResult.killCount.ContainsKey( objectType ) )
        {
            this._gameResult.killCount.Add( objectType, 1 );
        }
        else
        {
            this._gameResult.killCount[objectType]++;
        }

        TorchItemQuestHelper._mobKillExecuter._killedMobType = objectType;
        TorchItemQuestHelper.UpdateItemQuest( TorchItemQuestHelper._mobKillExecuter );

        if ( isChampion )
        {
            TorchItemQuestHelper.UpdateItemQuest( TorchItemQuestHelper._champMobKillExecuter );
        }
        else if ( isBoss )
        {
            TorchItemQuestHelper.UpdateItemQuest( TorchItemQuestHelper._bossMobKillExecuter );
        }
    }

    /// <summary>
    /// Runs only for the local PC. It shows the weapon's elemental glow from its elemental option,
    /// then the enchant glow from the equipped weapon's grade and enchant level; a shop item
    /// selected in shop mode shows no enchant.
    /// </summary>
    public override void ShowWeaponEffect( bool isInvenOrShop )
    {
        if ( this.transform != ObjectManager.Instance.GetLocalPC() )
            return;

        bool isShopItemEquiped = isInvenOrShop;
        // The fire, poison and ice resist option names select the matching elemental glow.
        if ( this._currWeaponElementalOption == TorchItemDef.ItemData.OptionName.FIRE_RESIST )
        {
            this.DisplayWeaponElemental( ElementalType.Elemental_Fire, isShopItemEquiped );
        }
        else if ( this._currWeaponElementalOption == TorchItemDef.ItemData.OptionName.POISON_RESIST )
        {
            this.DisplayWeaponElemental( ElementalType.Elemental_Poison, isShopItemEquiped );
        }
        else if ( this._currWeaponElementalOption == TorchItemDef.ItemData.OptionName.ICE_RESIST )
        {
            this.DisplayWeaponElemental( ElementalType.Elemental_Ice, isShopItemEquiped );
        }
        else
        {
            this.DisplayWeaponElemental( ElementalType.Elemental_None, false );
        }
        
        if ( isInvenOrShop && null != InvenMenuController.Instance && InvenMenuController.Instance.ShopMode && InvenMenuController.Instance.SelectedShopItem )
        {
            this.DisplayWeaponEnchant( 0, 0 );
            return;
        }

        JDSaveData_v1.PerItemInfo equipedWeaponInfo = PridaRix.JDGameData.GetSelCharEquipedItem( TorchItemDef.ItemCategory.Weapon );
        if ( null != equipedWeaponInfo )
        {
            TorchItemDef.ItemData itemData = PridaRix.JDItemTable.GetItemData( ( TorchItemDef.ItemType )equipedWeaponInfo.itemType );
            if ( null != itemData )
            {
                this.DisplayWeaponEnchant( itemData.grade, ( int )equipedWeaponInfo.enchantLevel );
            }
        }
    }

    public override void SetElemental_Ice( TorchCharacterController.HitStatusAttr attr )
    {
        // Ice is shrugged off with chance 1 - 500 / (500 + resist + armor / 5); 100 resist and no
        // armor gives about 16.7%.
        float neutralizeticeIceChance = 1f - ( 500f / ( 500f + JDGameData.IceResist + JDGameData.TotalArmor / 5f ) );
        if ( Random.Range( 0f, 1f ) <= neutralizeticeIceChance )
        {
            // A shrugged-off ice hit shows a damage popup of 0 in magenta and applies nothing.
            this._uiController.ShowHitDamage( this.transform, 0, Color.magenta, false, false, true );
            return;
        }

        base.SetElemental_Ice( attr );
    }
}
