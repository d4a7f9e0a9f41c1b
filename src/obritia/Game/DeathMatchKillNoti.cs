/*
 * Reports one kill in a death match as a protocol-buffer message: attacker and victim stats, a
 * list of assisting players, which side made the kill, both team totals after the kill, and the
 * remaining time. The attacker, the victim and each assister use DeathMatchInfoNoti.PerUserInfo,
 * so a change to that type changes this message too.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class DeathMatchKillNoti
	{
		private obritia.Game.DeathMatchInfoNoti.PerUserInfo _attacker;
		private obritia.Game.DeathMatchInfoNoti.PerUserInfo _victim;
		/// <summary>
		/// A readonly list created with the message; a kill with no assists leaves it empty, and
		/// tag 3 is not written.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.DeathMatchInfoNoti.PerUserInfo> _assisters = new global::System.Collections.Generic.List<obritia.Game.DeathMatchInfoNoti.PerUserInfo>();
		/// <summary>
		/// True when the red side made the kill; since this is a single bool, false stands for the
		/// other side.
		/// </summary>
		private bool _redTeamAttack;
		/// <summary>
		/// Both team totals are sent in every kill message, not only the total of the side that
		/// scored.
		/// </summary>
		private uint _redTeamPoint;
		private uint _blueTeamPoint;
		/// <summary>
		/// A float sent as a fixed four bytes, in the same form as DeathMatchInfoNoti.restTime.
		/// </summary>
		private float _restTime;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"attacker", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.DeathMatchInfoNoti.PerUserInfo attacker
		{
			get { return _attacker; }
			set { _attacker = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"victim", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.DeathMatchInfoNoti.PerUserInfo victim
		{
			get { return _victim; }
			set { _victim = value; }
		}
		[global::ProtoBuf.ProtoMember(3, Name = @"assisters", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.DeathMatchInfoNoti.PerUserInfo> assisters
		{
			get { return _assisters; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"redTeamAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool redTeamAttack
		{
			get { return _redTeamAttack; }
			set { _redTeamAttack = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"redTeamPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint redTeamPoint
		{
			get { return _redTeamPoint; }
			set { _redTeamPoint = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"blueTeamPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint blueTeamPoint
		{
			get { return _blueTeamPoint; }
			set { _blueTeamPoint = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"restTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public float restTime
		{
			get { return _restTime; }
			set { _restTime = value; }
		}
	}
}
