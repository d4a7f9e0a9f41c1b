/*
 * Defines a protobuf-net message pairing a required objectId (tag 1) with a required bool apply
 * (tag 2).
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class RageReq
	{
		private uint _objectId;
		private bool _apply;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		/// <summary>
		/// A bool is written as a one-byte varint, 0 or 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"apply", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool apply
		{
			get { return _apply; }
			set { _apply = value; }
		}
	}
}
