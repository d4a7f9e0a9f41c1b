/*
 * Defines a protobuf-net message of three required uint fields, usn, hostObjectId and objectId,
 * under tags 1 to 3.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class LeaveRoomNoti
	{
		private uint _usn;
		private uint _hostObjectId;
		private uint _objectId;
		/// <summary>
		/// IsRequired makes protobuf-net write each of these fields even when it holds zero, so all
		/// three tags always appear on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"usn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint usn
		{
			get { return _usn; }
			set { _usn = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"hostObjectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hostObjectId
		{
			get { return _hostObjectId; }
			set { _hostObjectId = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
	}
}
