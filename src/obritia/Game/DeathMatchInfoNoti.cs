/*
 * Snapshot of a running death match as a protocol-buffer message: one PerTeamInfo for red, another
 * for blue, a goal point and the remaining time. Each PerTeamInfo holds its team point total and a
 * list of PerUserInfo, one per player object, with kills, deaths, assists, points, current and
 * best streaks, a revenge count and the id of the object that last killed it. DeathMatchKillNoti
 * also uses PerUserInfo for its attacker, victim and assisters.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class DeathMatchInfoNoti
	{
		/// <summary>
		/// Red and blue share the same nested type under tags 1 and 2, so swapping the tags would
		/// swap the sides.
		/// </summary>
		private obritia.Game.DeathMatchInfoNoti.PerTeamInfo _redTeam;
		private obritia.Game.DeathMatchInfoNoti.PerTeamInfo _blueTeam;
		/// <summary>
		/// goalPoint is stored beside the team points, but the class compares nothing against it.
		/// </summary>
		private uint _goalPoint;
		/// <summary>
		/// restTime is a float sent as a fixed four bytes; this class sets no unit for it.
		/// </summary>
		private float _restTime;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"redTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.DeathMatchInfoNoti.PerTeamInfo redTeam
		{
			get { return _redTeam; }
			set { _redTeam = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"blueTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.DeathMatchInfoNoti.PerTeamInfo blueTeam
		{
			get { return _blueTeam; }
			set { _blueTeam = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"goalPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint goalPoint
		{
			get { return _goalPoint; }
			set { _goalPoint = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"restTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public float restTime
		{
			get { return _restTime; }
			set { _restTime = value; }
		}

		[global::ProtoBuf.ProtoContractAttribute()]
		public class PerTeamInfo
		{
			/// <summary>
			/// The team total is kept separately from the per-user point values, and the class does
			/// not check that it equals their sum.
			/// </summary>
			private uint _point;
			/// <summary>
			/// A readonly list created with the team entry, so userInfos is never null;
			/// protobuf-net adds each decoded PerUserInfo to it.
			/// </summary>
			private readonly global::System.Collections.Generic.List<obritia.Game.DeathMatchInfoNoti.PerUserInfo> _userInfos = new global::System.Collections.Generic.List<obritia.Game.DeathMatchInfoNoti.PerUserInfo>();
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint point
			{
				get { return _point; }
				set { _point = value; }
			}
			[global::ProtoBuf.ProtoMember(2, Name = @"userInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<obritia.Game.DeathMatchInfoNoti.PerUserInfo> userInfos
			{
				get { return _userInfos; }
			}
		}

		[global::ProtoBuf.ProtoContractAttribute()]
		public class PerUserInfo
		{
			private uint _objectId;
			/// <summary>
			/// The counts are uints, so none can be negative, and each is written as a varint of
			/// one to five bytes.
			/// </summary>
			private uint _killCount;
			private uint _deathCount;
			private uint _assistCount;
			private uint _point;
			/// <summary>
			/// curStreakCount and maxStreakCount are separate values; nothing here keeps the max at
			/// least as large as the current count.
			/// </summary>
			private uint _curStreakCount;
			private uint _maxStreakCount;
			private uint _revengeCount;
			/// <summary>
			/// Holds an object id value; like every member of this type it is required and always
			/// written.
			/// </summary>
			private uint _lastKillMeObjectId;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint objectId
			{
				get { return _objectId; }
				set { _objectId = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"killCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint killCount
			{
				get { return _killCount; }
				set { _killCount = value; }
			}
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"deathCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint deathCount
			{
				get { return _deathCount; }
				set { _deathCount = value; }
			}
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"assistCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint assistCount
			{
				get { return _assistCount; }
				set { _assistCount = value; }
			}
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint point
			{
				get { return _point; }
				set { _point = value; }
			}
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"curStreakCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint curStreakCount
			{
				get { return _curStreakCount; }
				set { _curStreakCount = value; }
			}
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"maxStreakCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint maxStreakCount
			{
				get { return _maxStreakCount; }
				set { _maxStreakCount = value; }
			}
			[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"revengeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint revengeCount
			{
				get { return _revengeCount; }
				set { _revengeCount = value; }
			}
			[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"lastKillMeObjectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint lastKillMeObjectId
			{
				get { return _lastKillMeObjectId; }
				set { _lastKillMeObjectId = value; }
			}
		}
	}
}
