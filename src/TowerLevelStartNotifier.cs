/*
 * Starts a tower level when triggered: it shows the level number as a blue title for 2 seconds and
 * restarts the time-attack timer with this object's serialized limits.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------------------------------------------------
public class TowerLevelStartNotifier : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////////
	//public field
	public int _totalTimeLimit = 120;
	public int _timeLimitAtStart = 60;

	/////////////////////////////////////////////////////////////////////////////
	//private field
	protected static UIRootController _uiController = null;

	/////////////////////////////////////////////////////////////////////////////
	//MonoBehaviour messages
	void Start()
	{
		if( null == UIManager.instance )
		{
            return;
		}

		if( null == _uiController ) 
		{
			Camera	uiCamera = UIManager.instance.uiCameras[0].camera;
			if( null == uiCamera ) 
			{
				TorchLogger.LogError("invalid ui camera setting");
				return;
			}

			_uiController = uiCamera.GetComponent<UIRootController>();
		}		
	}		

	/////////////////////////////////////////////////////////////////////////////
	//public methods
	public void OnTriggered(System.Object triggerObject)
	{
		string argString = TorchStringTable.Instance.GetString("tower_level_start_a");
		// The level number comes from TimeAttackContext, which reads it in Awake and raises it
		// from the result menu.
		string finalString = string.Format(argString, TimeAttackContext.Instance.TowerLevel);
				
		TorchTitleMessage.Instance.Queue( finalString, TorchTitleMessage.BackColor.e_Blue, 2.0f );		
				
		// Stopping first ends any running countdown before StartTimeAttack starts a new one.
		TimeAttackContext.Instance.StopTimer();
		TimeAttackContext.Instance.StartTimeAttack(_totalTimeLimit, _timeLimitAtStart);		
	}
}
