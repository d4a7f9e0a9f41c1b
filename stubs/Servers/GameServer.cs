// Stands in for the game's login server and game server (rooms, relays, deathmatch, ranks).
// No table of the project holds these rules, so they are its own: damage per hit (10 a combo step,
// doubled on a critical), a team's BP per point (10) and the tower's bonus BP (a point in 1000).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using obritia.Game;
using obritia.Login;
using MessageType = obritia.MessageId.MessageId;

namespace Servers
{
	public class GameServer : IHandler
	{
		class Player
		{
			public Conn conn;
			public string id;
			public uint usn;
			public Room room;
			public CharacterTotalInfo info;
			public DeathMatchRecord rec;
			public uint maxHp;
			public IPEndPoint udp;
			public bool loaded;
		}

		class Room
		{
			public uint no;
			public RoomType type;
			public uint maxPlayers, timeLimit, goalPoint, hostObjectId, redPoint, bluePoint;
			public RoomState state = RoomState.RS_Wait;
			public DateTime startTime;
			public List<Player> players = new List<Player>();
		}

		// rank tables as the client reads them: 0 tower points, 1 deathmatch points, 2 kills<<32 | ~deaths
		const uint RankTower = 0, RankDeathMatch = 1, RankKillDeath = 2;
		// the rewards the tower (BP) and room list (gems) screens show, by table: by rank up to the
		// last rank tier, then by top percent
		static readonly uint[][] RewardRanks = { new uint[] { 1, 10, 50 }, new uint[] { 1, 2, 3, 4, 5 } };
		static readonly uint[][] RewardByRank = { new uint[] { 100, 60, 40 }, new uint[] { 100, 60, 40, 30, 20 } };
		static readonly uint[][] RewardPercents = { new uint[] { 10, 30, 50, 70, 100 }, new uint[] { 10, 30, 50, 100 } };
		static readonly uint[][] RewardByPercent = { new uint[] { 30, 20, 10, 5, 2 }, new uint[] { 10, 5, 2, 1 } };
		// periods close on Mondays 00:00 UTC when they last a week
		static readonly DateTime PeriodStart = new DateTime(1970, 1, 5, 0, 0, 0, DateTimeKind.Utc);

		private readonly object _lock = new object();
		private Settings _settings;
		private Random _random;
		private Socket _udp;
		private Timer _timer;
		private Dictionary<ulong, string> _keys = new Dictionary<ulong, string>();
		private Dictionary<string, uint> _usns = new Dictionary<string, uint>();
		private List<Player> _players = new List<Player>();
		private Dictionary<uint, Room> _rooms = new Dictionary<uint, Room>();
		private Dictionary<uint, Dictionary<string, ulong>> _ranks = new Dictionary<uint, Dictionary<string, ulong>>();
		private Dictionary<uint, Dictionary<string, RankRangeAns.RankReward>> _rewards = new Dictionary<uint, Dictionary<string, RankRangeAns.RankReward>>();
		private long _period;
		private uint _nextRoomNo = 1, _nextObjectId = 1000;

		public int GamePort;
		public int UdpPort { get { return ((IPEndPoint)_udp.LocalEndPoint).Port; } }

		public GameServer(Settings s)
		{
			_settings = s;
			_random = new Random(s.seed);
			_ranks[RankTower] = new Dictionary<string, ulong>();
			_ranks[RankDeathMatch] = new Dictionary<string, ulong>();
			_ranks[RankKillDeath] = new Dictionary<string, ulong>();
			_rewards[RankTower] = new Dictionary<string, RankRangeAns.RankReward>();
			_rewards[RankDeathMatch] = new Dictionary<string, RankRangeAns.RankReward>();
			_period = Period(DateTime.UtcNow);
			_udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			_udp.Bind(new IPEndPoint(IPAddress.Parse(s.host), s.udpPort));
			Thread t = new Thread(ReceiveUdp);
			t.IsBackground = true;
			t.Start();
			_timer = new Timer(_ => Tick(), null, 1000, 1000);
		}

		public void Stop()
		{
			_timer.Dispose();
			_udp.Close();
		}

