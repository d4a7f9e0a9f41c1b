/*
 * Protobuf-net message that pairs an object id with a success flag. Both fields are required, so
 * they are written even when the values are 0 and false.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class StartGameNoti
	{
		private uint _objectId;
		private bool _success;
		/// <summary>
		/// A uint under TwosComplement is a plain varint, so an id of 300 takes two bytes (0xAC
		/// 0x02) after the tag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
	}
}
