using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using PridaRix;
using obritia.Game;

// Network and ShopClient as the game calls them, against the stand-in servers started here. The
// objects these tests add to the world are destroyed afterwards; ones another test left are used.
public class NetworkGameTests : IDisposable
{
	Servers.StandInServers _servers;
	List<GameObject> _created = new List<GameObject>();

	public NetworkGameTests()
	{
		Servers.Settings s = new Servers.Settings();
		s.loginPort = s.gamePort = s.udpPort = s.shopPort = 0;
		s.seed = 1;
		_servers = Servers.StandInServers.Start(s);

		Need<RalratiaManager>();
		Need<JDConfig>();
		// Need returns null only when it made the string table itself. So data loading and the
		// "tester" character happen once per fresh world, not again after an earlier test.
		if (null == Need<TorchStringTable>())
		{
			JDGameData.GetInstallId();
			JDGameData.LoadGameData();
			JDGameData.ResetGameData();
			JDGameData.CreateChar(1, TorchItemDef.CharClass.Assassin, "tester");
			JDGameData.SelectChar(1);
		}
		JDGameData.Settings_Server = 0;
		Need<Network>(n => n._assetServerList = new TextAsset { text = DataFile("ServerList.txt") });
		Need<IAPManager>();
		Need<MessageManager>(mm => mm._textMessages = mm.gameObject.AddComponent<SpriteText>());
		if (null == Need<UIManager>())
		{
			UIManager.instance.uiCameras = new EZCameraSettings[] { new EZCameraSettings() };
			UIManager.instance.uiCameras[0].camera = new GameObject("UICamera").AddComponent<Camera>();
			_created.Add(UIManager.instance.uiCameras[0].camera.gameObject);
		}
		Need<ShopClient>(c =>
		{
			c._assetShopProductTable = new TextAsset { text = DataFile("ShopProductTable.txt") };
			// a free port rather than the fixed 9995 another run on this machine may hold; a
			// ShopClient another test left serves as it is
			typeof(ShopClient).GetField("port_", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, (ushort)_servers.ShopPort);
		});
		// One frame runs before any test, so components made above get their first frame before a
		// request is sent.
		UnityHost.RunFrames(1);
	}

	public void Dispose()
	{
		Network.Instance.GracefulClose();
		foreach (GameObject o in _created)
		{
			UnityEngine.Object.Destroy(o);
		}
		// Unity's Destroy takes effect at the end of a frame, so a frame is run before the servers
		// stop.
		UnityHost.RunFrames(1);
		_servers.Stop();
	}

