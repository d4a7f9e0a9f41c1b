/*
 * Chat panel: input commits are rate-limited, echoed to the MessageManager "Chat" channel, and
 * sent through Network when a room is joined (roomNo_ > 0) or through ShopClient otherwise.
 * AddMessage posts incoming lines. While the panel is hidden, it also sets Dirty, lights the chat
 * button's "UI_NewAnim" child and shows a preview on the recent-message button. OnEnable clears
 * that state again.
 */
using UnityEngine;
using System.Collections;

public class ChatController : MonoBehaviour {
	public UITextField _chatInput;
	public UIScrollList _scrollList;
	public SpriteText _chatChannelTitle;
	public UIButton _btnChatting;
	public UIButton _btnRecentChatMessage;
	public float _chatReInputInterval = 3.0f;
	
	private float _lastChatInputTime = 0.0f;
	private bool _dirty = false;

	public bool Dirty {
		get { return _dirty; }
	}
	
	/// <summary>
	/// Looked up on each access rather than cached: through the MenuManager chat dialog if a
	/// MenuManager exists, otherwise through the first UI camera's UIRootController. The result may
	/// be null.
	/// </summary>
	public static ChatController Instance
	{
		get
		{
			ChatController chatControl = null;
			if (null != MenuManager.Instance) {
				chatControl = MenuManager.Instance._chatDialog.GetComponent<ChatController>();
			} else {
				UIRootController root = UIManager.instance.uiCameras[0].camera.transform.GetComponent<UIRootController>();
				if (null != root) {
					chatControl = root._uiChatControl.GetComponent<ChatController>();
				}
			}
			return chatControl;
		}
	}

	// Use this for initialization
	void Start ()
	{
		_chatInput.AddCommitDelegate(new EZKeyboardCommitDelegate(OnKeyBoardCommitted));

		StartCoroutine("Process_CheckRoomChat");
	}

	/// <summary>
	/// Polls every 0.1 s until MessageManager exists, then posts the global-chat notice once if no
	/// room is joined.
	/// </summary>
	IEnumerator Process_CheckRoomChat()
	{
		while (MessageManager.Instance() == null) {
			yield return new WaitForSeconds(0.1f);
		}
		
		if (Network.Instance._roomContext.roomNo_ == 0) {
			MessageManager.Instance().Message("Chat", TorchStringTable.Instance.GetString("notice_global_chat", true));
		}
	}

	/// <summary>
	/// Runs each time the panel opens. It resets the new-message indicator and Dirty, and registers
	/// the panel as top-most so the back button closes it.
	/// </summary>
	void OnEnable()
	{
		if (Network.Instance._roomContext.roomNo_ > 0) {
			_chatChannelTitle.Text = TorchStringTable.Instance.GetString("chat", true) + " (" + TorchStringTable.Instance.GetString("room", true) + ")";
		} else {
			_chatChannelTitle.Text = TorchStringTable.Instance.GetString("chat", true);
		}		

		UIManager.instance.SetTopMostCtrl(this.transform, OnClickBackButton);
		
		Transform anim = UnityUtil.FindChild(_btnChatting.transform, "UI_NewAnim");
		anim.gameObject.SetActiveRecursively(false);		
		_dirty = false;
	}

	void OnKeyBoardCommitted(IKeyFocusable control)
	{
		// A commit within _chatReInputInterval of the last one is refused and also restarts the
		// interval. With 3.0, commits at 10.0 and 11.5 put the next allowed one at 14.5.
		if (Time.time - _lastChatInputTime < _chatReInputInterval) {
			MessageManager.Instance().Message("Chat", TorchStringTable.Instance.GetString("warn_chat_toomany_input", true));
			_lastChatInputTime = Time.time;
			return;
		}
	
		if (control.Content.Length == 0) {
			return;
		}
		
		// Only the local echo is cut to 80 characters, name prefix included; the send calls below
		// receive the full content.
		string messageStr = PridaRix.JDGameData.Name + ": " + control.Content;
		MessageManager.Instance().Message("Chat", messageStr.Substring(0, Mathf.Min(80, messageStr.Length)));
		
		if (Network.Instance._roomContext.roomNo_ > 0) {
			bool result = Network.Instance.SendChatReq(control.Content);
			if (!result) MessageManager.Instance().Message("Error", TorchStringTable.Instance.GetString("chat_send_error", true));
		} else {
			bool result = ShopClient.Instance.SendChatReq(control.Content, false);
			if (!result) MessageManager.Instance().Message("Error", TorchStringTable.Instance.GetString("chat_send_error", true));
		}
		
		_chatInput.Text = string.Empty;
		_lastChatInputTime = Time.time;
	}
	
	public void AddMessage(string id, string message, bool isSystem)
	{
		if (null == MessageManager.Instance()) {
			return;
		}
		
		string messageStr = message;
		if (isSystem) {
			MessageManager.Instance().Message("Chat", message);
		} else {
			messageStr = id + ": " + message;
			MessageManager.Instance().Message("Chat", messageStr);
		}
		
		// The indicator and preview only apply while the panel is hidden, and the preview also
		// needs the chat button to be active.
		if (!gameObject.active) {
			_dirty = true;
			if (_btnChatting.gameObject.active) {
				Transform anim = UnityUtil.FindChild(_btnChatting.transform, "UI_NewAnim");
				anim.gameObject.SetActiveRecursively(true);
				
				_btnRecentChatMessage.gameObject.SetActiveRecursively(true);
				RecentChatMessageController rcmc = _btnRecentChatMessage.transform.GetComponent<RecentChatMessageController>();
				if (null != rcmc) {
					rcmc.Display(messageStr);
				}
			}
		}
	}
		
	public bool IsVisible()
	{
		return gameObject.active;
	}

	void OnClickBackButton(Transform ctrl)
	{
		if (ctrl == this.transform) {
			OnBtnClose();
		}
	}
	
	public void OnBtnClose()
	{
		gameObject.SetActiveRecursively(false);
		UIManager.instance.RemoveTopMostCtrl(this.transform);
	}
}
