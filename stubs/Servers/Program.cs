// Stands in for the game's login/game server and shop server (not part of this tree): one plain
// program on 127.0.0.1 speaking the game's framing (SEPNetClient) and protocol classes.
// Every answer is computed from the requests; purchase verification always refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Servers
{
	public class Settings
	{
		public string host = "127.0.0.1";
		public int loginPort = 9990;
		public int gamePort = 9991;
		public int udpPort = 9992;
		public int shopPort = 9995;
		public string productTable = Path.Combine(AppContext.BaseDirectory, "ShopProductTable.txt");
		public int seed = Environment.TickCount;
		public int rankPeriod = 7 * 24 * 3600;

		public static Settings Parse(string[] args)
		{
			Settings s = new Settings();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				string v = args[i + 1];
				switch (args[i])
				{
					case "--host": s.host = v; break;
					case "--login-port": s.loginPort = int.Parse(v); break;
					case "--game-port": s.gamePort = int.Parse(v); break;
					case "--udp-port": s.udpPort = int.Parse(v); break;
					case "--shop-port": s.shopPort = int.Parse(v); break;
					case "--products": s.productTable = v; break;
					case "--seed": s.seed = int.Parse(v); break;
					case "--rank-period": s.rankPeriod = int.Parse(v); break;
					default: throw new ArgumentException("unknown setting " + args[i]);
				}
			}
			return s;
		}
	}

	public static class Program
	{
		public static void Main(string[] args)
		{
			Settings s = Settings.Parse(args);
			StandInServers servers = StandInServers.Start(s);
			Console.WriteLine("stand-in servers on {0}: login {1}, game {2} (udp {3}), shop {4}. Ctrl+C stops.",
				s.host, servers.LoginPort, servers.GamePort, servers.UdpPort, servers.ShopPort);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	public class StandInServers
	{
		private GameServer _game;
		private ShopServer _shop;
		private List<Listener> _listeners = new List<Listener>();

		public int LoginPort { get { return _listeners[0].Port; } }
		public int GamePort { get { return _listeners[1].Port; } }
		public int ShopPort { get { return _listeners[2].Port; } }
		public int UdpPort { get { return _game.UdpPort; } }
		public int DailyReports { get { return _shop.dailyReports; } }

		// Ports of 0 take free ones; the actual ports are in the properties above.
		public static StandInServers Start(Settings s)
		{
			StandInServers servers = new StandInServers();
			servers._game = new GameServer(s);
			servers._shop = new ShopServer(s);
			IPAddress address = IPAddress.Parse(s.host);
			servers._listeners.Add(new Listener(address, s.loginPort, servers._game));
			servers._listeners.Add(new Listener(address, s.gamePort, servers._game));
			servers._listeners.Add(new Listener(address, s.shopPort, servers._shop));
			servers._game.GamePort = servers.GamePort;
			return servers;
		}

		public void Stop()
		{
			foreach (Listener l in _listeners)
			{
				l.Stop();
			}
			_game.Stop();
		}
	}

	// One client connection: the game's 8 byte header (length u16, message id u16, room u32) then
	// the protobuf payload.
	public class Conn
	{
		static readonly MessageSerializer _serializer = new MessageSerializer();

		public Socket socket;
		public readonly object sendLock = new object();
		public object session;

		public static byte[] Frame(ushort id, uint room, object msg)
		{
			MemoryStream s = new MemoryStream();
			lock (_serializer)
			{
				_serializer.Serialize(s, msg);
			}
			return Frame(id, room, s.ToArray(), 0);
		}

		public static byte[] Frame(ushort id, uint room, byte[] packet, int payloadOffset)
		{
			int len = packet.Length - payloadOffset;
			byte[] frame = new byte[SEPNetClient.HeaderSize + len];
			BitConverter.GetBytes((ushort)len).CopyTo(frame, 0);
			BitConverter.GetBytes(id).CopyTo(frame, 2);
			BitConverter.GetBytes(room).CopyTo(frame, 4);
			Buffer.BlockCopy(packet, payloadOffset, frame, SEPNetClient.HeaderSize, len);
			return frame;
		}

		public static T Read<T>(byte[] payload)
		{
			lock (_serializer)
			{
				return (T)_serializer.Deserialize(new MemoryStream(payload), null, typeof(T));
			}
		}

		public void Send(byte[] frame)
		{
			lock (sendLock)
			{
				try
				{
					socket.Send(frame);
				}
				catch (SocketException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			}
		}

		public void Send(ushort id, uint room, object msg)
		{
			Send(Frame(id, room, msg));
		}
	}

	public interface IHandler
	{
		void OnPacket(Conn c, ushort id, uint room, byte[] payload);
		void OnClosed(Conn c);
	}

	public class Listener
	{
		private TcpListener _listener;
		private IHandler _handler;

		public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

		public Listener(IPAddress address, int port, IHandler handler)
		{
			_handler = handler;
			_listener = new TcpListener(address, port);
			_listener.Start();
			Thread t = new Thread(Accept);
			t.IsBackground = true;
			t.Start();
		}

		public void Stop()
		{
			_listener.Stop();
		}

		void Accept()
		{
			while (true)
			{
				Socket s;
				try
				{
					s = _listener.AcceptSocket();
				}
				catch (Exception)
				{
					return;
				}
				s.NoDelay = true;
				Conn c = new Conn();
				c.socket = s;
				Thread t = new Thread(() => Receive(c));
				t.IsBackground = true;
				t.Start();
			}
		}

		void Receive(Conn c)
		{
			byte[] header = new byte[SEPNetClient.HeaderSize];
			try
			{
				while (ReadFull(c.socket, header))
				{
					byte[] payload = new byte[BitConverter.ToUInt16(header, 0)];
					if (!ReadFull(c.socket, payload))
					{
						break;
					}
					try
					{
						_handler.OnPacket(c, BitConverter.ToUInt16(header, 2), BitConverter.ToUInt32(header, 4), payload);
					}
					catch (Exception e)
					{
						Console.Error.WriteLine("bad packet {0}: {1}", BitConverter.ToUInt16(header, 2), e.Message);
					}
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			c.socket.Close();
			_handler.OnClosed(c);
		}

		static bool ReadFull(Socket s, byte[] buf)
		{
			int read = 0;
			while (read < buf.Length)
			{
				int n = s.Receive(buf, read, buf.Length - read, SocketFlags.None);
				if (0 == n)
				{
					return false;
				}
				read += n;
			}
			return true;
		}
	}
}
