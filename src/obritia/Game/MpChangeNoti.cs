/*
 * Defines a protobuf-net message of three repeated fields: objectId as uints, and mpDelta and
 * resultMp as ints. The lists are independent on the wire, and nothing in the type keeps them the
 * same length or ties an index in one to the same index in another.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class MpChangeNoti
	{
		private readonly global::System.Collections.Generic.List<uint> _objectId = new global::System.Collections.Generic.List<uint>();
		private readonly global::System.Collections.Generic.List<int> _mpDelta = new global::System.Collections.Generic.List<int>();
		private readonly global::System.Collections.Generic.List<int> _resultMp = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(1, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> objectId
		{
			get { return _objectId; }
		}
		/// <summary>
		/// A negative int in TwosComplement format is sign-extended, so an mpDelta of -5 takes ten
		/// bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name = @"mpDelta", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> mpDelta
		{
			get { return _mpDelta; }
		}
		[global::ProtoBuf.ProtoMember(3, Name = @"resultMp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> resultMp
		{
			get { return _resultMp; }
		}
	}
}
