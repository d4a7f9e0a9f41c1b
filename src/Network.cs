/*
 * Holds the Network singleton's core state: the socket, serializer and send stream, the room
 * context, the server list and the conversion between wire positions and floats. Awake registers
 * the instance, keeps it across scene loads and reads the server table from a CSV asset.
 * RoomContext separates the login identity from per-room data: Clear resets both, ClearRoom resets
 * only the room, and ResetRoom only the state and ready flags.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public partial class Network : MonoBehaviour {
	#region Singleton	
	private static Network _instance = null;

	public static Network Instance
	{
		get
		{
			// Falls back to a scene search when Awake has not run yet, and returns null when no
			// Network exists.
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(Network)) as Network;
			}

			return _instance;
		}

	}
	#endregion

	#region Inner Class
	public class ServerInfo
	{
		public enum Location
		{
			e_Asia	=	0,
			e_NorthAmeria,
			e_Europe,
			e_Korea
		}

		public Location _locCode;
		public string _serverName;
		public string _serverIp;
	}

	public class RoomContext
	{
		public uint usn_;
		/// <summary>
		/// Zero means the login server has not answered yet, and LoginAns branches on this value.
		/// </summary>
		public ulong key_;
		public uint objectId_;
		public uint roomNo_;
		public string id_;
		public uint hostObjectId_;
		public obritia.Game.RoomState state_;
		public List<obritia.Game.CharacterTotalInfo> players_ = new List<obritia.Game.CharacterTotalInfo>();
		public List<obritia.Game.DeathMatchRecord> deathMatchRecs_ = new List<obritia.Game.DeathMatchRecord>();
		
		/// <summary>
		/// Linear search by object id; returns null when no player matches.
		/// </summary>
		public obritia.Game.CharacterTotalInfo GetPlayer(uint objectId)
		{
			foreach (var p in players_)
			{
				if (p.instanceInfo.objectId == objectId)
				{
					return p;
				}
			}

			return null;
		}

		/// <summary>
		/// Removes the first matching player and the first matching deathmatch record. The break
		/// after each Remove prevents the enumerator from throwing on a modified list, and the
		/// return value reflects only the player list.
		/// </summary>
		public bool RemovePlayer(uint objectId)
		{
			bool found = false;
			foreach (var p in players_)
			{
				if (p.instanceInfo.objectId == objectId)
				{
					players_.Remove(p);
					found = true;
					break;
				}
			}
			
			foreach( var rec in deathMatchRecs_	)
			{
				if( rec.objectId == objectId )
				{
					deathMatchRecs_.Remove(rec);
					break;
				}
			}

			return found;
		}

		public void Clear()
		{
			usn_ = 0;
			key_ = 0;
			id_ = string.Empty;
			state_ = obritia.Game.RoomState.RS_Wait;
			ClearRoom();
		}

		public void ClearRoom()
		{
			// The chat notice is posted only when a room was actually joined.
			if( 0 < roomNo_ )
			{
				MessageManager.Instance().Message("Chat", TorchStringTable.Instance.GetString("notice_global_chat") );
			}
			
			objectId_ = 0;
			roomNo_ = 0;
			hostObjectId_ = 0;
			state_ = obritia.Game.RoomState.RS_Wait;
			players_.Clear();
			deathMatchRecs_.Clear();
		}
		
		public void ResetRoom()
		{
			state_ = obritia.Game.RoomState.RS_Wait;
			
			foreach( var p in players_ )
			{
				p.ready = false;
			}
		}
	}
	#endregion
	
	private bool isConnecting_ = false;
	private bool _gracefulClose = false;
	private SEPNetClient sock = new SEPNetClient();
	private byte[] recvBuffer = new byte[1024];
	private AutoResetEvent asyncConnectEvent_ = new AutoResetEvent(false);
	private NetDispatcher dispatcher_ = new NetDispatcher();
	private MessageSerializer serializer_ = new MessageSerializer();
	private MemoryStream sendStream_ = new MemoryStream();
	public bool _syncTest = false;
	public bool _offlineMode = true;

	public List<ServerInfo> _serverList = new List<ServerInfo>();
	public RoomContext _roomContext = new RoomContext();
	public TextAsset _assetServerList = null;
	public string _gameServerIp;
	public ushort _gameServerPort;

	public SEPNetClient GetSocket()
	{
		return sock;
	}

	private void Serialize(object req)
	{
		// Writing restarts at position 0, so the message ends at Position, which can be less than
		// the stream's Length.
		sendStream_.Position = 0;
		serializer_.Serialize(sendStream_, req);
	}

	private T Deserialize<T>(MemoryStream s) where T : class
	{
		return serializer_.Deserialize(s, null, typeof(T)) as T;
	}
	
	// position ratio multi 10
	public static int posTo(float p)
	{
		// Converts a float to tenths, truncating toward zero, so 3.14 becomes 31.
		return (int)(p * 10f);
	}

	public static float posTo(int p)
	{
		// 31 becomes 3.1.
		return p / 10f;
	}
	
	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(this);
		
		PridaRix.CSVTableReader reader = new PridaRix.CSVTableReader(_assetServerList.text);
		
		System.Collections.Generic.List<System.Collections.Generic.List<object>> serverTable = reader.GetTable( "ServerTable" );
		foreach( System.Collections.Generic.List<object> row in serverTable )
		{
			ServerInfo info = new ServerInfo();

			// Column 0 holds the location code as an integer, column 1 the name and column 2 the
			// IP; int.Parse throws on a non-numeric code.
			info._locCode					=	(ServerInfo.Location)(int.Parse(string.Format("{0}", row[0])));
			info._serverName				=	string.Format("{0}", row[1]);
			info._serverIp					=	string.Format("{0}", row[2]);

			_serverList.Add( info );
		}
	}

	/// <summary>
	/// These callbacks are invoked by the matching answer handlers; while one is null, its answer
	/// is dropped.
	/// </summary>
	private Network.OnGetRoomList roomListCallback_ = null;
	private Network.OnGetRankRange rankRangeCallback_ = null;
	private Network.OnGetRankList rankListCallback_ = null;
}
