/*
 * Shows the server notice list at most once per run. ShowNotice activates the dialog and starts a
 * coroutine that polls the shop client for notices, numbers them and presents the dialog modally
 * with a scale-in animation. The back button closes it through the top-most control hook.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameNoticeDialog : MonoBehaviour
{
	public SpriteText	_title;
	public UIButton		_btnClose;

	public SpriteText	_textMessage;

	public UIButton		_btnBackground;
	
	/// <summary>
	/// Static, so it is shared by all instances. It is set only after notices are actually shown,
	/// so a missing or empty list lets a later call try again.
	/// </summary>
	private static bool _showed = false;
	
	void Awake ()
	{
		_title.Text = TorchStringTable.Instance.GetString("game_notice");
		_textMessage.Text = string.Empty;
	}
	
	public void ShowNotice ()
	{
		if (_showed)
			return;
		
		gameObject.active = true;
		StartCoroutine("Process_ShowNotice");
	}
	
	IEnumerator Process_ShowNotice()
	{
		List<string> notices = null;
		
		// Polls up to ten times at 0.1 s intervals, so it waits about one second at most.
		for (int i = 0; i < 10; ++i)
		{
			yield return new WaitForSeconds(0.1f);
			
			notices = ShopClient.Instance.GetNotices();
			if (notices != null)
				break;
		}
		
		if (notices == null || notices.Count == 0)
			yield break;
		
		_textMessage.Text = string.Empty;
		
		int count = 1;
		foreach (var notice in notices)
		{
			// Turns literal backslash-n sequences into real line breaks.
			string newNotice = notice.Replace("\\n", "\n");
			
			// Numbers each notice from 1 and separates entries with a blank line.
			_textMessage.Text += count.ToString() + ". ";
			_textMessage.Text += newNotice + "\n\n";
			
			count++;
		}
		
		UIRootController.ShowLikeModal(transform, true);
		
		AnimateScale.Do(_btnBackground.gameObject,
			EZAnimation.ANIM_MODE.FromTo,
			0.001f * Vector3.one, 
			Vector3.one,
			new EZAnimation.Interpolator(EZAnimation.cubicOut),
			0.5f, 0f, null, null);
		
		_showed = true;
		
		UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
	}
	
	void OnClickBackButton (Transform topMostCtrl)
	{
		if (transform == topMostCtrl)
		{
			OnBtnClose();
		}
	}
	
	void OnBtnClose ()
	{
		UIRootController.ShowLikeModal(transform, false);
		UIManager.instance.RemoveTopMostCtrl(transform);
	}
}
