/*
 * Reports HP changes through four independent repeated fields: object ids, HP deltas, critical
 * flags and resulting HP. Each list starts empty and is filled by appending.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class HpChangeNoti
	{
		/// <summary>
		/// The class keeps no link between the four lists. Any pairing by position, such as
		/// objectId[0] with hpDelta[0], depends on the sender appending to all four in step.
		/// </summary>
		private readonly global::System.Collections.Generic.List<uint> _objectId = new global::System.Collections.Generic.List<uint>();
		/// <summary>
		/// hpDelta and resultHp are signed ints in TwosComplement. A negative value such as -5 is
		/// encoded as a ten-byte varint, while 5 takes one byte; both round-trip unchanged.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _hpDelta = new global::System.Collections.Generic.List<int>();
		private readonly global::System.Collections.Generic.List<bool> _critical = new global::System.Collections.Generic.List<bool>();
		private readonly global::System.Collections.Generic.List<int> _resultHp = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(1, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> objectId
		{
			get { return _objectId; }
		}
		[global::ProtoBuf.ProtoMember(2, Name = @"hpDelta", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> hpDelta
		{
			get { return _hpDelta; }
		}
		[global::ProtoBuf.ProtoMember(3, Name = @"critical", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<bool> critical
		{
			get { return _critical; }
		}
		[global::ProtoBuf.ProtoMember(4, Name = @"resultHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> resultHp
		{
			get { return _resultHp; }
		}
	}
}
