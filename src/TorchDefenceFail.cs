/*
 * When triggered, deactivates the game objects of every TorchTrigger found, then of every
 * ActivateTrigger returned by a second scene search, which shuts down the level's trigger objects.
 */
using System;
using UnityEngine;


//-----------------------------------------------------------------------------
public class TorchDefenceFail : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////////
	//public methods
	public void OnTriggered(System.Object triggerObject)
	{
		// find all TorchTrigger 
		UnityEngine.Object[] triggerObjs = UnityEngine.Object.FindObjectsOfType(typeof(TorchTrigger));
		if(null != triggerObjs){
			foreach(UnityEngine.Object rawObject in triggerObjs){
				TorchTrigger triggerObj = rawObject as TorchTrigger;
				triggerObj.gameObject.active = false;
			}
		}
		
		// A separate search is needed because ActivateTrigger components are looked up by their
		// own type.
		triggerObjs = UnityEngine.Object.FindSceneObjectsOfType(typeof(ActivateTrigger));
		if(null != triggerObjs){
			foreach(UnityEngine.Object rawObject in triggerObjs){
				ActivateTrigger triggerObj = rawObject as ActivateTrigger;
				triggerObj.gameObject.active = false;
			}
		}
	}
}
