/*
 * Login request as a protobuf-net message with twelve fields, tags 1 to 12, all marked required.
 * They are udid, lang, charNo, charName, classType, the logined flag, id, platform, appVersion,
 * phoneModel, phoneNumber and deviceId.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ShopLoginReq
	{
		private string _udid;
		private obritia.Shop.Lang _lang;
		private uint _charNo;
		private string _charName;
		private uint _classType;
		private bool _logined;
		private string _id;
		private uint _platform;
		private string _appVersion;
		private string _phoneModel;
		private string _phoneNumber;
		private string _deviceId;
		/// <summary>
		/// Every member is required, so protobuf-net writes each one even at its default value,
		/// such as 0 for charNo or false for logined.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
		/// <summary>
		/// lang is an enum sent as its numeric value; TwosComplement picks the plain varint
		/// encoding rather than ZigZag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"lang", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.Lang lang
		{
			get { return _lang; }
			set { _lang = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"charNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charName
		{
			get { return _charName; }
			set { _charName = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"classType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"logined", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool logined
		{
			get { return _logined; }
			set { _logined = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// platform is a bare number; this class does not define which values it may take.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint platform
		{
			get { return _platform; }
			set { _platform = value; }
		}
		/// <summary>
		/// appVersion, phoneModel, phoneNumber and deviceId are length-delimited UTF-8 strings
		/// under tags 9 to 12.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"appVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string appVersion
		{
			get { return _appVersion; }
			set { _appVersion = value; }
		}
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"phoneModel", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string phoneModel
		{
			get { return _phoneModel; }
			set { _phoneModel = value; }
		}
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"phoneNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string phoneNumber
		{
			get { return _phoneNumber; }
			set { _phoneNumber = value; }
		}
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"deviceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string deviceId
		{
			get { return _deviceId; }
			set { _deviceId = value; }
		}
	}
}
