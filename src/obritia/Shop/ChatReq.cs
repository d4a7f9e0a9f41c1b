/*
 * Chat message contract serialized with protobuf-net. Each property has a fixed wire tag. Required
 * fields are always written, while objectId and category are written only when they differ from
 * their defaults. Category marks a message as ordinary chat or system text.
 */
using System.ComponentModel;

namespace obritia.Shop {
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ChatReq
	{

		/// <summary>
		/// This nested enum is sent as its varint number. e_Chat is 0, which is also the field's
		/// initial and default value.
		/// </summary>
		public enum Category
		{

			[global::ProtoBuf.ProtoEnum(Name = @"e_Chat", Value = 0)]
			e_Chat = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"e_System", Value = 1)]
			e_System = 1

		}

		private uint _chnlNo;
		private obritia.Shop.Lang _lang;
		private uint _classType;
		/// <summary>
		/// Starts at 0 to match the DefaultValue attribute, so a message that never sets objectId
		/// sends no field for it and the receiver reads 0.
		/// </summary>
		private uint _objectId = default(uint);
		private string _charName;
		private string _message;
		private obritia.Shop.ChatReq.Category _category = obritia.Shop.ChatReq.Category.e_Chat;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"chnlNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint chnlNo
		{
			get { return _chnlNo; }
			set { _chnlNo = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"lang", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.Lang lang
		{
			get { return _lang; }
			set { _lang = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"classType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		[global::System.ComponentModel.DefaultValue(default(uint))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charName
		{
			get { return _charName; }
			set { _charName = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string message
		{
			get { return _message; }
			set { _message = value; }
		}
		/// <summary>
		/// Because the default is e_Chat, only e_System is actually written; a missing field
		/// decodes as e_Chat.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(obritia.Shop.ChatReq.Category.e_Chat)]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"category", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.ChatReq.Category category
		{
			get { return _category; }
			set { _category = value; }
		}
	}
}
