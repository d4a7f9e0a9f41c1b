/*
 * Result menu shown after a tower level is cleared. OnEnable shows the remaining time, grants gold
 * based on it, builds a score, sends it to the server and saves it locally. Next and Exit go on
 * directly only if a send has succeeded. Otherwise a coroutine reconnects, logs in and sends
 * again, showing a retry or exit popup whenever a step fails, and then goes to the next level or
 * back to the main menu.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------------------------------------------------
public class TowerResultMenuController : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////////
	//public unity3d serialized fields
	public UIButton _btnTitle = null;
	public UIButton _btnNext = null;	
	public UIButton _btnGiveUp = null;	
	public SpriteText _textRestTime = null;
	public SpriteText _textReward = null;
	public PriceController _rewardPrice = null;	
    public PriceController _rewardBPPrice = null;	
	
	/////////////////////////////////////////////////////////////////////////////
	//private field
	private bool _sendResultOK = false;
	/// <summary>
	/// The score sent to the server, kept so retries resend the same value.
	/// </summary>
	private int _point = 0;

	/////////////////////////////////////////////////////////////////////////////
	//private unity3d messages
	void Awake()
	{
		_btnNext.Text = TorchStringTable.Instance.GetString("tower_next_level");
		_btnGiveUp.Text = TorchStringTable.Instance.GetString("exit");
	}
	
	void OnEnable()
	{
		JDConfig.Instance._menuPhase = true;
		// Enables the buttons again, since OnBtnNext disables them before the menu is hidden.
		_btnNext.SetControlState(UIButton.CONTROL_STATE.NORMAL);	
		_btnGiveUp.SetControlState(UIButton.CONTROL_STATE.NORMAL);	
		
		_btnTitle.Text = string.Format(TorchStringTable.Instance.GetString("tower_clear_a"), 
			TimeAttackContext.Instance.TowerLevel );
		
		int totalSec = (int)(TimeAttackContext.Instance.GetRestTime() + 0.5f);
		_textRestTime.Text = 
			TorchStringTable.Instance.GetString("remain_time") + ": " + 
			string.Format(TorchStringTable.Instance.GetString("min_sec"), totalSec / 60, totalSec % 60);
	
		_textReward.Text = TorchStringTable.Instance.GetString("reward");
		
		// 남은 초에 따라 보상이 증가한다.
        uint gold = (uint)(100.0f * ((100.0f + totalSec))/ 100.0f );
        _rewardPrice.SetPrice_Gold(gold);
		// Gold is added every time the menu is enabled.
		PridaRix.JDGameData.Gold += gold;
		
        // One drop per started block of ten levels: levels 1 to 10 give 1, and levels 11 to 20
        // give 2.
        uint itemDropCount = (uint)( TimeAttackContext.Instance.TowerLevel - 1 ) / 10 + 1;
        _rewardBPPrice.SetPrice_BP( itemDropCount );
        GoldGemBPController.Instance.UpdateUI();
		
		// send reult to server
		_point = TimeAttackContext.Instance.TowerLevel * 1000 + Mathf.Min(999,totalSec);
		_sendResultOK = Network.Instance.SendTowerResultReq((uint)_point);
		PridaRix.JDGameData.UpdateTowerLevelScore(TimeAttackContext.Instance.TowerLevel, _point);
		PridaRix.JDGameData.Flush();

        TorchPCLocalController localPCController = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();		
        // Without a local controller the joystick reset is skipped.
        if(null == localPCController)
			return;
        localPCController.ResetJoystickState();
	}
	
	void OnDisable()
	{
		JDConfig.Instance._menuPhase = false;
	}
	
	/////////////////////////////////////////////////////////////////////////////
	//private unity3d methods

	IEnumerator Process_RetrySendTowerResult(bool isGotoNext)
	{
		TorchSpinner.Instance.ShowSpinner(true);
		
		// Each step that fails hides the spinner, shows the retry popup and ends the coroutine.
		if(false == Network.Instance.AsyncConnectGameServer()){
			TorchSpinner.Instance.ShowSpinner(false);
			showRetryPopup(isGotoNext);
			yield break;
		}
		
		// wait until connected (max 5 seconds)
		int count= 0;
		// Checks every 0.1 seconds and gives up after more than 50 checks, about 5 seconds.
		while(false == Network.Instance.GetSocket().IsConnected()){
			yield return new WaitForSeconds(0.1f);
			if(++count > 50) {
				TorchSpinner.Instance.ShowSpinner(false);
				showRetryPopup(isGotoNext);
				yield break;					
			}
		}
			
		if( false == Network.Instance.SendLoginToGameServer()){
			TorchSpinner.Instance.ShowSpinner(false);
			showRetryPopup(isGotoNext);
			yield break;
		}
		
		// wait until logined (max 3 seconds)
		count = 0;
		while( false == Network.Instance.IsLogined() ){
			yield return new WaitForSeconds(0.1f);
			// Same polling for login, giving up after more than 30 checks, about 3 seconds.
			if( ++count > 30 ) {
				TorchSpinner.Instance.ShowSpinner(false);
				showRetryPopup(isGotoNext);
				yield break;					
			}
		}
		
		if( false == Network.Instance.SendTowerResultReq((uint)_point) ){
			TorchSpinner.Instance.ShowSpinner(false);
			showRetryPopup(isGotoNext);
			yield break;
		}
		
		_sendResultOK = true;

		TorchSpinner.Instance.ShowSpinner(false);

		// Once the send succeeds, continues with the action the player chose.
		if(isGotoNext) {
			gotoNextLevel();
		}
		else {
			MenuManager.BackToMainMenu("unlimitedtower");
		}
		
		yield break;
	}	
	
	private void OnBtnNext()
	{
		// Both buttons stay disabled until the menu is enabled again, so a retry cannot be started
		// twice.
		_btnNext.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		_btnGiveUp.SetControlState(UIButton.CONTROL_STATE.DISABLED);

		if(false == _sendResultOK) {
			StartCoroutine("Process_RetrySendTowerResult", true);
			return ;
		}
		
		gotoNextLevel();
	}
	
	private void gotoNextLevel()
	{
		// If a scene handler exists, signals the level config's current wait trigger; then it
		// raises the level and hides the menu, which clears the menu phase through OnDisable.
		if(null != ProtoLevelSceneHandler.Instance)
		{
			TorchLevelConfig config = ProtoLevelSceneHandler.Instance._levelConfig;
			config.SetSignalToCurrentWaitTrigger();
		}

		TimeAttackContext.Instance.TowerLevel++;
		gameObject.SetActiveRecursively(false);
	}
	
	private void showRetryPopup(bool isGotoNext)
	{		
		ModalDialogController popup = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform, 2.0f);
		
		popup._btnBackground.Text = TorchStringTable.Instance.GetString("error");
		popup._textMessage.Text = TorchStringTable.Instance.GetString("tower_result_send_error");
		popup._btnOK.Text = TorchStringTable.Instance.GetString("retry");
		popup._btnCancel.Text = TorchStringTable.Instance.GetString("exit");
		
		popup._callbackOK = OnRetrySendResult;		
		popup._callbackCancel = OnExitGame;		
		
		// Keeps the chosen action so the retry coroutine can resume it.
		popup.Data = isGotoNext;		
		
		popup.Show(true);
	}
	
	private void OnRetrySendResult(ModalDialogController dialog)
	{
		// dialog.Data becomes the coroutine's isGotoNext argument.
		StartCoroutine("Process_RetrySendTowerResult", dialog.Data);
	}
	
	private void OnExitGame(ModalDialogController dialog)
	{
		MenuManager.BackToMainMenu("unlimitedtower");
	}
	
	private void OnBtnExit()
	{
		// Exit raises the tower level before anything else, including when a resend is still
		// needed.
		TimeAttackContext.Instance.TowerLevel++;	
		
		if( false == _sendResultOK )
		{
			StartCoroutine("Process_RetrySendTowerResult", false);
			return ;
		}
		
		MenuManager.BackToMainMenu("unlimitedtower");
	}
}
