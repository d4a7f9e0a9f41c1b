/*
 * When triggered, queues the localized boss-spawn title message on a red background for 1 second.
 * Start resolves a shared root UI controller in the same way as the other notifiers, but
 * OnTriggered does not use it.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------------------------------------------------
public class TowerBossSpawnNotifier : MonoBehaviour
{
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

		// Static cache shared by all instances; only the first to start looks it up.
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
		string finalString = TorchStringTable.Instance.GetString("tower_boss_spawn");
		TorchTitleMessage.Instance.Queue( finalString, TorchTitleMessage.BackColor.e_Red, 1.0f );		
	}
}
