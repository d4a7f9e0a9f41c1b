using UnityEngine;
using System.Collections;
using PridaRix;

/// <summary>
/// The "login" menu in front of the tower and deathmatch. It asks for a server when none is set,
/// logs in to the login server and then to the game server it names, and replaces itself with the
/// tower or room list menu, so Back from there skips it.
/// </summary>
public class LoginMenuController : MonoBehaviour
{
	public ServerSelectMenuController _serverSelect;
	public ConnectingDialog _connectingDialog;
	const ushort LoginServerPort = 9990;
	
	void Start()
	{
		_connectingDialog.gameObject.SetActiveRecursively(false);
		_serverSelect.gameObject.SetActiveRecursively(false);
		
		if (null == Network.Instance.GetServerInfo())
		{
			_serverSelect.Show(OnSetServer);
		}
		else
		{
			OnSetServer();
		}
	}
	
	void OnSetServer()
	{
		StartCoroutine("Process_Login");
	}
	
	/// <summary>
	/// Each wait gives up after 5 seconds. A socket closed while waiting for an answer means the
	/// login answer was an error, which Network already shows.
	/// </summary>
	IEnumerator Process_Login()
	{
		_connectingDialog.gameObject.SetActiveRecursively(true);
		
		JDConfig.Instance._id = JDGameData.GetUUID();
		Network.Instance.AsyncConnectLoginServer(Network.Instance.GetServerInfo()._serverIp, LoginServerPort);
		
		int count = 0;
		while (false == Network.Instance.GetSocket().IsConnected())
		{
			yield return new WaitForSeconds(0.1f);
			if (++count > 50)
			{
				showConnectFail();
				yield break;
			}
		}
		
		Network.Instance.SendLoginToLoginServer(JDConfig.Instance._id, string.Empty, JDGameData.GetUUID());
		
		count = 0;
		while (false == Network.Instance.IsLogined())
		{
			yield return new WaitForSeconds(0.1f);
			if (false == Network.Instance.GetSocket().IsConnected())
			{
				MenuManager.Instance.MenuBack();
				yield break;
			}
			if (++count > 50)
			{
				showConnectFail();
				yield break;
			}
		}
		
		// The login server connection was opened without a close handler, so closing it does not
		// switch to offline play.
		Network.Instance.GetSocket().Close();
		
		count = 0;
		if (false == Network.Instance.AsyncConnectGameServer())
		{
			showConnectFail();
			yield break;
		}
		while (false == Network.Instance.GetSocket().IsConnected())
		{
			yield return new WaitForSeconds(0.1f);
			if (++count > 50)
			{
				showConnectFail();
				yield break;
			}
		}
		
		Network.Instance.SendLoginToGameServer();
		
		// Only the game server's answer sets usn_.
		count = 0;
		while (0 == Network.Instance._roomContext.usn_)
		{
			yield return new WaitForSeconds(0.1f);
			if (false == Network.Instance.GetSocket().IsConnected())
			{
				MenuManager.Instance.MenuBack();
				yield break;
			}
			if (++count > 50)
			{
				showConnectFail();
				yield break;
			}
		}
		
		_connectingDialog.gameObject.SetActiveRecursively(false);
		
		if (JDConfig.Instance.IsUnlimitTower())
		{
			MenuManager.Instance.ChangeMenu("unlimitedtower", false);
		}
		else
		{
			MenuManager.Instance.ChangeMenu("roomlist", false);
		}
	}
	
	void showConnectFail()
	{
		_connectingDialog.gameObject.SetActiveRecursively(false);
		Network.Instance.GracefulClose();
		
		ModalDialogController dialog = UIRootController.CreateSimpleModalDialog(null, 2f);
		dialog._btnBackground.Text = TorchStringTable.Instance.GetString("error");
		dialog._textMessage.Text = TorchStringTable.Instance.GetString("connect_fail");
		dialog._btnOK.Text = TorchStringTable.Instance.GetString("ok");
		dialog._flag = ModalDialogController.MB_OK;
		dialog._callbackOK = OnConnectFailOK;
		dialog.Show(true);
	}
	
	void OnConnectFailOK(ModalDialogController dialog)
	{
		MenuManager.Instance.MenuBack();
	}
}