		void ReceiveUdp()
		{
			byte[] buf = new byte[SEPNetClient.HeaderSize + ushort.MaxValue];
			while (true)
			{
				EndPoint from = new IPEndPoint(IPAddress.Any, 0);
				int n;
				try
				{
					n = _udp.ReceiveFrom(buf, ref from);
				}
				catch (SocketException)
				{
					continue;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				int len = n < SEPNetClient.HeaderSize ? -1 : BitConverter.ToUInt16(buf, 0);
				if (len < 0 || n - SEPNetClient.HeaderSize < len)
				{
					continue;
				}
				byte[] payload = new byte[len];
				Buffer.BlockCopy(buf, SEPNetClient.HeaderSize, payload, 0, len);
				try
				{
					OnUdpPacket((IPEndPoint)from, BitConverter.ToUInt16(buf, 2), payload);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("bad udp packet: " + e.Message);
				}
			}
		}

		void OnUdpPacket(IPEndPoint from, ushort id, byte[] payload)
		{
			lock (_lock)
			{
				if (id == (ushort)MessageType.RegisterUDPReq)
				{
					RegisterUDPReq req = Conn.Read<RegisterUDPReq>(payload);
					Player p = _players.FirstOrDefault(x => x.usn == req.usn && x.room != null && x.room.no == req.roomNo);
					if (null == p)
					{
						return;
					}
					p.udp = from;
					RegisterUDPAns ans = new RegisterUDPAns();
					ans.usn = p.usn;
					SendUdp(from, (ushort)MessageType.RegisterUDPAns, p.room.no, ans);
					return;
				}

				Player sender = _players.FirstOrDefault(x => from.Equals(x.udp));
				if (null != sender)
				{
					Handle(sender, id, payload, true);
				}
			}
		}

		void SendUdp(IPEndPoint to, ushort id, uint room, object msg)
		{
			try
			{
				_udp.SendTo(Conn.Frame(id, room, msg), to);
			}
			catch (SocketException)
			{
			}
		}

		// UDP to players registered on it when the request came over UDP, TCP otherwise
		void Send(Player p, ushort id, object msg, bool udp = false)
		{
			uint room = null == p.room ? 0 : p.room.no;
			if (udp && null != p.udp)
			{
				SendUdp(p.udp, id, room, msg);
			}
			else
			{
				p.conn.Send(id, room, msg);
			}
		}

		void SendRoom(Room r, Player except, ushort id, object msg, bool udp = false)
		{
			foreach (Player p in r.players)
			{
				if (p != except)
				{
					Send(p, id, msg, udp);
				}
			}
		}

		void RelayRoom(Room r, Player except, ushort id, byte[] payload, bool udp)
		{
			byte[] frame = Conn.Frame(id, r.no, payload, 0);
			foreach (Player p in r.players)
			{
				if (p == except)
				{
					continue;
				}
				if (udp && null != p.udp)
				{
					try
					{
						_udp.SendTo(frame, p.udp);
					}
					catch (SocketException)
					{
					}
				}
				else
				{
					p.conn.Send(frame);
				}
			}
		}

		public void OnPacket(Conn c, ushort id, uint room, byte[] payload)
		{
			lock (_lock)
			{
				Player p = c.session as Player;
				if (null == p)
				{
					p = new Player();
					p.conn = c;
					c.session = p;
					_players.Add(p);
				}
				Handle(p, id, payload, false);
			}
		}

		public void OnClosed(Conn c)
		{
			lock (_lock)
			{
				Player p = c.session as Player;
				if (null != p)
				{
					Leave(p);
					_players.Remove(p);
				}
			}
		}

		void Handle(Player p, ushort id, byte[] payload, bool udp)
		{
			switch ((MessageType)id)
			{
				case MessageType.LoginReq: OnLogin(p, Conn.Read<LoginReq>(payload)); return;
				case MessageType.LoginByKeyReq: OnLoginByKey(p, Conn.Read<LoginByKeyReq>(payload)); return;
				case MessageType.KeepAliveReq: Send(p, id, Conn.Read<KeepAliveReq>(payload), udp); return;
				case MessageType.RoomListReq:
				{
					RoomListAns ans = new RoomListAns();
					ans.totalUserCount = (uint)_players.Count(x => x.usn != 0);
					Send(p, (ushort)MessageType.RoomListAns, ans);
					return;
				}
				case MessageType.EnterRoomReq: OnEnterRoom(p, Conn.Read<EnterRoomReq>(payload)); return;
				case MessageType.TowerResultReq: OnTowerResult(p, Conn.Read<TowerResultReq>(payload)); return;
				case MessageType.RankRangeReq: OnRankRange(p, Conn.Read<RankRangeReq>(payload)); return;
				case MessageType.RankListReq:
				{
					RankListAns ans = new RankListAns();
					foreach (RankListReq.Item item in Conn.Read<RankListReq>(payload).items)
					{
						ans.infos.Add(RankOf(item.rankTable, item.name));
					}
					Send(p, (ushort)MessageType.RankListAns, ans);
					return;
				}
			}

			Room r = p.room;
			if (null == r)
			{
				return;
			}

			switch ((MessageType)id)
			{
				case MessageType.LeaveRoomReq: Leave(p); break;
				case MessageType.SkillReq:
				case MessageType.SkillEndReq:
				case MessageType.RageReq:
				case MessageType.LevelUpReq:
					RelayRoom(r, p, id, payload, udp);
					break;
				case MessageType.ChatReq:
					// the sender's ChatController has shown it already
					RelayRoom(r, p, id, payload, false);
					break;
				case MessageType.ReadyGameReq:
					p.info.ready = Conn.Read<ReadyGameReq>(payload).ready;
					RelayRoom(r, null, id, payload, false);
					break;
				case MessageType.MoveReq:
				{
					MoveReq req = Conn.Read<MoveReq>(payload);
					p.info.instanceInfo.move.curPos = req.curPos;
					p.info.instanceInfo.move.destPos = req.destPos;
					MoveNoti noti = new MoveNoti();
					noti.objectId = req.objectId;
					noti.destPos = req.destPos;
					SendRoom(r, p, (ushort)MessageType.MoveNoti, noti, udp);
					break;
				}
				case MessageType.SyncPosRotReq:
				{
					SyncPosRotReq req = Conn.Read<SyncPosRotReq>(payload);
					p.info.instanceInfo.move.curPos = req.pos;
					p.info.instanceInfo.move.rot_y = req.rot_y;
					SyncPosNoti noti = new SyncPosNoti();
					noti.objectId = req.objectId;
					noti.pos = req.pos;
					noti.rot_y = req.rot_y;
					SendRoom(r, p, (ushort)MessageType.SyncPosNoti, noti, udp);
					break;
				}
				case MessageType.ChangeTeamReq:
				{
					ChangeTeamReq req = Conn.Read<ChangeTeamReq>(payload);
					ChangeTeamAns ans = new ChangeTeamAns();
					ans.success = r.state == RoomState.RS_Wait;
					ans.objectId = p.info.instanceInfo.objectId;
					if (ans.success)
					{
						p.info.redTeam = req.redTeam;
					}
					ans.redTeam = p.info.redTeam;
					SendRoom(r, null, (ushort)MessageType.ChangeTeamAns, ans);
					break;
				}
				case MessageType.StartGameReq: OnStartGame(p, Conn.Read<StartGameReq>(payload), payload); break;
				case MessageType.LoadSceneCompleteReq: OnLoadSceneComplete(p); break;
				case MessageType.HitReq: OnHit(p, Conn.Read<HitReq>(payload), udp); break;
				case MessageType.ResurrectReq:
				{
					ResurrectReq req = Conn.Read<ResurrectReq>(payload);
					Player target = r.players.FirstOrDefault(x => x.info.instanceInfo.objectId == req.targetObjectId);
					if (null == target)
					{
						break;
					}
					target.info.instanceInfo.curHp = target.maxHp;
					ResurrectNoti noti = new ResurrectNoti();
					noti.objectId = req.objectId;
					noti.targetObjectId = req.targetObjectId;
					noti.resultHp = target.maxHp;
					noti.resultMp = target.info.instanceInfo.curMp;
					noti.pos = target.info.instanceInfo.move.curPos;
					noti.rot_y = target.info.instanceInfo.move.rot_y;
					SendRoom(r, null, (ushort)MessageType.ResurrectNoti, noti);
					break;
				}
			}
		}

		void OnLogin(Player p, LoginReq req)
		{
			LoginAns ans = new LoginAns();
			ans.serverList = new ServerListAns();
			if (string.IsNullOrEmpty(req.id))
			{
				ans.errorCode = LoginAns.Error.InvalidClient;
			}
			else
			{
				ulong key = ((ulong)(uint)_random.Next() << 32) | (uint)_random.Next() | 1;
				_keys[key] = req.id;
				ans.key = key;
				ServerItem server = new ServerItem();
				server.ip = _settings.host;
				server.port = (uint)GamePort;
				ans.serverList.servers.Add(server);
			}
			Send(p, (ushort)MessageType.LoginAns, ans);
		}

		void OnLoginByKey(Player p, LoginByKeyReq req)
		{
			LoginAns ans = new LoginAns();
			ans.serverList = new ServerListAns();
			string id;
			if (false == _keys.TryGetValue(req.key, out id) || id != req.id)
			{
				ans.errorCode = LoginAns.Error.InvalidClient;
			}
			else
			{
				uint usn;
				if (false == _usns.TryGetValue(id, out usn))
				{
					usn = (uint)_usns.Count + 1;
					_usns[id] = usn;
				}
				p.id = id;
				p.usn = usn;
				ans.key = req.key;
				ans.usn = usn;
			}
			Send(p, (ushort)MessageType.LoginAns, ans);
		}

		void OnEnterRoom(Player p, EnterRoomReq req)
		{
			Leave(p);

			Room r = null;
			if (0 != p.usn && null != req.charInfo)
			{
				if (req.fastEnter)
				{
					r = _rooms.Values.FirstOrDefault(x => x.type == req.type && x.state == RoomState.RS_Wait && x.players.Count < x.maxPlayers);
				}
				else if (0 == req.roomNo)
				{
					r = new Room();
					r.no = _nextRoomNo++;
					r.type = req.type;
					r.maxPlayers = Math.Max(1u, req.playerCount);
					r.timeLimit = req.timeLimit * 60; // the client sends minutes
					r.goalPoint = req.goalPoint;
					_rooms[r.no] = r;
				}
				else if (_rooms.TryGetValue(req.roomNo, out r) && (r.state != RoomState.RS_Wait || r.players.Count >= r.maxPlayers))
				{
					r = null;
				}
			}

			EnterRoomAns ans = new EnterRoomAns();
			ans.fastEnter = req.fastEnter;
			if (null == r)
			{
				ans.errorCode = (EnterRoomAns.Error)1;
				ans.roomNo = req.roomNo;
				Send(p, (ushort)MessageType.EnterRoomAns, ans);
				return;
			}

			CharacterTotalInfo info = req.charInfo;
			info.simpleInfo.usn = p.usn;
			info.instanceInfo.objectId = _nextObjectId++;
			info.instanceInfo.move.curPos = new Vector();
			info.instanceInfo.move.curPos.x = 20 * r.players.Count;
			info.instanceInfo.move.destPos = info.instanceInfo.move.curPos;
			info.ready = false;
			info.redTeam = r.players.Count(x => x.info.redTeam) * 2 < r.players.Count + 1;
			p.info = info;
			p.maxHp = info.instanceInfo.curHp;
			p.rec = new DeathMatchRecord();
			p.rec.objectId = info.instanceInfo.objectId;
			p.room = r;
			r.players.Add(p);
			if (0 == r.hostObjectId)
			{
				r.hostObjectId = info.instanceInfo.objectId;
			}

			ans.roomNo = r.no;
			ans.hostObjectId = r.hostObjectId;
			ans.roomState = r.state;
			ans.udpPort = (uint)UdpPort;
			foreach (Player x in r.players)
			{
				ans.players.Add(x.info);
				ans.deathMatchRecs.Add(x.rec);
			}
			Send(p, (ushort)MessageType.EnterRoomAns, ans);

			EnterRoomNoti noti = new EnterRoomNoti();
			noti.player = info;
			noti.deathMatchRec = p.rec;
			SendRoom(r, p, (ushort)MessageType.EnterRoomNoti, noti);
		}

		void Leave(Player p)
		{
			Room r = p.room;
			if (null == r)
			{
				return;
			}
			r.players.Remove(p);
			p.room = null;
			p.udp = null;
			if (0 == r.players.Count)
			{
				_rooms.Remove(r.no);
				return;
			}
			if (r.hostObjectId == p.info.instanceInfo.objectId)
			{
				r.hostObjectId = r.players[0].info.instanceInfo.objectId;
			}
			LeaveRoomNoti noti = new LeaveRoomNoti();
			noti.usn = p.usn;
			noti.objectId = p.info.instanceInfo.objectId;
			noti.hostObjectId = r.hostObjectId;
			SendRoom(r, null, (ushort)MessageType.LeaveRoomNoti, noti);
		}

		void OnStartGame(Player p, StartGameReq req, byte[] payload)
		{
			Room r = p.room;
			if (req.timer)
			{
				RelayRoom(r, null, (ushort)MessageType.StartGameReq, payload, false);
				return;
			}

			StartGameNoti noti = new StartGameNoti();
			noti.objectId = p.info.instanceInfo.objectId;
			noti.success = r.state == RoomState.RS_Wait && noti.objectId == r.hostObjectId
				&& r.players.All(x => x == p || x.info.ready);
			if (false == noti.success)
			{
				Send(p, (ushort)MessageType.StartGameNoti, noti);
				return;
			}

			r.state = RoomState.RS_Play;
			r.startTime = DateTime.UtcNow;
			r.redPoint = 0;
			r.bluePoint = 0;
			foreach (Player x in r.players)
			{
				x.info.instanceInfo.curHp = x.maxHp;
				x.loaded = false;
				x.rec.kill = 0;
				x.rec.death = 0;
			}
			SendRoom(r, null, (ushort)MessageType.StartGameNoti, noti);
		}

		void OnLoadSceneComplete(Player p)
		{
			Room r = p.room;
			LoadSceneCompleteAns ans = new LoadSceneCompleteAns();
			foreach (Player x in r.players)
			{
				ans.infos.Add(x.info.instanceInfo);
			}
			Send(p, (ushort)MessageType.LoadSceneCompleteAns, ans);

			LoadSceneCompleteNoti noti = new LoadSceneCompleteNoti();
			noti.objectId = p.info.instanceInfo.objectId;
			noti.info = p.info.instanceInfo;
			// told to those in the scene already; the others get the player in their own answer
			p.loaded = true;
			foreach (Player x in r.players.Where(x => x != p && x.loaded))
			{
				Send(x, (ushort)MessageType.LoadSceneCompleteNoti, noti);
			}

			if (r.type == RoomType.DeathMatch)
			{
				Send(p, (ushort)MessageType.DeathMatchInfoNoti, DeathMatchInfo(r));
			}
		}

		DeathMatchInfoNoti.PerUserInfo UserInfo(Player p)
		{
			DeathMatchInfoNoti.PerUserInfo u = new DeathMatchInfoNoti.PerUserInfo();
			u.objectId = p.rec.objectId;
			u.killCount = p.rec.kill;
			u.deathCount = p.rec.death;
			u.point = p.rec.kill;
			return u;
		}

		DeathMatchInfoNoti DeathMatchInfo(Room r)
		{
			DeathMatchInfoNoti noti = new DeathMatchInfoNoti();
			noti.redTeam = new DeathMatchInfoNoti.PerTeamInfo();
			noti.blueTeam = new DeathMatchInfoNoti.PerTeamInfo();
			noti.redTeam.point = r.redPoint;
			noti.blueTeam.point = r.bluePoint;
			foreach (Player x in r.players)
			{
				(x.info.redTeam ? noti.redTeam : noti.blueTeam).userInfos.Add(UserInfo(x));
			}
			noti.goalPoint = r.goalPoint;
			noti.restTime = RestTime(r);
			return noti;
		}

		float RestTime(Room r)
		{
			return Math.Max(0f, r.timeLimit - (float)(DateTime.UtcNow - r.startTime).TotalSeconds);
		}

		// damage from the request: 10 per combo step, doubled on a critical; none to a team mate
		void OnHit(Player p, HitReq req, bool udp)
		{
			Room r = p.room;
			if (r.state != RoomState.RS_Play)
			{
				return;
			}

			DamageNoti noti = new DamageNoti();
			noti.objectId = req.objectId;
			noti.attackPos = req.attackerPos;
			noti.skillIndex = req.skillIndex;
			noti.comboIndex = req.comboIndex;
			noti.hitDetectIndex = req.hitDetectIndex;
			List<Player> killed = new List<Player>();
			foreach (HitReq.TargetInfo t in req.targets)
			{
				Player target = r.players.FirstOrDefault(x => x.info.instanceInfo.objectId == t.objectId);
				if (null == target || 0 == target.info.instanceInfo.curHp || target.info.redTeam == p.info.redTeam)
				{
					continue;
				}
				uint damage = req.noDamage ? 0 : (10 * (req.comboIndex + 1)) * (t.critical ? 2u : 1u);
				damage = Math.Min(damage, target.info.instanceInfo.curHp);
				target.info.instanceInfo.curHp -= damage;

				DamageNoti.TargetInfo d = new DamageNoti.TargetInfo();
				d.objectId = t.objectId;
				d.pos = t.pos;
				d.resultPos = t.pos;
				d.hpDelta = -(int)damage;
				d.resultHp = (int)target.info.instanceInfo.curHp;
				d.critical = t.critical;
				d.dead = 0 == target.info.instanceInfo.curHp;
				d.gotoHitState = 0 < damage;
				noti.targets.Add(d);
				if (d.dead)
				{
					killed.Add(target);
				}
			}
			SendRoom(r, null, (ushort)MessageType.DamageNoti, noti, udp);

			if (r.type != RoomType.DeathMatch)
			{
				return;
			}
			foreach (Player victim in killed)
			{
				p.rec.kill++;
				victim.rec.death++;
				if (p.info.redTeam)
				{
					r.redPoint++;
				}
				else
				{
					r.bluePoint++;
				}
				DeathMatchKillNoti kill = new DeathMatchKillNoti();
				kill.attacker = UserInfo(p);
				kill.victim = UserInfo(victim);
				kill.redTeamAttack = p.info.redTeam;
				kill.redTeamPoint = r.redPoint;
				kill.blueTeamPoint = r.bluePoint;
				kill.restTime = RestTime(r);
				SendRoom(r, null, (ushort)MessageType.DeathMatchKillNoti, kill);
			}
			if (0 < r.goalPoint && Math.Max(r.redPoint, r.bluePoint) >= r.goalPoint)
			{
				EndDeathMatch(r, DeathMatchEndNoti.EndType.e_LimitPoint);
			}
		}

		void EndDeathMatch(Room r, DeathMatchEndNoti.EndType endType)
		{
			DeathMatchEndNoti noti = new DeathMatchEndNoti();
			noti.endType = endType;
			noti.winner = r.redPoint > r.bluePoint ? DeathMatchEndNoti.Winner.e_Red
				: r.bluePoint > r.redPoint ? DeathMatchEndNoti.Winner.e_Blue : DeathMatchEndNoti.Winner.e_Draw;
			noti.redBp = 10 * r.redPoint;
			noti.blueBp = 10 * r.bluePoint;
			foreach (Player x in r.players)
			{
				noti.deathMatchRecs.Add(x.rec);
				string name = RankName(x.id, x.info.simpleInfo.name, x.info.simpleInfo.langId, x.info.simpleInfo.charNo);
				ulong kd;
				_ranks[RankKillDeath].TryGetValue(name, out kd);
				ulong kills = (kd >> 32) + x.rec.kill;
				ulong deaths = (0 == kd ? 0 : uint.MaxValue - (uint)kd) + x.rec.death;
				_ranks[RankKillDeath][name] = (kills << 32) | (uint.MaxValue - deaths);
				ulong points;
				_ranks[RankDeathMatch].TryGetValue(name, out points);
				_ranks[RankDeathMatch][name] = points + x.rec.kill;
			}
			SendRoom(r, null, (ushort)MessageType.DeathMatchEndNoti, noti);

			r.state = RoomState.RS_Wait;
			foreach (Player x in r.players)
			{
				x.info.ready = false;
			}
			SendRoom(r, null, (ushort)MessageType.ResetRoomNoti, new ResetRoomNoti());
		}

		void Tick()
		{
			lock (_lock)
			{
				if (Period(DateTime.UtcNow) != _period)
				{
					ClosePeriod();
				}
				foreach (Room r in _rooms.Values.ToList())
				{
					if (r.state != RoomState.RS_Play || r.type != RoomType.DeathMatch || 0 == r.timeLimit)
					{
						continue;
					}
					float rest = RestTime(r);
					if (0 == rest)
					{
						EndDeathMatch(r, DeathMatchEndNoti.EndType.e_LimitTime);
					}
					else if (0 == (int)rest % 10)
					{
						TimeSyncNoti noti = new TimeSyncNoti();
						noti.restTime = rest;
						SendRoom(r, null, (ushort)MessageType.TimeSyncNoti, noti);
					}
				}
			}
		}

		long Period(DateTime t)
		{
			return (t - PeriodStart).Ticks / TimeSpan.TicksPerSecond / _settings.rankPeriod;
		}

		// each ranked player's reward waits for its next rank request; the ranks start again
		void ClosePeriod()
		{
			_period = Period(DateTime.UtcNow);
			foreach (uint table in _rewards.Keys)
			{
				List<KeyValuePair<string, ulong>> ranked = Ranked(table);
				for (int i = 0; i < ranked.Count; i++)
				{
					RankRangeAns.RankReward reward = new RankRangeAns.RankReward();
					reward.lastRank = (uint)i + 1;
					uint amount = Reward(table, reward.lastRank, ranked.Count);
					if (RankTower == table)
					{
						reward.rewardBp = amount;
					}
					else
					{
						reward.rewardGem = amount;
					}
					_rewards[table][ranked[i].Key] = reward;
				}
			}
			foreach (Dictionary<string, ulong> t in _ranks.Values)
			{
				t.Clear();
			}
		}

		static uint Reward(uint table, uint rank, int count)
		{
			for (int i = 0; i < RewardRanks[table].Length; i++)
			{
				if (rank <= RewardRanks[table][i])
				{
					return RewardByRank[table][i];
				}
			}
			for (int i = 0; i < RewardPercents[table].Length; i++)
			{
				if (rank * 100 <= RewardPercents[table][i] * count)
				{
					return RewardByPercent[table][i];
				}
			}
			return 0;
		}

		void OnTowerResult(Player p, TowerResultReq req)
		{
			string name = RankName(p.id, req.charName, req.langId, req.charNo);
			ulong best;
			_ranks[RankTower].TryGetValue(name, out best);
			_ranks[RankTower][name] = Math.Max(best, req.point);
			TowerResultAns ans = new TowerResultAns();
			ans.bonusBp = req.point / 1000;
			Send(p, (ushort)MessageType.TowerResultAns, ans);
		}

		// as the room list and tower screens split it: login id, character name, language, character number
		static string RankName(string id, string charName, obritia.Shop.Lang lang, uint charNo)
		{
			return id + "+" + charName + "+" + (int)lang + "+" + charNo;
		}

		List<KeyValuePair<string, ulong>> Ranked(uint table)
		{
			Dictionary<string, ulong> t;
			if (false == _ranks.TryGetValue(table, out t))
			{
				return new List<KeyValuePair<string, ulong>>();
			}
			return t.OrderByDescending(x => x.Value).ThenBy(x => x.Key, StringComparer.Ordinal).ToList();
		}

		RankInfo RankOf(uint table, string name)
		{
			RankInfo info = new RankInfo();
			info.name = name;
			List<KeyValuePair<string, ulong>> ranked = Ranked(table);
			int i = ranked.FindIndex(x => x.Key == name);
			info.exist = 0 <= i;
			if (info.exist)
			{
				info.point = ranked[i].Value;
				info.rank = (uint)i + 1;
			}
			return info;
		}

		void OnRankRange(Player p, RankRangeReq req)
		{
			List<KeyValuePair<string, ulong>> ranked = Ranked(req.rankTable);
			RankRangeAns ans = new RankRangeAns();
			ans.success = req.startRank >= 1 && req.startRank <= req.endRank;
			ans.reqMyRank = req.reqMyRank;
			ans.totalCount = (uint)ranked.Count;
			for (uint rank = req.startRank; ans.success && rank <= req.endRank && rank <= ranked.Count; rank++)
			{
				RankInfo info = new RankInfo();
				info.name = ranked[(int)rank - 1].Key;
				info.point = ranked[(int)rank - 1].Value;
				info.rank = rank;
				info.exist = true;
				ans.infos.Add(info);
			}
			string name = RankName(p.id, req.charName, req.langId, req.charNo);
			ans.myRank = RankOf(req.rankTable, name);
			// the client credits the reward it is sent: sending it is its claim
			Dictionary<string, RankRangeAns.RankReward> rewards;
			RankRangeAns.RankReward reward;
			if (_rewards.TryGetValue(req.rankTable, out rewards) && rewards.TryGetValue(name, out reward))
			{
				ans.rewardExist = true;
				ans.reward = reward;
				rewards.Remove(name);
			}
			DateTime now = DateTime.UtcNow;
			ans.restSeconds = (uint)(PeriodStart.AddSeconds((double)(Period(now) + 1) * _settings.rankPeriod) - now).TotalSeconds;
			Send(p, (ushort)MessageType.RankRangeAns, ans);
		}
	}
}
