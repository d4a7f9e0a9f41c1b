/*
 * Deactivates every target object and its children when OnTriggered arrives; a null array does
 * nothing.
 */
using UnityEngine;

public class TorchTriggerDisabler : MonoBehaviour {
	
	public Transform[] _target;
	
	public void OnTriggered(object triggerObject) {
		if(null == _target) {
			return;
		}
		
		foreach(Transform tr in _target) {
			tr.gameObject.SetActiveRecursively(false);
		}
	}
}
