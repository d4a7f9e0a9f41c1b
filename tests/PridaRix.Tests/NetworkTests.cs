using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using obritia.Game;
using obritia.Login;
using obritia.Shop;
using Xunit;
using MessageType = obritia.MessageId.MessageId;

// Against the stand-in servers (stubs/Servers), started here on free ports of 127.0.0.1.
public class NetworkTests : IDisposable
{
	readonly Servers.StandInServers _servers;
	readonly MessageSerializer _serializer = new MessageSerializer();

	public NetworkTests()
	{
		Servers.Settings s = new Servers.Settings();
		s.loginPort = s.gamePort = s.udpPort = s.shopPort = 0;
		s.seed = 1;
		_servers = Servers.StandInServers.Start(s);
	}

	public void Dispose()
	{
		_servers.Stop();
	}

	SEPNetClient Connect(int port)
	{
		SEPNetClient sock = new SEPNetClient();
		AutoResetEvent connected = new AutoResetEvent(false);
		Assert.True(sock.AsyncConnect("127.0.0.1", (ushort)port, e => connected.Set(), null));
		Assert.True(connected.WaitOne(5000));
		Assert.True(sock.IsConnected());
		return sock;
	}

	bool Send(SEPNetClient sock, ushort id, uint room, object msg, bool udp = false)
	{
		MemoryStream s = new MemoryStream();
		_serializer.Serialize(s, msg);
		return sock.SendPacket(id, room, s.GetBuffer(), (ushort)s.Position, udp);
	}

	T Recv<T>(SEPNetClient sock, ushort id) where T : class
	{
		Stopwatch w = Stopwatch.StartNew();
		while (w.ElapsedMilliseconds < 5000)
		{
			ushort got = 0;
			MemoryStream s = sock.RecvPacket(ref got);
			if (null == s)
			{
				Thread.Sleep(10);
			}
			else if (got == id)
			{
				s.Position = 0;
				return _serializer.Deserialize(s, null, typeof(T)) as T;
			}
		}
		throw new TimeoutException("no message " + id);
	}

	[Fact]
	public void LoginToTheGameServerAndEnterARoom()
	{
		SEPNetClient sock = Connect(_servers.LoginPort);
		LoginReq login = new LoginReq();
		login.id = "tester";
		Assert.True(Send(sock, (ushort)MessageType.LoginReq, 0, login));
		LoginAns ans = Recv<LoginAns>(sock, (ushort)MessageType.LoginAns);
		Assert.Equal(LoginAns.Error.NoErr, ans.errorCode);
		sock.Close();

		sock = Connect((int)ans.serverList.servers[0].port);
		LoginByKeyReq byKey = new LoginByKeyReq();
		byKey.id = "tester";
		byKey.key = ans.key;
		Send(sock, (ushort)MessageType.LoginByKeyReq, 0, byKey);
		uint usn = Recv<LoginAns>(sock, (ushort)MessageType.LoginAns).usn;
		Assert.NotEqual(0u, usn);

		EnterRoomReq enter = new EnterRoomReq();
		enter.usn = usn;
		enter.type = RoomType.DeathMatch;
		enter.playerCount = 2;
		enter.charInfo = new CharacterTotalInfo();
		enter.charInfo.simpleInfo = new CharacterSimpleInfo();
		enter.charInfo.simpleInfo.name = "hero";
		enter.charInfo.instanceInfo = new CharacterInstanceInfo();
		enter.charInfo.instanceInfo.curHp = 100;
		enter.charInfo.instanceInfo.move = new MoveCommand();
		Send(sock, (ushort)MessageType.EnterRoomReq, 0, enter);
		EnterRoomAns room = Recv<EnterRoomAns>(sock, (ushort)MessageType.EnterRoomAns);
		Assert.Equal(0, (int)room.errorCode);
		Assert.NotEqual(0u, room.roomNo);
		CharacterTotalInfo me = Assert.Single(room.players);
		Assert.Equal(usn, me.simpleInfo.usn);
		Assert.Equal(me.instanceInfo.objectId, room.hostObjectId);

		Assert.True(sock.ConnectUDP((ushort)room.udpPort));
		RegisterUDPReq udp = new RegisterUDPReq();
		udp.usn = usn;
		udp.roomNo = room.roomNo;
		Assert.True(Send(sock, (ushort)MessageType.RegisterUDPReq, room.roomNo, udp, true));
		Assert.Equal(usn, Recv<RegisterUDPAns>(sock, (ushort)MessageType.RegisterUDPAns).usn);
		sock.Close();
		Assert.False(Send(sock, (ushort)MessageType.KeepAliveReq, 0, new KeepAliveReq()));
	}

	[Fact]
	public void ShopLoginGivesAChatRoomAndAnEnchantIsAnswered()
	{
		SEPNetClient sock = Connect(_servers.ShopPort);
		ShopLoginReq login = new ShopLoginReq();
		login.udid = "device-1";
		login.charName = "hero";
		Send(sock, (ushort)MSG.SHOP_LOGIN_REQ, 0, login);
		ShopLoginAns ans = Recv<ShopLoginAns>(sock, (ushort)MSG.SHOP_LOGIN_ANS);
		Assert.NotEqual(0u, ans.chatRoomNo);
		Assert.Contains("hero", Assert.Single(ans.notice));

		EnchantItemReq req = new EnchantItemReq();
		req.itemType = 100;
		req.enchantLevel = 0;
		req.minVal = 10;
		req.maxVal = 15;
		Send(sock, (ushort)MSG.ENCHANT_ITEM_REQ, 0, req);
		EnchantItemAns enchant = Recv<EnchantItemAns>(sock, (ushort)MSG.ENCHANT_ITEM_ANS);
		Assert.Equal(EnchantItemAns.Error.E_OK, enchant.errorCode);
		Assert.Equal(1u, enchant.enchantLevel);
		sock.Close();
	}
}
