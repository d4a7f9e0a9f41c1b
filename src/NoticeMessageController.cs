/*
 * Shows one transient notice, reachable through the static Instance; it stays opaque for a given
 * time, fades out and then deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class NoticeMessageController : MonoBehaviour 
{
	private UIButton	_btn;
	private SpriteText	_text;
	
	private float		_duration = 0f;
	
	private static NoticeMessageController	_instance = null;
	public static NoticeMessageController Instance
	{
		get	{ return _instance; }
	}
	
	void Awake()
	{
		_instance = this;
		
		_btn = gameObject.GetComponent<UIButton>();
		_text = UnityUtil.FindChild(transform, "control_text").GetComponent<SpriteText>();
		_text.Text = string.Empty;
	}
	
	void Start () 
	{
		gameObject.SetActiveRecursively(false);
	}
	
	void OnEnable()
	{
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Restarting the coroutine lets a new notice replace a running one with a fresh timer.
	/// </summary>
	public void Show(string text, float duration)
	{
		_btn.Text = text;
		_duration = duration;
		
		gameObject.SetActiveRecursively(true);
		StopCoroutine("Process_ShowNotice");
		StartCoroutine("Process_ShowNotice");
	}
	
	/// <summary>
	/// After duration seconds at full opacity, alpha falls linearly over 2 s; with 0.5 s left,
	/// alpha is 0.25. A duration of 0 starts the fade at once.
	/// </summary>
	IEnumerator Process_ShowNotice()
	{
		Color c = new Color(1f, 1f, 1f, 1f);
		_btn.SetColor(c);
		_text.SetColor(c);
		
		yield return new WaitForSeconds(_duration);
		
		float fadeOutDuration = 2.0f;
		while ( fadeOutDuration > 0f )
		{
			yield return null;
			_btn.SetColor(c);
			_text.SetColor(c);
			
			c.a = fadeOutDuration / 2.0f;
			fadeOutDuration -= Time.deltaTime;
		}
		
		gameObject.SetActiveRecursively(false);
	}
}
