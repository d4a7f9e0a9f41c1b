/*
 * Final result of a death match as a protocol-buffer message: why it ended, who won, each team's
 * BP total, and a list of kill-and-death records, one per object. The two nested enums set the
 * allowed end reasons and winners, and protobuf-net writes them as varints of their declared
 * values.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class DeathMatchEndNoti
	{
		private obritia.Game.DeathMatchEndNoti.EndType _endType;
		private obritia.Game.DeathMatchEndNoti.Winner _winner;
		/// <summary>
		/// The red and blue totals are separate uints; the class does not tie either of them to
		/// winner.
		/// </summary>
		private uint _redBp;
		private uint _blueBp;
		/// <summary>
		/// Readonly and created with the message, so deathMatchRecs is never null; protobuf-net
		/// adds each decoded record to it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.DeathMatchRecord> _deathMatchRecs = new global::System.Collections.Generic.List<obritia.Game.DeathMatchRecord>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"endType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Game.DeathMatchEndNoti.EndType endType
		{
			get { return _endType; }
			set { _endType = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"winner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Game.DeathMatchEndNoti.Winner winner
		{
			get { return _winner; }
			set { _winner = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"redBp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint redBp
		{
			get { return _redBp; }
			set { _redBp = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"blueBp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint blueBp
		{
			get { return _blueBp; }
			set { _blueBp = value; }
		}
		[global::ProtoBuf.ProtoMember(5, Name = @"deathMatchRecs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.DeathMatchRecord> deathMatchRecs
		{
			get { return _deathMatchRecs; }
		}

		/// <summary>
		/// These values are the numbers sent on the wire, so renumbering e_LimitTime or
		/// e_LimitPoint changes what the peer reads.
		/// </summary>
		public enum EndType
		{
			[global::ProtoBuf.ProtoEnum(Name = @"e_LimitTime", Value = 0)]
			e_LimitTime = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"e_LimitPoint", Value = 1)]
			e_LimitPoint = 1
		}

		/// <summary>
		/// Four outcomes: a red win, a blue win, e_Draw and e_Etc; each is sent as its number, 0 to
		/// 3.
		/// </summary>
		public enum Winner
		{
			[global::ProtoBuf.ProtoEnum(Name = @"e_Red", Value = 0)]
			e_Red = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"e_Blue", Value = 1)]
			e_Blue = 1,
			[global::ProtoBuf.ProtoEnum(Name = @"e_Draw", Value = 2)]
			e_Draw = 2,
			[global::ProtoBuf.ProtoEnum(Name = @"e_Etc", Value = 3)]
			e_Etc = 3
		}
	}
}
