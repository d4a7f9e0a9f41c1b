/*
 * Shows a "connecting to game server" dialog with localized text, whose cancel button closes the
 * network connection and returns to the previous menu.
 */
using UnityEngine;

public class ConnectingDialog : MonoBehaviour
{
	public UIButton _btnBackground;
	public UIButton _btnCancel;
	public SpriteText _textMessage;

	private void 	 OnEnable()
	{
		_btnBackground.Text 		= TorchStringTable.Instance.GetString("connecting");
		_btnCancel.Text				= TorchStringTable.Instance.GetString("cancel");
		_textMessage.Text 			= TorchStringTable.Instance.GetString("gameserver_connecting");
		
		transform.BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
	}
	
	private void 	OnDisable()
	{
	}
	
	
	private void 	OnBtnCancel()
	{
		// The connection is closed before stepping back, so the previous menu is not left with a
		// pending connection.
		Network.Instance.GracefulClose();
		MenuManager.Instance.MenuBack();
	}
}
