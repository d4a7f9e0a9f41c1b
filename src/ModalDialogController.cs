/*
 * Runs a modal dialog with an OK button and an optional Cancel button, chosen by the bits in
 * _flag. Awake records where the two buttons were laid out, sets their labels and deactivates the
 * dialog. Show then makes it modal, lays out the buttons and registers it as the top-most control,
 * so the back key is routed to OnClickBackButton. Either button disables itself, hides the dialog,
 * runs its callback with this dialog and destroys the game object, so each dialog answers once.
 */
using UnityEngine;

public class ModalDialogController : MonoBehaviour
{
	public UIButton _btnBackground	= null;
	public UIButton _btnOK			= null;
	public UIButton _btnCancel		= null;
	public SpriteText _textMessage	= null;
	
	public delegate void OnOK(ModalDialogController dialog);
	public delegate void OnCancel(ModalDialogController dialog);
	
	public OnOK _callbackOK = null;
	public OnCancel _callbackCancel = null;
	/// <summary>
	/// By default both buttons show; callers set MB_OK alone for an OK-only dialog.
	/// </summary>
	public uint _flag = MB_OK|MB_CANCEL;

	/// <summary>
	/// Bits tested against _flag; only MB_CANCEL changes the layout, so any flag without it gets
	/// the single-button layout.
	/// </summary>
	public static uint MB_OK	= 0x01;
	public static uint MB_CANCEL	= 0x02;
	
	public object Data = null;
	
	/// <summary>
	/// Captured in Awake and restored whenever Cancel is shown, because the single-button layout
	/// moves OK to x = 0.
	/// </summary>
	private Vector3 _btnOKPos;
	private Vector3 _btnCancelPos;
	
	void Awake()
	{
		_btnOKPos = _btnOK.transform.localPosition;
		_btnCancelPos = _btnCancel.transform.localPosition;
		_btnOK.Text = TorchStringTable.Instance.GetString ("ok", true);
		_btnCancel.Text = TorchStringTable.Instance.GetString ("cancel", true);
		
		gameObject.SetActiveRecursively (false);
	}
	
	protected void OnEnable()
	{
		ShowButtons();
	}
	
	protected void OnDisable()
	{
	}
	
	protected void ShowButtons()
	{
		// Example: _flag = MB_OK (0x01) gives 0x02 & 0x01 = 0, so OK is centred at x = 0 and
		// Cancel is hidden; MB_OK|MB_CANCEL restores both saved positions.
		if ( (MB_CANCEL & _flag) != 0 )
		{
			_btnOK.transform.localPosition = _btnOKPos;
			_btnCancel.transform.localPosition = _btnCancelPos;
			_btnOK.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			_btnCancel.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			_btnCancel.gameObject.SetActiveRecursively(true);
		}
		else
		{
			Vector3 p = _btnOK.transform.localPosition;
			p.x = 0f;
			_btnOK.transform.localPosition = p;
			_btnOK.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			_btnCancel.gameObject.SetActiveRecursively(false);
		}
	}
	
	void Hide()
	{
		Show (false);
	}
	
	public float Width
	{
		get { return _btnBackground.width; }
		set { _btnBackground.width = value; }
	}
	
	public float FontSize
	{
		get { return _textMessage.characterSize; }
		set { _textMessage.SetCharacterSize(value); }
	}
	
	#region block
	public void Show(bool isShow = true)
	{
		UIRootController.ShowLikeModal(transform, isShow);
		if ( isShow )
		{
			ShowButtons();
			transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
			UIManager.instance.SetTopMostCtrl(transform, OnClickBackButton);
		}
		else
		{
			UIManager.instance.RemoveTopMostCtrl(transform);
		}
	}
	
	protected void OnClickBackButton(Transform topMostCtrl)
	{
		if ( transform == topMostCtrl )
		{
			// The back key acts as Cancel when that button is offered, and as OK otherwise.
			if ( (MB_CANCEL & _flag) != 0 )
				OnBtnCancel();
			else
				OnBtnOK();
		}
	}
	
	protected void OnBtnOK()
	{
		_btnOK.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		Hide();
		// The callback runs after Hide but before Destroy, so it can still read Data and the
		// dialog's fields.
		if ( _callbackOK != null ) _callbackOK(this);
		
		Destroy(this.gameObject);
	}

	void OnBtnCancel()
	{
		_btnCancel.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		Hide();
		if ( _callbackCancel != null ) _callbackCancel(this);
		
		Destroy(this.gameObject);
	}
	#endregion
}