	/// <summary>
	/// Walks up from the test output folder until it reaches the folder holding PridaRix.csproj,
	/// then reads the file from its data folder.
	/// </summary>
	static string DataFile(string name)
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "PridaRix.csproj")))
		{
			dir = Path.GetDirectoryName(dir);
		}
		return File.ReadAllText(Path.Combine(dir, "data", name));
	}

	// The world's T, made (inspector fields set before Awake, as a scene does) when there is none;
	// returns null when it was made here.
	T Need<T>(Action<T> setup = null) where T : Component
	{
		T found = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
		if (null != found)
		{
			return found;
		}
		GameObject o = new GameObject(typeof(T).Name);
		// The component is added while its object is inactive, so its Awake waits until setup has
		// filled the inspector fields, as a loaded scene would do.
		o.active = false;
		T c = o.AddComponent<T>();
		if (null != setup)
		{
			setup(c);
		}
		o.active = true;
		_created.Add(o);
		return null;
	}

	/// <summary>
	/// Gives up after 500 rounds of one frame plus a 10 ms sleep, at least 5 s in all. The final
	/// assert turns a missed answer into a failure instead of a hang.
	/// </summary>
	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			UnityHost.RunFrames(1);
			Thread.Sleep(10);
		}
		Assert.True(done());
	}

	[Fact]
	public void LoginToTheGameServerAndEnterARoom()
	{
		Network net = Network.Instance;
		net.AsyncConnectLoginServer("127.0.0.1", (ushort)_servers.LoginPort);
		RunUntil(() => net.GetSocket().IsConnected());
		Assert.True(net.SendLoginToLoginServer("tester", "pw", JDGameData.GetUUID()));
		RunUntil(() => net._roomContext.key_ > 0);
		Assert.Equal("127.0.0.1", net._gameServerIp);

		// The login-server connection is closed before AsyncConnectGameServer dials the game
		// server whose address the login answer gave.
		net.GetSocket().Close();
		Assert.True(net.AsyncConnectGameServer());
		RunUntil(() => net.GetSocket().IsConnected());
		Assert.True(net.SendLoginToGameServer());
		RunUntil(() => net._roomContext.usn_ > 0);

		// the room list menu, whose answer handler places the local PC and opens the lobby
		GameObject menus = new GameObject("MenuManager");
		_created.Add(menus);
		menus.active = false;
		MenuManager m = menus.AddComponent<MenuManager>();
		m._menus = new MenuManager.MenuContext[2];
		string[] names = { "roomlist", "lobby" };
		for (int i = 0; i < 2; i++)
		{
			m._menus[i] = new MenuManager.MenuContext();
			m._menus[i]._menuName = names[i];
			m._menus[i]._prefab = UnityHost.BuildAsset(() => new GameObject(names[i]));
		}
		m._backButton = new GameObject("_backButton");
		m._backButton.transform.parent = menus.transform;
		GameObject notice = new GameObject("UI_NoticeMessage");
		notice.transform.parent = menus.transform;
		m.enabled = false;
		menus.active = true;
		m.ChangeMenu("roomlist");
		GameObject pc = new GameObject("pc");
		_created.Add(pc);
		pc.active = false;
		pc.AddComponent<TorchPCLocalController>();
		// The room answer's handler needs a local PC, so ObjectManager's private field is pointed
		// at this one. It is cleared after the lobby opens, before Dispose destroys the object.
		FieldInfo localPC = typeof(ObjectManager).GetField("_localPC", BindingFlags.NonPublic | BindingFlags.Instance);
		localPC.SetValue(ObjectManager.Instance, pc.transform);

		Assert.True(net.SendEnterRoomReq(0, false, RoomType.DeathMatch, 2, 3, 10));
		RunUntil(() => m.IsInNetworkLobbyMenu());
		localPC.SetValue(ObjectManager.Instance, null);
		// the answer's UDP port is registered over UDP
		FieldInfo udp = typeof(Network).GetField("_udpConnected", BindingFlags.NonPublic | BindingFlags.Instance);
		// The lobby can open before the UDP registration finishes, so this waits on the private
		// flag separately.
		RunUntil(() => (bool)udp.GetValue(net));

		Assert.NotEqual(0u, net._roomContext.roomNo_);
		// With a single player in the room, that player must be this client: its object id is both
		// the context's own id and the host id.
		CharacterTotalInfo me = Assert.Single(net._roomContext.players_);
		Assert.Equal(net._roomContext.objectId_, me.instanceInfo.objectId);
		Assert.Equal(me.instanceInfo.objectId, net._roomContext.hostObjectId_);
		Assert.Equal("tester", me.simpleInfo.name);
	}

	[Fact]
	public void ARefusedLoginShowsItsReasonAndClosesTheSocket()
	{
		// The modal dialog is built from scratch: each public field whose type is a Component gets
		// its own child object of that type. This gives _textMessage something to hold the refusal
		// text.
		UnityHost.RegisterResource("Dialog_SimpleModal", () =>
		{
			GameObject o = new GameObject("Dialog_SimpleModal");
			ModalDialogController d = o.AddComponent<ModalDialogController>();
			foreach (FieldInfo f in typeof(ModalDialogController).GetFields())
			{
				if (typeof(Component).IsAssignableFrom(f.FieldType))
				{
					GameObject part = new GameObject(f.Name);
					part.transform.parent = o.transform;
					f.SetValue(d, part.AddComponent(f.FieldType));
				}
			}
			return o;
		});
		Network net = Network.Instance;
		net.AsyncConnectLoginServer("127.0.0.1", (ushort)_servers.LoginPort);
		RunUntil(() => net.GetSocket().IsConnected());
		// the stand-in login server refuses a login without an id
		Assert.True(net.SendLoginToLoginServer("", "pw", JDGameData.GetUUID()));
		RunUntil(() => !net.GetSocket().IsConnected());

		Assert.Equal(0ul, net._roomContext.key_);
		string reason = TorchStringTable.Instance.GetString("InvalidClient");
		// The dialog is found by its text, not by position, because dialogs left by other tests
		// may also be present. It is destroyed at once so later tests do not find it.
		UnityEngine.Object dialog = Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(ModalDialogController)),
			d => reason == ((ModalDialogController)d)._textMessage.Text);
		Assert.NotNull(dialog);
		UnityEngine.Object.Destroy(((ModalDialogController)dialog).gameObject);
	}
}
