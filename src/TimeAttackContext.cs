/*
 * Runs the time-attack countdown for a tower level. StartTimeAttack stores the limits and starts a
 * coroutine that waits for the local player, then lowers the remaining time in steps of about 0.1
 * seconds and redraws the timer button. Time earned from kills is queued by ExtendTimeLimitBy
 * along with a flying UI effect, and is added only when OnFinishTimeGainEffect runs, one queued
 * amount per call. SyncTime and AddBonusTime restart the coroutine with a new value. It also
 * derives the resurrect delay and gold cost from the death count, and the time earned per mob.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//-----------------------------------------------------------------------------
public class TimeAttackContext : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////////
	//private field
	static private TimeAttackContext		_instance;
	
	private UIRootController				_uiController;

	// set at start
	private float							_currAccumTime;
	private SpriteText						_timeDisplayText = null;
	/// <summary>
	/// Pending time bonuses in arrival order: each ExtendTimeLimitBy adds one, and each
	/// OnFinishTimeGainEffect takes one unless the timer is stopped.
	/// </summary>
	public Queue<float>						_timeToAddQueue = new Queue<float> ();
	/// <summary>
	/// Staggers effect start delays; reset to 0 when the timer's scale animation finishes.
	/// </summary>
	private int								_randomIntervalSeed = 0;
	private int								_totalMobCount;

	private int								_curWave = 1;
	private int								_deathCount = 0;
	private float  							_timeGainEffectLifeTime = 1.2f;
	private Color							_timeGainedColor = new Color(1.0f, 0.18f, 0.7529f);
	private bool							_isTimerStopped;	
	/// <summary>
	/// These defaults apply until StartTimeAttack stores real limits, and GetGainedTimePerMob reads
	/// both.
	/// </summary>
	private float							_totalTimeLimit = 120.0f;
	private float							_timeLimitAtStart = 60.0f;
	private int								_towerLevel = 1;
	
	//-------------------------------------------------------------------------
	public static TimeAttackContext Instance
	{
		get
		{
			// Only searches the scene; it never creates the component and returns null when none
			// exists.
			if ( null == _instance ) 
			{				
				_instance = UnityEngine.Object.FindObjectOfType(typeof(TimeAttackContext)) as TimeAttackContext;
				
				if ( null == _instance ) 
				{         
					return null;
				}
	      	}
	     
	      	return _instance;
		}
	}	
	
	/////////////////////////////////////////////////////////////////////////////
	//public field
	public static int IncMobLevel = 5;		
	
	/////////////////////////////////////////////////////////////////////////////
	//public properties
	public int Wave
	{
		get{ return _curWave; }
		set{ _curWave = value; }
	}	

	public int DeathCount
	{
		get{ return _deathCount; }
		set{ _deathCount = value; }
	}	

	public int ResurrectDelay
	{
		// Five seconds per death; for example, 3 deaths give 15.
		get{ return _deathCount * 5; }
	}		
	
	public int ResurrectGold
	{
		// Grows with the square of the death count: 3 deaths cost 3*3*100 = 900 gold.
		get{ return _deathCount * _deathCount * 100; }
	}			
	
	public int TowerLevel
	{
		get{ return _towerLevel; }
		set{ _towerLevel = value; }
	}
	
	/////////////////////////////////////////////////////////////////////////////
	//unity3d message handlers
	void Awake()
	{
		_instance = this;
		
		// Takes the root UI controller from the first UI camera; if there is no camera, Awake
		// returns early and the wave, death count and tower level keep their field values.
		Camera	uiCamera = UIManager.instance.uiCameras[0].camera;
		if( null == uiCamera ) 
		{
			TorchLogger.LogError("invalid ui camera setting");
			return;
		}
			
		_uiController = uiCamera.GetComponent<UIRootController>();
		
		_curWave = 1;
		
		_deathCount = 0;
		
		// 타워 스테이지 진행 상황을 설정.
		_towerLevel = ((int)PridaRix.JDGameData.GetSelectedCharData().towerLevel+1);
	}
		
	void OnEnable()
	{	
	}
	
	/////////////////////////////////////////////////////////////////////////////
	//public methods
	public bool IsTimeExpired()
	{
		// Anything under 0.01 seconds counts as expired, matching the exit test of the countdown
		// loop.
		return (_currAccumTime < 0.01f) ? true : false;
	}
	
	public void ExtendTimeLimitBy(float addedTime, Vector3 position)
	{		
		Transform timeGainEffectObject = 
			(UnityEngine.Object.Instantiate(_uiController._timeGainedEffectPrefab, position, Quaternion.identity)) as Transform;
		ValueGainedEffectHandler timeEffect = timeGainEffectObject.GetComponent<ValueGainedEffectHandler>();
		if( null != timeEffect ) {
			// The delay cycles through 0.6, 0.75, 0.9 and 1.05 seconds as the seed modulo 4 goes
			// from 0 to 3, so several gains in a row reach the timer one after another.
			float startDelay = 0.6f + ( _randomIntervalSeed % 4 ) * 0.15f;
			timeEffect.SetUITarget(_uiController._btnTimer.transform, startDelay, 0.3f);
		}
		
		_randomIntervalSeed++;
		_timeToAddQueue.Enqueue(addedTime);
	}
	
	public void OnFinishTimeGainEffect()
	{
		// While the timer is stopped, the queued amount stays in the queue.
		if( _isTimerStopped ) {
			return;
		}
		
		// Adds the oldest pending bonus, so each call must follow its own ExtendTimeLimitBy.
		_currAccumTime += _timeToAddQueue.Dequeue();
		if( null == _timeDisplayText ) {
			_timeDisplayText = _uiController._btnTimer.transform.GetComponentInChildren<SpriteText>();
		}
		UpdateTimeUI();
		// scale to target olor
		GameObject obj = _uiController._btnTimer.gameObject;
		EZAnimator.instance.Stop(obj);
		// Pops the timer button from 2.5 times to normal size over 0.5 seconds, while the text
		// fades from the gain color to white.
		AnimateScale.Do(obj, EZAnimation.ANIM_MODE.FromTo, 
			2.5f * Vector3.one, 1.0f * Vector3.one, new EZAnimation.Interpolator(EZAnimation.cubicOut), 0.5f, 0, null, OnFinishTimeGainScale);

		FadeText.Do( _timeDisplayText, EZAnimation.ANIM_MODE.FromTo, 
			_timeGainedColor, Color.white, new EZAnimation.Interpolator(EZAnimation.cubicOut), 0.5f, 0, null, null);		
	}

	void OnFinishTimeGainScale( EZAnimation anim )
	{
		_randomIntervalSeed = 0;
	}
	
	public void StartTimeAttack(float totalTimeLimit, float timeLimitAtStart)
	{	        
		// store for stop and resume
		_totalTimeLimit = totalTimeLimit;
		_timeLimitAtStart = timeLimitAtStart;
		
		// Started by name so that StopCoroutine with the same name can end it.
		StartCoroutine("Process_CheckTimeOut", timeLimitAtStart);
	}
	
	public void StopTimer()
	{
		StopCoroutine("Process_CheckTimeOut");
		_isTimerStopped = true;
	}
	
	public void ResumeTimer()
	{
		// Restarts from the remaining time; the coroutine clears the stopped flag itself and waits
		// for the local player again.
		StartCoroutine("Process_CheckTimeOut", _currAccumTime);
	}
	
	public float GetRestTime()
	{
		return _currAccumTime;
	}	

	private void UpdateTimeUI()
	{
		// Rounds to the nearest second: 75.6 gives 76, shown as 1:16, and 65 gives 1:05 through
		// the zero-padded format.
		int totalSec = (int)(_currAccumTime + 0.5f);
		int secIntegerPart = (totalSec % 60);
		string timeDisplayFormat = (secIntegerPart < 10 ) ? "{0}:0{1}" : "{0}:{1}";

		_uiController._btnTimer.Text = 
			string.Format(timeDisplayFormat, 
			(totalSec / 60), secIntegerPart);

        // Below 30 seconds the text blinks: 8 times the time, rounded, changes parity every eighth
        // of a second, switching between red and white.
        if( _currAccumTime < 30.0f ) 
		{
			if(((int) (8.0f * _currAccumTime + 0.5f)) % 2 == 0) {
				_uiController._btnTimer.spriteText.SetColor(Color.red);
			}
			else {
				_uiController._btnTimer.spriteText.SetColor(Color.white);						
			}
		}
	}
			
	IEnumerator Process_CheckTimeOut(float timeLimit)
	{
		// Each start replaces the remaining time with the argument.
		_currAccumTime = timeLimit;
		_uiController._btnTimer.gameObject.SetActiveRecursively(true);
		_isTimerStopped = false;

		// wait until the local player is initialized
		TorchPCLocalController localPCController = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		if(null != localPCController){
			while(false == localPCController.Inited){
				yield return null;
			}			
		}
		_uiController._btnTimer.spriteText.SetColor( Color.white );			
		
		while( _currAccumTime > 0.01f )
		{
			// adjust the value
			UpdateTimeUI();
		
			float startTime = Time.time;
			yield return new WaitForSeconds(0.1f);// can't use real interval, because of frame time variance
			float elapsedTime = Time.time - startTime;
			// Subtracts the game time that actually passed, not a fixed 0.1, and clamps the result
			// at zero.
			_currAccumTime = Mathf.Max(_currAccumTime - elapsedTime, 0.0f);
		}
		
		// After the loop ends this final redraw shows 0:00.
		UpdateTimeUI();
	}
	
	public void SyncTime(float restTime)
	{
		// Stopping first keeps two countdown coroutines from running at the same time.
		StopCoroutine("Process_CheckTimeOut");
		StartCoroutine("Process_CheckTimeOut", restTime);
	}
	
	public void AddBonusTime(float bonusTime)
	{
		StopCoroutine("Process_CheckTimeOut");
		StartCoroutine("Process_CheckTimeOut", _currAccumTime + bonusTime);
	}
	
	public void SetTotalMobCount(int count)
	{
		_totalMobCount = count;
	}
	
	public float GetGainedTimePerMob()
	{
		if(_totalMobCount == 0) {
			return 0.0f;
		}
		// Spreads the extra time evenly over the mobs: a 120 total, 60 at start and 30 mobs give 2
		// seconds each; with zero mobs it returns 0.
		return (_totalTimeLimit - _timeLimitAtStart) / _totalMobCount;
	}
}
