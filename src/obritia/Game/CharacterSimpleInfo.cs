/*
 * Lasting profile of a character as a protocol-buffer message: an account number, display name,
 * language, object type, level, experience, character number and a device id string. All eight
 * members are required, and each property only reads or writes its field for protobuf-net.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class CharacterSimpleInfo
	{
		private uint _usn;
		private string _name;
		/// <summary>
		/// An enum from the Shop namespace; TwosComplement writes its underlying integer as a
		/// varint, so both ends must share the same numbering.
		/// </summary>
		private obritia.Shop.Lang _langId;
		private uint _objectType;
		private uint _level;
		/// <summary>
		/// Experience is 64-bit, so its varint can take up to ten bytes, while the uint fields take
		/// at most five.
		/// </summary>
		private ulong _exp;
		private uint _charNo;
		/// <summary>
		/// Strings are written as length-prefixed UTF-8; on a new instance this field is null until
		/// it is set.
		/// </summary>
		private string _udid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"usn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint usn
		{
			get { return _usn; }
			set { _usn = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"langId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.Lang langId
		{
			get { return _langId; }
			set { _langId = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"objectType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectType
		{
			get { return _objectType; }
			set { _objectType = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"charNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
	}
}
