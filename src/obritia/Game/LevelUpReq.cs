/*
 * Defines a protobuf-net message pairing objectId (tag 1) with level (tag 2), both required uints
 * written as varints.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class LevelUpReq
	{
		private uint _objectId;
		private uint _level;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		/// <summary>
		/// A level of 5 is written as header byte 0x10 followed by 0x05.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}
	}
}
