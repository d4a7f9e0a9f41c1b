/*
 * Protobuf-net request with an object id and a timer flag. IsRequired on both makes protobuf-net
 * write them even when objectId is 0 and timer is false.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class StartGameReq
	{
		private uint _objectId;
		private bool _timer;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		/// <summary>
		/// A bool under DataFormat.Default goes out as a one-byte varint holding 0 or 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"timer", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool timer
		{
			get { return _timer; }
			set { _timer = value; }
		}
	}
}
