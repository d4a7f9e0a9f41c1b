/*
 * Runs a level's combat flow from queues of triggers set in the inspector, for the level object
 * whose name matches the configured level index. Awake filters out other levels and sets the
 * camera angles. Start maps each queue to a sequence number and, in offline mode, calls
 * StartLevelTriggers, which resets the running queues, collects their mob spawners and switches on
 * only the first trigger of each. Update then moves each queue forward one trigger at a time as
 * end cases are met, switching trigger objects, combat music and gates, and tells the queue's
 * result object when the queue ends. In sequential mode only the queue whose sequence number
 * equals the loop index runs, and finishing it restarts everything on the next queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TorchLevelConfig : MonoBehaviour
{
    /// <summary>
    /// Registered as an AI target in offline mode when set.
    /// </summary>
    public TorchCharacterController _defaultTarget;

    /// <summary>
    /// Chooses how UpdateLevelTriggers decides the current trigger is done: no living mobs once all
    /// its spawners have finished, _endCaseArg seconds passed, or a call to
    /// SetSignalToCurrentWaitTrigger.
    /// </summary>
    [System.Serializable]
    public enum TorchLevelTriggerEndCase
    {
        e_MobsAreAllKilled,
        e_TimeIsExpired,
        e_WaitSignal,
    }

    /// <summary>
    /// One gate changed when a trigger ends; _openGate picks open or close, and
    /// _processWhenApproached hands the change to the gate's approach handling instead of acting at
    /// once.
    /// </summary>
    [System.Serializable]
    public class GateControlContext
    {
        public Transform _gate;
        public bool _openGate;
        public bool _processWhenApproached = true;
    }

    [System.Serializable]
    public class TorchLevelTrigger
    {
        public Transform[] _triggerObjs;
        public GateControlContext[] _endGateControls;

        public TorchLevelTriggerEndCase _endCase;
        /// <summary>
        /// Seconds to wait for e_TimeIsExpired; the other end cases don't read it.
        /// </summary>
        public float _endCaseArg;

        public AudioClip _combatBGM;

        /// <summary>
        /// Set by SetSignalToCurrentWaitTrigger and read only for e_WaitSignal.
        /// </summary>
        public bool _isSignaled;

        [HideInInspector]
        public float _currEndArg;
        [HideInInspector]
        public List<TorchMobSpawner> _mobSpawnList = new List<TorchMobSpawner>();


        /// <summary>
        /// Also calls Clear on the TorchTrigger of each trigger object; objects without one are
        /// skipped.
        /// </summary>
        public void Clear()
        {
            _isSignaled = false;

            _mobSpawnList.Clear();
            if (_triggerObjs != null)
            {
                foreach (Transform info in _triggerObjs)
                {
                    TorchTrigger cur_trigger = info.GetComponent<TorchTrigger>();
                    if (null != cur_trigger)
                        cur_trigger.Clear();
                }
            }
        }
    }

    [System.Serializable]
    public class TorchLevelTriggerQueue
    {
        /// <summary>
        /// Played in order; _currentActiveTrigger indexes the one being checked and equals the
        /// array length after the last one ends.
        /// </summary>
        public TorchLevelTrigger[] _triggers;
        /// <summary>
        /// When it reports triggered the queue is marked ended, but in time attack mode
        /// UpdateLevelTriggers overwrites that mark in the same frame.
        /// </summary>
        public TorchTrigger _globalEndCheckTrigger;
        public TorchGameResult _endResult;
        public int _sequentialIndex = -1;			// -1이면 index 대체

        [HideInInspector]
        public int _currentActiveTrigger;
        [HideInInspector]
        public bool _thisTriggerQueueEnded;

        /// <summary>
        /// Switches off every object of every trigger, leaving the queue's counters as they are;
        /// used for queues not selected in sequential mode.
        /// </summary>
        public void DeActivateAll()
        {
            foreach (TorchLevelTrigger trigger in _triggers)
            {
                foreach (Transform info in trigger._triggerObjs)
                    info.gameObject.active = false;
            }
        }
    }

    public TorchItemDef.ItemDropGroup[] _listItemDropGroups;

    public bool _isSequentialTriggerQueue;
    /// <summary>
    /// Compared with the entries of _listTriggerQueueSequence and wrapped modulo the queue count.
    /// In unlimited tower mode Start derives it from the tower level: level 5 with 3 queues gives
    /// (5 - 1) % 3 = 1.
    /// </summary>
    private int _isSequentialLoopIndex;
    /// <summary>
    /// -1 lets sequential queues cycle without end; otherwise the cycle advances only while the
    /// loop index is below this value. With a value of 1 and 3 queues: index 0 advances to 1, then
    /// 1 &lt; 1 fails and that queue ends.
    /// </summary>
    public int _isSequentialLoopCount = -1;

    public float _sphericalFrontAngle = 45f;
    public float _sphericalUpAngle = 45f;

    public float _goldRate = 1f;

    /// <summary>
    /// Both are passed to StartTimeAttack in single and multiplayer time attack.
    /// </summary>
    public float _timeAttackLimitTime = 600f;
    public float _timeAttackLimitAtStart = 120f;

    /// <summary>
    /// Keys whose value is no longer a Transform, gathered during the table scan and removed
    /// afterwards, because the table cannot be changed while it is being enumerated.
    /// </summary>
    List<System.Object> _mobListToRemove = new List<System.Object>();
    /// <summary>
    /// Update does nothing until StartLevelTriggers sets this.
    /// </summary>
    private bool _isTriggerCheckStarted = false;

    public TorchLevelTriggerQueue[] _triggerQueueList;
    /// <summary>
    /// Entry i is queue i's _sequentialIndex, or i when that is -1. Built in Start; both trigger
    /// loops run over its count, so they touch no queue before Start fills it.
    /// </summary>
    private List<int> _listTriggerQueueSequence = new List<int>();

    private AudioSource _levelAmbientAudioSource;
    private AudioClip _prevAmbientBGM;

	/// <summary>
	/// Resets the running queues to their first trigger and wires up spawners; also called again by
	/// UpdateLevelTriggers to move to the next sequential queue.
	/// </summary>
	private void StartLevelTriggers()
	{
        if (_triggerQueueList == null)
            return;

        GameObject ambient_game_obj = GameObject.FindGameObjectWithTag("ambientsound");
        if (null != ambient_game_obj)
            _levelAmbientAudioSource = ambient_game_obj.GetComponent<AudioSource>();

        int totalMobs = 0;
        for (int i = 0; i < _listTriggerQueueSequence.Count; i++)
        {
            TorchLevelTriggerQueue queue = _triggerQueueList[i];

            // Queues not selected by the loop index only have their objects switched off.
            if (_isSequentialTriggerQueue && _listTriggerQueueSequence[i] != _isSequentialLoopIndex)
                queue.DeActivateAll();
            else
            {
                queue._currentActiveTrigger = 0;
                queue._thisTriggerQueueEnded = false;

                for (int j = 0; j < queue._triggers.Length; j++)
                {
                    // _currentActiveTrigger was just set to 0, so only trigger 0 is switched on.
                    bool is_active_trigger = j == queue._currentActiveTrigger;

                    TorchLevelTrigger cur_trigger = queue._triggers[j];

                    cur_trigger.Clear();

                    foreach (Transform info in cur_trigger._triggerObjs)
                    {
                        TorchMobSpawner[] spawner_list = info.GetComponentsInChildren<TorchMobSpawner>();
                        foreach (TorchMobSpawner spawner in spawner_list)
                        {
                            // Raises mob levels only when the tower level exceeds the queue count;
                            // with 3 queues, tower levels 1 to 3 add nothing. The raise is added
                            // to the spawner's existing level.
                            if (JDConfig.Instance.IsUnlimitTower() && TimeAttackContext.Instance.TowerLevel - _triggerQueueList.Length > 0)
                                spawner._spawnContext._mobLevel += TimeAttackContext.Instance.TowerLevel / _triggerQueueList.Length * spawner._spawnContext._incMobLevel;

                            // Counts mobs of every trigger in the running queues, not just the
                            // active one.
                            totalMobs += spawner._spawnContext._mobCount;
                            cur_trigger._mobSpawnList.Add(spawner);
                        }

                        info.gameObject.active = is_active_trigger;
                        if (is_active_trigger)
                        {
                            TorchTrigger torch_trigger = info.GetComponent<TorchTrigger>();
                            // A _forceTrigger object counts as triggered at once instead of
                            // waiting for its own condition.
                            if (null != torch_trigger && torch_trigger._forceTrigger)
                                torch_trigger.ForcelySetTriggered();

                            StartCombatBGM(cur_trigger);
                        }
                    }

                    cur_trigger._currEndArg = 0f;
                }
            }
        }

        // The total above is handed to the time attack context.
        if (JDConfig.Instance.IsTimeAttack())
            TimeAttackContext.Instance.SetTotalMobCount(totalMobs);

        _isTriggerCheckStarted = true;
	}

    void Update()
    {
        if ((null == JDConfig.Instance) || !_isTriggerCheckStarted)
            return;

        UpdateLevelTriggers();
    }

    /// <summary>
    /// Returns false when the trigger has no clip, which makes UpdateLevelTriggers stop the current
    /// music instead.
    /// </summary>
    bool StartCombatBGM(TorchLevelTrigger levelTrigger)
    {
        if (null == levelTrigger._combatBGM) return false;

        AudioManager.Instance.PlayBackGroundMusic(levelTrigger._combatBGM, 2f, 0.7f);

        return true;
    }

    void StopCombatBGM()
    {
        AudioManager.Instance.StopBackGroundMusic(2f);
    }

    /// <summary>
    /// Checks each running queue's current trigger once per frame and, when its end case holds,
    /// moves the queue on, ends it, or restarts on the next sequential queue.
    /// </summary>
    void UpdateLevelTriggers()
    {
        if (_triggerQueueList == null)
            return;

        for (int i = 0; i < _listTriggerQueueSequence.Count; i++)
        {
            TorchLevelTriggerQueue queue = _triggerQueueList[i];

            if (_isSequentialTriggerQueue && _listTriggerQueueSequence[i] != _isSequentialLoopIndex)
                continue;

            if (queue._thisTriggerQueueEnded)
                continue;

            // True only when this queue ended by finishing its last trigger; it selects success
            // and a 10 second delay over failure and 5 seconds.
            bool allQueueEnded = false;
            if (null != queue._globalEndCheckTrigger && queue._globalEndCheckTrigger.IsTriggered())
                queue._thisTriggerQueueEnded = true;

            if (JDConfig.Instance.IsTimeAttack())
            {
                if (JDConfig.Instance.IsUnlimitTower())
                {
                    // In unlimited tower mode an expired timer kills the local player by draining
                    // max HP; IsDeadReserved keeps this from repeating in later frames.
                    if (TimeAttackContext.Instance.IsTimeExpired())
                    {
                        TorchPCLocalController pc = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
                        if (!pc.IsDeadReserved())
                        {
                            pc.ChangeHp(null, -(int)(pc._MaxHP + 0.1f), false, 0);
                            pc.Kill(null, pc.transform.position);
                        }
                    }

                    // The end mark is reset every frame here, so in this mode only finishing the
                    // last trigger can end the queue.
                    queue._thisTriggerQueueEnded = false;
                }
                else
                    queue._thisTriggerQueueEnded = TimeAttackContext.Instance.IsTimeExpired();
            }

            for (int j = 0; j < queue._triggers.Length; j++)
            {
                // Only the current trigger is checked, and none once the queue has ended.
                if (j != queue._currentActiveTrigger || queue._thisTriggerQueueEnded)
                    continue;

                bool foundEnd = false;
                TorchLevelTrigger cur_trigger = queue._triggers[j];
                if (cur_trigger._endCase == TorchLevelTriggerEndCase.e_MobsAreAllKilled)
                {
                    foundEnd = IsAllMobsAreKilled_InThisLevelTrigger(cur_trigger);
                    // Each wave cleared in time attack bumps the wave counter.
                    if (foundEnd && JDConfig.Instance.IsTimeAttack())
                        ++TimeAttackContext.Instance.Wave;
                }
                else if (cur_trigger._endCase == TorchLevelTriggerEndCase.e_TimeIsExpired)
                    foundEnd = IsTimeExpired_InThisLevelTrigger(cur_trigger);
                else if (cur_trigger._endCase == TorchLevelTriggerEndCase.e_WaitSignal)
                    foundEnd = cur_trigger._isSignaled;

                if (foundEnd)
                {
                    bool newCombatBGMStarted = false;

                    foreach (Transform info in cur_trigger._triggerObjs)
                        info.gameObject.active = false;

                    // Reaching the array length means the queue has run out of triggers.
                    queue._currentActiveTrigger++;
                    if (queue._currentActiveTrigger < queue._triggers.Length)
                    {
                        newCombatBGMStarted = StartCombatBGM(queue._triggers[queue._currentActiveTrigger]);

                        foreach (Transform info in queue._triggers[queue._currentActiveTrigger]._triggerObjs)
                        {
                            info.gameObject.active = true;
                            TorchTrigger torch_trigger = info.GetComponent<TorchTrigger>();
                            if (null != torch_trigger && torch_trigger._forceTrigger)
                                torch_trigger.ForcelySetTriggered();
                        }
                    }
                    else
                    {
                        if (_isSequentialTriggerQueue && (_isSequentialLoopCount == -1 || _isSequentialLoopIndex < _isSequentialLoopCount))
                        {
                            _isSequentialLoopIndex = (_isSequentialLoopIndex + 1) % _triggerQueueList.Length;		// 다음 queue로 넘김 (switch on / off)
                            // Returning right after the restart skips the music stop, gate control
                            // and end notice for the trigger just finished.
                            TimeAttackContext.Instance.Wave = 1;
                            StartLevelTriggers();
                            return;
                        }
                        else
                        {
                            queue._thisTriggerQueueEnded = true;
                            allQueueEnded = true;
                        }
                    }

                    // Keeps music playing only when the next trigger started its own.
                    if (!newCombatBGMStarted)
                        StopCombatBGM();

                    ControlEndTriggeredGate(cur_trigger);
                }
            }

            // Reached once per ending, since ended queues are skipped at the top of later frames.
            if (queue._thisTriggerQueueEnded && null != queue._endResult)
                queue._endResult.NoticeGameEnd(allQueueEnded, allQueueEnded ? 10f : 5f);
        }
    }

    /// <summary>
    /// Waits until every spawner of the trigger has finished, then counts living mob AI controllers
    /// across the whole object table, so any living mob delays the end. A trigger with no spawners
    /// counts as all spawned.
    /// </summary>
    bool IsAllMobsAreKilled_InThisLevelTrigger(TorchLevelTrigger trigger)
    {
        bool allSpawned = true;
        for (int i = 0; i < trigger._mobSpawnList.Count; i++)
        {
            if (!trigger._mobSpawnList[i].IsSpawnEnded())
            {
                allSpawned = false;
                break;
            }
        }
        if (!allSpawned) return false;

        _mobListToRemove.Clear();

        int aliveCount = 0;

        foreach (DictionaryEntry info in ObjectManager.Instance.GetObjectTable())
        {
            Transform target = info.Value as Transform;

            if (null != target)
            {
                TorchMobAIController aiController = target.GetComponent<TorchMobAIController>();
                if (null != aiController && aiController.GetCharState() != TorchCharacterController.eCharState.e_Dead)
                    ++aliveCount;
            }
            else
                _mobListToRemove.Add(info.Key);
        }

        for (int i = 0; i < _mobListToRemove.Count; i++)
            ObjectManager.Instance.GetObjectTable().Remove(_mobListToRemove[i]);

        return (aliveCount == 0);
    }

    /// <summary>
    /// With _endCaseArg 30 this returns true on the first frame where the summed frame times reach
    /// 30 seconds.
    /// </summary>
    bool IsTimeExpired_InThisLevelTrigger(TorchLevelTrigger trigger)
    {
        trigger._currEndArg += Time.deltaTime;

        return (trigger._currEndArg >= trigger._endCaseArg);
    }

    /// <summary>
    /// Applies the gate changes listed for a trigger that has just ended, skipping entries with no
    /// gate or no GateBehaviour.
    /// </summary>
    void ControlEndTriggeredGate(TorchLevelTrigger trigger)
    {
        if (trigger._endGateControls == null)
            return;

        TorchPCLocalController pc = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
        foreach (GateControlContext gateContext in trigger._endGateControls)
        {
            if (null == gateContext._gate)
                continue;

            GateBehaviour gate = gateContext._gate.GetComponent<GateBehaviour>();
            if (null == gate)
                continue;

            if (gateContext._openGate)
            {
                if (null != pc)
                    pc.OnNotifyAllKill(gateContext._gate);

                // Opening uses a 4 unit approach range with the local player; closing below uses
                // 2.5.
                if (gateContext._processWhenApproached)
                    gate.Process_WhenApproached(pc.transform, 4f, true);
                else
                    gate.Open();
            }
            else
            {
                if (gateContext._processWhenApproached)
                    gate.Process_WhenApproached(pc.transform, 2.5f, false);
                else
                    gate.Close();
            }
        }
    }

	void Awake()
	{
		// int.Parse throws when the object name isn't an integer, and this runs before the editor
		// check.
		int levelIndex = int.Parse( gameObject.name );
		if( null == JDConfig.Instance )	// Editor에서 시작 할 때 체크
			return;

        // Every level object other than the selected one is switched off with all its children.
        if (levelIndex != JDConfig.Instance._levelIndex)
            gameObject.SetActiveRecursively(false);
        else
        {
            // The time attack context is added only to the selected level.
            if (JDConfig.Instance.IsTimeAttack())
                transform.gameObject.AddComponent(typeof(TimeAttackContext));

            ChangeMainCameraAngleForThisScene();
        }
    }

    void ChangeMainCameraAngleForThisScene()
    {
        // Copies this scene's spherical angles onto the main camera's isometric controller.
        IsometricCameraController cameraControl = (IsometricCameraController) Camera.main.GetComponent(typeof(IsometricCameraController));
        cameraControl._sphericalFrontAngle = _sphericalFrontAngle;
        cameraControl._sphericalUpAngle = _sphericalUpAngle;
    }

	void Start()
	{
        if (null == JDConfig.Instance)	// Editor에서 시작 할 때 체크
            return;

        // i is the queue's position, used when its _sequentialIndex is -1.
        int i = 0;
        foreach (TorchLevelTriggerQueue queue in _triggerQueueList)
        {
            _listTriggerQueueSequence.Add(queue._sequentialIndex == -1 ? i : queue._sequentialIndex);
            i++;
        }

        // Only offline play starts triggers here.
        if( Network.Instance._offlineMode )
        {
            if(null != _defaultTarget)
                TorchAIManager_Single.Instance.AddAITarget(_defaultTarget.transform);

            if( JDConfig.Instance.IsSingleTimeAttack())
                TimeAttackContext.Instance.StartTimeAttack(_timeAttackLimitTime, _timeAttackLimitAtStart);
            else if (JDConfig.Instance.IsUnlimitTower())
            {
                int idx = Mathf.Max(0, TimeAttackContext.Instance.TowerLevel - 1);
                _isSequentialLoopIndex = idx % _triggerQueueList.Length;
            }

            StartLevelTriggers();
        }
    }

    /// <summary>
    /// Online only: starts the time attack timer and resets every queue to its first trigger with
    /// all trigger objects switched off.
    /// </summary>
    public void StartTimeAttack_Multi()
    {
        if (Network.Instance._offlineMode)
            return;

        if (JDConfig.Instance.IsTimeAttack())
            TimeAttackContext.Instance.StartTimeAttack(_timeAttackLimitTime, _timeAttackLimitAtStart);

        foreach (TorchLevelTriggerQueue queue in _triggerQueueList)
        {
            queue._currentActiveTrigger = 0;

            for (int j = 0; j < queue._triggers.Length; j++)
            {
                TorchLevelTrigger cur_trigger = queue._triggers[j];

                cur_trigger.Clear();

                foreach (Transform info in cur_trigger._triggerObjs)
                    info.active = false;
            }
        }
    }

    /// <summary>
    /// Online time attack only: reports a failed end with a 5 second delay through the first queue
    /// that has a result object.
    /// </summary>
    public void EndTimeAttack_Multi()
    {
        if (Network.Instance._offlineMode)
            return;

        if (!JDConfig.Instance.IsTimeAttack())
            return;

        foreach (TorchLevelTriggerQueue queue in _triggerQueueList)
        {
            if (null != queue._endResult)
            {
                queue._endResult.NoticeGameEnd(false, 5f);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the first trigger object in any queue whose name matches, or null.
    /// </summary>
    public Transform FindTrigger(string triggerName)
    {
        foreach (TorchLevelTriggerQueue queue in _triggerQueueList)
        {
            for (int j = 0; j < queue._triggers.Length; j++)
            {
                TorchLevelTrigger cur_trigger = queue._triggers[j];

                foreach (Transform info in cur_trigger._triggerObjs)
                {
                    if (triggerName == info.name)
                        return info;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Marks the current trigger of the first unended queue whose current trigger waits for a
    /// signal; UpdateLevelTriggers ends it on its next pass. Returns false when no such trigger
    /// exists.
    /// </summary>
    public bool SetSignalToCurrentWaitTrigger()
    {
        if (_triggerQueueList == null)
            return false;

        foreach (TorchLevelTriggerQueue queue in _triggerQueueList)
        {
            if (queue._thisTriggerQueueEnded)
                continue;

            for (int j = 0; j < queue._triggers.Length; j++)
            {
                if (j != queue._currentActiveTrigger || queue._thisTriggerQueueEnded)
                    continue;

                TorchLevelTrigger cur_trigger = queue._triggers[j];
                if (cur_trigger._endCase == TorchLevelTriggerEndCase.e_WaitSignal)
                {
                    cur_trigger._isSignaled = true;
                    return true;
                }
            }
        }

        return false;
    }
}
