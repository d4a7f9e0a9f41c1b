/*
 * Request that reports a character's number, name, language, class type and point total. All five
 * fields are required and numbered 1 to 5, and each is written on every serialization.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class TowerResultReq
	{
		private uint _charNo;
		private string _charName;
		private obritia.Shop.Lang _langId;
		private uint _classType;
		private uint _point;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"charNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}
		/// <summary>
		/// charName goes out as length-prefixed UTF-8, so its byte length, not its character count,
		/// decides the encoded size.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charName
		{
			get { return _charName; }
			set { _charName = value; }
		}
		/// <summary>
		/// The Lang value goes out as its integer under TwosComplement, so e_English is sent as 2
		/// and e_None as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"langId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.Lang langId
		{
			get { return _langId; }
			set { _langId = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"classType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		/// <summary>
		/// point is a uint varint: a value of 127 fits in one byte and 128 needs two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint point
		{
			get { return _point; }
			set { _point = value; }
		}
	}
}
