/*
 * Defines a protobuf-net message pairing a required objectId (tag 1) with a required bool ready
 * (tag 2).
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ReadyGameReq
	{
		private uint _objectId;
		/// <summary>
		/// Because it is required, ready is written even when false, as header 0x10 followed by
		/// byte 0x00.
		/// </summary>
		private bool _ready;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ready", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool ready
		{
			get { return _ready; }
			set { _ready = value; }
		}
	}
}
