/*
 * Shows queued title banners one at a time. Queue appends to a list that Process_ShowMessage,
 * started in Awake, drains in order. It lazily creates one banner from the "UI_TitleMessage"
 * resource, kept in static fields, then scales it in, holds it, scales it out and waits before the
 * next item. Clear drops pending items and hides the banner, and Show toggles the banner currently
 * on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TorchTitleMessage : MonoBehaviour
{
	class MessageItem
	{
		public string 		title_;
		public BackColor 	bc_;
		public bool			effectAnim_;
		public float 		duration_;
		
		public MessageItem(string title, BackColor bc, float duration, bool effectAnim) 
		{
			title_ = title; 
			bc_ = bc; 
			duration_ = duration;
			effectAnim_ = effectAnim;
		}
	}

	/// <summary>
	/// These values are cast to UIButton.CONTROL_STATE, so each one selects the banner state with
	/// the same number.
	/// </summary>
	public enum BackColor
	{
		e_Blue		= 0,
		e_Red		= 1,
		e_Yellow	= 2,
	};

	private static TorchTitleMessage _instance = null;
	private static GameObject _titlePrefab = null;
	private static GameObject _titleObj = null;
	private static SpriteAnimHandler _anim = null;

	private List<MessageItem> _messages = new List<MessageItem>();
	private bool _isShowing = false;
	private MessageItem _curItem = null;

	/// <summary>
	/// Creates a GameObject with this component when none is found. AddComponent runs Awake, which
	/// assigns _instance and starts the queue coroutine.
	/// </summary>
	public static TorchTitleMessage Instance
	{
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(TorchTitleMessage)) as TorchTitleMessage;

				if (_instance == null) {
					GameObject go = new GameObject();
					go.AddComponent("TorchTitleMessage");
					go.name = "TitleMessageManager";
					_instance = FindObjectOfType(typeof(TorchTitleMessage)) as TorchTitleMessage;
				}
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;

		_titlePrefab = Resources.Load("UI_TitleMessage") as GameObject;

		StartCoroutine("Process_ShowMessage");
	}

	public void Clear()
	{
		StopCoroutine("Process_ShowMessge");
		_isShowing = false;
		_curItem = null;
		_messages.Clear();

		if (null != _titleObj) {
			_titleObj.SetActiveRecursively(false);
		}
		if (null != _anim) {
			_anim.gameObject.SetActiveRecursively(false);
		}
	}

	public void Queue(string title, BackColor bc, float duration = 2.0f, bool effectAnim = false)
	{
		_messages.Add(new MessageItem(title, bc, duration, effectAnim));
	}

	public bool IsShowing() { return _isShowing; }
	/// <summary>
	/// Acts only while an item is on screen, and toggles the effect animation only for items that
	/// requested it.
	/// </summary>
	public void Show(bool isShow) {
		if (null != _curItem) {
			_titleObj.SetActiveRecursively(isShow);
			if (_curItem.effectAnim_ && (null != _anim)) {
				_anim.gameObject.SetActiveRecursively(isShow);
			}
		}
	}

	IEnumerator Process_ShowMessage()
	{
		while  (true) {
			// An empty queue is polled every frame.
			if (_messages.Count == 0) {
				yield return null;
				continue;
			}

			_isShowing = true;
			MessageItem item = _messages[0];
			_curItem = item;
			_messages.RemoveAt(0);

			// Created on first use, parented to the first UI camera at local (0, 160, 2), and
			// reused for every later message.
			if (null == _titleObj) {
				_titleObj = Instantiate(_titlePrefab) as GameObject;

				_titleObj.transform.parent = UIManager.instance.uiCameras[0].camera.transform;
				_titleObj.transform.localPosition = new Vector3(0.0f, 160.0f, 2.0f);
				_titleObj.transform.localRotation = Quaternion.identity;

				Transform animObj = UnityUtil.FindChild(_titleObj.transform, "anim");
				_anim = animObj.GetComponent<SpriteAnimHandler>();
			}
			
			_titleObj.gameObject.SetActiveRecursively(true);

			UIButton btn = _titleObj.GetComponent<UIButton>();
			btn.Text = item.title_;
			btn.SetControlState((UIButton.CONTROL_STATE)item.bc_);
			
			_anim.gameObject.SetActiveRecursively(item.effectAnim_);
			if (item.effectAnim_) {
				_anim.StartAnim(1.6f, false);
			}
			
			// With the default 2.0 s hold, a message occupies about 2.0 + 0.09 + 0.4 = 2.49 s,
			// because the 0.15 s scale-in overlaps the hold.
			AnimateScale.Do(_titleObj, EZAnimation.ANIM_MODE.FromTo, 0.001f * Vector3.one, 1.0f * Vector3.one,
							new EZAnimation.Interpolator(EZAnimation.cubicOut), 0.15f, 0);

			yield return new WaitForSeconds(item.duration_);
			
			AnimateScale.Do(_titleObj, EZAnimation.ANIM_MODE.FromTo, 1.0f * Vector3.one, 0.001f * Vector3.one,
							new EZAnimation.Interpolator(EZAnimation.cubicOut), 0.1f, 0);
			yield return new WaitForSeconds(0.09f);
			_titleObj.gameObject.SetActiveRecursively(false);

			// IsShowing stays true during this gap, so callers see the banner as busy until it
			// ends.
			yield return new WaitForSeconds(0.4f);

			_isShowing = false;
			_curItem = null;
		}
	}


}
