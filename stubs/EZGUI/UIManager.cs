// Stands in for EZ GUI's UIManager with the studio's back-key additions: it holds the UI cameras and a stack
// of top-most controls; the back key (Escape) calls the top entry's delegate with its control.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EZCameraSettings
{
	public Camera camera;
}

public class UIManager : MonoBehaviour
{
	public delegate void OnTopMostCtrlChanged(Transform topMostCtrl);

	class TopMostEntry
	{
		public Transform ctrl;
		public OnTopMostCtrlChanged callback;
	}

	// The 3:2 screen the UI was laid out for.
	public static float _defaultAspectRatio = 1.5f;

	static UIManager _instance;

	public EZCameraSettings[] uiCameras;

	readonly List<TopMostEntry> _topMost = new List<TopMostEntry>();

	public static UIManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(UIManager)) as UIManager;
			}
			return _instance;
		}
	}

	public void SetTopMostCtrl(Transform ctrl, OnTopMostCtrlChanged callback)
	{
		TopMostEntry e = new TopMostEntry();
		e.ctrl = ctrl;
		e.callback = callback;
		_topMost.Add(e);
	}

	public void RemoveTopMostCtrl(Transform ctrl)
	{
		if (_topMost.Count > 0 && (object)_topMost[_topMost.Count - 1].ctrl == (object)ctrl)
		{
			_topMost.RemoveAt(_topMost.Count - 1);
		}
	}

	void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}
		// Entries whose control or handler was destroyed without being removed drop out; a control
		// registered as null stays.
		_topMost.RemoveAll(e => Destroyed(e.ctrl) || Destroyed(e.callback.Target as Object));
		if (_topMost.Count > 0)
		{
			TopMostEntry top = _topMost[_topMost.Count - 1];
			top.callback(top.ctrl);
		}
	}

	static bool Destroyed(Object o)
	{
		return (object)o != null && o == null;
	}
}
