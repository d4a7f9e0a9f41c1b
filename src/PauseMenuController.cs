/*
 * Pause menu for stage play. When no menu is open, OnPause shows this menu, or the deathmatch
 * scoreboard in PVP. It also sets the menu-phase flag, freezes time when offline and registers for
 * the back button; otherwise it continues. Hide reverses all of this and restores a title message
 * hidden on opening. Other handlers toggle the saved camera mode and return to the main menu.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour
{
	public UIButton _pauseBtn;
	public UIButton _btnMainMenu;
	public UIButton _btnContinue;
	public UIButton _btnCamera;
	
	/// <summary>
	/// Records whether the title message was visible on opening, so Hide restores only what this
	/// menu hid.
	/// </summary>
	private bool	_hideTitleMessageUI = false;
	
	void Awake ()
	{
		// 시작시 언제나 숨기고 간다.
		transform.gameObject.SetActiveRecursively(false);
		
		_btnMainMenu.Text = TorchStringTable.Instance.GetString("do_give_up");
		_btnContinue.Text = TorchStringTable.Instance.GetString("continue_game");
	}
	
	void OnEnable ()
	{
		showCameraMode();
		hideOtherUI();
	}
	
	void OnDisable ()
	{
		
	}

	void hideOtherUI()
	{
		_hideTitleMessageUI = false;
		
		// Hide title message.
		if (TorchTitleMessage.Instance.IsShowing())
		{
			_hideTitleMessageUI = true;
			TorchTitleMessage.Instance.Show(false);
		}
	}
	
	void reshowOtherUI()
	{
		if (_hideTitleMessageUI)
		{
			_hideTitleMessageUI = false;
			TorchTitleMessage.Instance.Show(true);
		}
	}
	
	void showCameraMode()
	{
		_btnCamera.Text = TorchStringTable.Instance.GetString("cam_mode") + ": ";
		if (PridaRix.JDGameData.Settings_ActionCamera)
		{
			_btnCamera.Text += TorchStringTable.Instance.GetString("cam_mode_action");
		}
		else
		{
			_btnCamera.Text += TorchStringTable.Instance.GetString("cam_mode_default");
		}
	}
	
	public void OnPause ()
	{
		// Result menus set the same flag, so pausing while one is open calls OnContinue instead.
		if (JDConfig.Instance._menuPhase == false)
		{
			if (JDConfig.Instance.IsPVP())
				DeathMatchContext.Instance.ShowResult(true);
			else
				transform.gameObject.SetActiveRecursively(true);
			
			JDConfig.Instance._menuPhase = true;
			//Pause 상태 처리...
			if (Network.Instance._offlineMode)
			{
				// Only offline play freezes time; online play keeps running while paused.
				Time.timeScale = 0;
			}
			
			UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
		}
		else
		{
			OnContinue();
		}
	}

	void OnClickBackButton (Transform topMostCtrl)
	{
		if (transform == topMostCtrl)
		{
			OnContinue();
		}
	}
	
	public void OnContinue ()
	{
		Hide();
	}
	
	public void Hide ()
	{
		// In PVP the scoreboard stands in for this menu, so hiding goes through DeathMatchContext.
		if (JDConfig.Instance.IsPVP())
			DeathMatchContext.Instance.ShowResult(false);
		else
			transform.gameObject.SetActiveRecursively(false);
		
		reshowOtherUI();
		
		JDConfig.Instance._menuPhase = false;
		UIManager.instance.RemoveTopMostCtrl(transform);
		// Resets the time scale on every hide, including online pauses where it was not changed.
		Time.timeScale = 1;
	}
	
	void OnBackToMainMenu ()
	{
		Camera camera = UIManager.instance.uiCameras[0].camera;
		// Without a UI camera it logs an error and stays on the current screen.
		if (null == camera)
		{
			TorchLogger.LogError("invalid ui camera setting");
			return;
		}
		
		UIRootController uiRootController = camera.GetComponent<UIRootController>();
		if (null != uiRootController)
		{
			uiRootController.HideNoticeMsg();
		}
		
		// Unlimited tower runs return to their own menu; every other mode returns to stage
		// selection.
		if (JDConfig.Instance.IsUnlimitTower())
		{
			MenuManager.BackToMainMenu("unlimitedtower");
		}
		else
		{
			MenuManager.BackToMainMenu("stage");
		}
	}
	
	void OnTestKillAll ()
	{
	}
	
	void OnBtnCameraMode ()
	{
		// Toggles the saved setting first so the label and the camera both read the new value.
		PridaRix.JDGameData.Settings_ActionCamera = !PridaRix.JDGameData.Settings_ActionCamera;
		
		showCameraMode();
		
		// Set camera options.
		IsometricCameraController iccc = Camera.mainCamera.GetComponent<IsometricCameraController>();
		
		if (null != iccc)
		{
			iccc.ChangeCameraMode(PridaRix.JDGameData.Settings_ActionCamera);
		}
	}
}
