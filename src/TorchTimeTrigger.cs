/*
 * Trigger that fires _expireTime seconds after its previous trigger has fired. It can show the
 * remaining time on the shared UI timer button, and while shown it also adds frame time to the
 * local player's attack time. Expiry sets _triggered only in offline mode, and triggerActions
 * fires once.
 */
using UnityEngine;

public class TorchTimeTrigger : TorchTrigger {

	public float _expireTime = 0f;
	public bool _showTimer = false;
	
	private float _elapsed = 0f;
	private bool _expired = false;
	
	private UIButton _btnTimer;
	private TorchPCLocalController _pcController;

	protected static UIRootController _uiController = null;
	void Start () {
		if(null == UIManager.instance) {
			return;
		}
		if(null == _uiController) {
			Camera uiCam = UIManager.instance.uiCameras[0].camera;
			if(null == uiCam) {
				TorchLogger.LogError("invalid ui camera setting");
				return;
			}
			_uiController = uiCam.GetComponent<UIRootController>();
		}
		
		if(null == _pcController) {
			Transform PC = ObjectManager.Instance.GetLocalPC();
			_pcController = PC.GetComponent<TorchPCLocalController>();
		}
	}
	
	/// <summary>
	/// Hides and clears the shared timer button when this trigger is disabled.
	/// </summary>
	void OnDisable() {
		if(_showTimer && _btnTimer) {
			_btnTimer.gameObject.SetActiveRecursively(false);
			_btnTimer.Text = string.Empty;
		}
	}
	
	void Update () {
	
		if( !isPrevTriggered() ) {
			return;
		}

		if(_showTimer) {
			if(null == _btnTimer) {
				_btnTimer = _uiController._btnTimer;
			}
			_btnTimer.gameObject.SetActiveRecursively(true);
			
			// Uses _elapsed from before this frame's isExpired call; 125.7 seconds left shows 2
			// minutes 5 seconds.
			float remainingTime = _expireTime - _elapsed;
			if(remainingTime < 0) remainingTime = 0;
			
			string timerStr = string.Format(TorchStringTable.Instance.GetString("min_sec",true),(int)remainingTime/60,(int)remainingTime%60);
			_btnTimer.Text = TorchStringTable.Instance.GetString("remain_time",true) + " " + timerStr;
			
			_pcController._gameResult.attackTime += Time.deltaTime;
		}

		// isExpired is evaluated first, so elapsed time advances every frame even when not in
		// offline mode.
		if (isExpired() && Network.Instance._offlineMode) 
		{
				_triggered = true;
		}
		triggerActions();
	}
	
	/// <summary>
	/// Once expired, the flag latches and _elapsed stops growing.
	/// </summary>
	bool isExpired() {
		if( _expired ) {
			return true;
		}
		
		_elapsed += Time.deltaTime;
		if( _elapsed >= _expireTime ) {
			_expired = true;
			return true;
		}
		
		return false;
	}
}
