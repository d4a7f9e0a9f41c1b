/*
 * Shows the end-of-game result, once per instance. NoticeGameEnd ignores repeat calls and marks
 * the local player's result as ended. In time-attack or unlimited-tower modes it stops the timer,
 * then either updates the time-attack item quest on success or drains the player's HP and kills
 * them on failure. It then starts Process_GameResult, which plays a clear effect or a fail title
 * with a countdown, hides the UI root's children, and shows a retry dialog, a tower-failure dialog
 * or the result menu.
 */
using System.Collections;
using System;
using UnityEngine;

public class TorchGameResult : MonoBehaviour {
	
	bool _isGameEnd = false;
	bool _success = true;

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
	}

	/// <summary>
	/// Static, so every instance shares it; Start looks it up from the first UI camera only while
	/// it is still null.
	/// </summary>
	protected static UIRootController _uiController = null;
	IEnumerator Process_GameResult(bool isSuccess, 
	                                float resultShowDelay) {
		
		if(isSuccess) {

			_uiController.ShowStageClearEffect();
			
			yield return new WaitForSeconds(resultShowDelay);
			
		} else {
			TorchTitleMessage.Instance.Queue(TorchStringTable.Instance.GetString("fail",true), TorchTitleMessage.BackColor.e_Red, 1.5f, false);

			yield return new WaitForSeconds(2f);
			// The 2 seconds spent on the fail title are taken from the delay and clamped at 0; a
			// delay of 5 leaves 3 for the countdown.
			resultShowDelay -= 2f;
			if(resultShowDelay<0f) resultShowDelay = 0f;
			
			// Reached only on failure, so this picks the stage_fail format.
			string resultFormat = TorchStringTable.Instance.GetString(isSuccess? "stage_clear":"stage_fail",true);
			while(resultShowDelay > 0f) {
				// Rounds to the nearest second: 2.6 shows 3, 2.4 shows 2.
				int remainingTime = Math.Max(0,(int)(resultShowDelay + 0.5f));
				string resultMsg = System.String.Format(resultFormat,remainingTime);
				// Each step waits for the duration ShowNotice returns and subtracts it from what
				// remains.
				float waitTime = _uiController.ShowNotice(resultMsg, 1f, false);
				yield return new WaitForSeconds(waitTime);
				resultShowDelay -= waitTime;
			}
		}

		// Hides every child of the UI root before a dialog or the result menu appears.
		int childCount = _uiController.transform.GetChildCount();
		for(int i=0; i<childCount; ++i) {
			Transform childTr = _uiController.transform.GetChild(i);
			childTr.gameObject.SetActiveRecursively(false);
		}
		
		// A time-attack failure asks whether to retry (yes calls RetryGameScene, no goes back to
		// the main menu); an unlimited-tower failure shows an OK-only message with the tower
		// level; anything else, including every success, shows the result menu.
		if (JDConfig.Instance.IsSingleTimeAttack() && !isSuccess) {
			ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform, 2.0f);
			dialog._btnBackground.Text = TorchStringTable.Instance.GetString("fail",true)+"!";
			dialog._textMessage.Text = TorchStringTable.Instance.GetString("do_u_retry_timeattack",true);
			dialog._btnOK.Text = TorchStringTable.Instance.GetString("yes",true);
			dialog._btnCancel.Text = TorchStringTable.Instance.GetString("no",true);
			dialog._callbackCancel = OnTimeAttackRetryNo;
			dialog._callbackOK = OnTimeAttackRetryYes;
			dialog.Show(true);
		} else if (JDConfig.Instance.IsUnlimitTower() && !isSuccess) {
			ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(UIManager.instance.uiCameras[0].camera.transform, 2.0f);
			dialog._btnBackground.Text = TorchStringTable.Instance.GetString("fail",true)+"!";
			dialog._textMessage.Text = String.Format(TorchStringTable.Instance.GetString("tower_fail_a",true),TimeAttackContext.Instance.TowerLevel);
			dialog._flag = ModalDialogController.MB_OK;
			dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok",true);
			dialog._callbackOK = OnTowerFailOK;
			dialog.Show(true);
		}
		else {
			GameResultMenuController menu = _uiController._gameResultMenu.gameObject.GetComponent<GameResultMenuController>();
			menu.SetSuccess(isSuccess);
			_uiController._gameResultMenu.gameObject.SetActiveRecursively(true);
		}
	}
	
	void OnTimeAttackRetryNo(ModalDialogController dialog)
	{
		MenuManager.BackToMainMenu("stage");
	}

	void OnTimeAttackRetryYes(ModalDialogController dialog)
	{
		MenuManager.RetryGameScene();
	}

	void OnTowerFailOK(ModalDialogController dialog) {
		MenuManager.BackToMainMenu("unlimitedtower");
	}

	public void NoticeGameEnd(bool isSuccess,
	                          float resultShowDelay) {
		
		// Only the first reported outcome counts; later calls change nothing.
		if(_isGameEnd) {
			return;
		}
		
		_isGameEnd = true;
		_success = isSuccess;

		TorchPCLocalController pc = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
		pc._gameResult.isGameEnd = true;

		if(JDConfig.Instance.IsSingleTimeAttack() || JDConfig.Instance.IsUnlimitTower()) {
			TimeAttackContext.Instance.StopTimer();
			if(isSuccess && JDConfig.Instance.IsSingleTimeAttack()) {
				TorchItemQuestHelper.UpdateItemQuest(TorchItemQuestHelper._singleTimeAttackExecuter);
			} else if(!isSuccess) {
				// Adding 0.1 before truncation rounds the max HP, so 99.95 becomes a change of
				// -100, applied before Kill.
				pc.ChangeHp(null,-(int)(pc._MaxHP + 0.1f),false,0);
				pc.Kill(null,pc.transform.position);
			}
		}
		
		
	    StartCoroutine(Process_GameResult(isSuccess,
		                                  resultShowDelay));
	}
}
