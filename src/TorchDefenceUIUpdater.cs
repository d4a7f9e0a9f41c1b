/*
 * Shows a localized notice when triggered. It looks up a string by key, fills up to three
 * placeholders from the serialized arguments, and shows the result for 2 seconds through the root
 * UI controller that Start finds on the first UI camera.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
public class TorchDefenceUIUpdater : MonoBehaviour
{
	/////////////////////////////////////////////////////////////////////////////
	//public field
	public string _stringKey;
	public string[] _arguments;

	/////////////////////////////////////////////////////////////////////////////
	//private field
	protected static UIRootController _uiController = null;

	/////////////////////////////////////////////////////////////////////////////
	//MonoBehaviour messages
	void Start()
	{
		if( null == UIManager.instance ){
			return;
		}

		// Instances that start later skip the camera lookup.
		if( null == _uiController ) 
		{
			Camera	uiCamera = UIManager.instance.uiCameras[0].camera;
			if( null == uiCamera ) {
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
		string argString = TorchStringTable.Instance.GetString(_stringKey);
		string finalString = argString;
		
		// With a null argument array the raw string is shown without formatting.
		if(null != _arguments)
		{
		switch( _arguments.Length )// 뒤에 항목들은 무시된다..
		{			
			case 0:
				finalString = argString;
				break;
			case 1:
				finalString = string.Format(argString, _arguments[0] );
				break;	
			case 2:
				finalString = string.Format(argString, _arguments[0], _arguments[1] );
				break;
			default:
				// With four or more arguments only the first three are used.
				finalString = string.Format(argString, _arguments[0], _arguments[1], _arguments[2] );
				break;
			}
		}
		// Depends on Start having resolved _uiController.
		_uiController.ShowNotice(finalString, 2.0f, false);	
	}
}
