/*
 * Shows the tower result menu when triggered. It stops the time-attack timer, and unless the local
 * player's death is reserved, it creates the result menu prefab under the first UI camera after
 * one second. The prefab is loaded once in Start and cached in a static field for all instances.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------------------------------------------------
public class TowerResultNotifier : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////////
	//private field	
	private static GameObject _uiResultMenuPrefab = null;

	/////////////////////////////////////////////////////////////////////////////
	//private unity3d message handler
	void Start()
	{
		if( null == _uiResultMenuPrefab ) {
			_uiResultMenuPrefab = Resources.Load("UI_TowerResultMenu") as GameObject;
		}
	}		

	/////////////////////////////////////////////////////////////////////////////
	//public methods
	public void OnTriggered(System.Object triggerObject)
	{			
		// 플레이어가 죽은 상태에서 결과창이 떠서 당황하는 버그를 예방하기 위해 딜레이를 둔다.
		TimeAttackContext.Instance.StopTimer();
		
		TorchPCLocalController pcController = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
	
		// While a death is reserved no menu appears, and the timer stays stopped.
		if( null != pcController && pcController.IsDeadReserved())
		{
			return ;
		}
	
		StartCoroutine("Process_PopupResult");
	}

	IEnumerator Process_PopupResult()
	{
		yield return new WaitForSeconds(1.0f);
		
		GameObject resultMenu = ( Instantiate(_uiResultMenuPrefab) ) as GameObject;
		// Parented to the first UI camera, with local position and rotation reset so the menu sits
		// at the camera's origin.
		resultMenu.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
		resultMenu.transform.localPosition = Vector3.zero;
		resultMenu.transform.localRotation = Quaternion.identity;	
	}	
}
