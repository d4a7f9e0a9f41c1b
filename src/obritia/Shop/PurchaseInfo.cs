/*
 * Describes one purchase record as a protobuf-net message. The id, type, local time, character
 * number, class and level are required fields. Two optional nested messages hold the details of a
 * resurrection or of a skill purchase, and the Type enum names those two kinds. Nothing in the
 * class ties purchaseType to which nested message is set, so any mix of the two can be encoded.
 * Records travel in the infos list of PurchaseSyncReq.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class PurchaseInfo
	{
		private uint _purchaseId;
		private obritia.Shop.PurchaseInfo.Type _purchaseType;
		private string _localTime;
		private uint _charNo;
		private uint _classType;
		private uint _level;
		private obritia.Shop.PurchaseInfo.ResurrectInfo _resurrect;
		private obritia.Shop.PurchaseInfo.SkillInfo _skill;
		/// <summary>
		/// Tag numbers are each field's identity on the wire: renaming a property keeps old data
		/// readable, but changing or reusing a number does not.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"purchaseId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint purchaseId
		{
			get { return _purchaseId; }
			set { _purchaseId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"purchaseType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.PurchaseInfo.Type purchaseType
		{
			get { return _purchaseType; }
			set { _purchaseType = value; }
		}
		/// <summary>
		/// Required string written as a length-delimited field; its text format is not checked
		/// here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"localTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string localTime
		{
			get { return _localTime; }
			set { _localTime = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"charNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"classType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// Optional sub-message under tag 7; it is left out of the output while null, as is skill
		/// under tag 8.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"resurrect", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Shop.PurchaseInfo.ResurrectInfo resurrect
		{
			get { return _resurrect; }
			set { _resurrect = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Shop.PurchaseInfo.SkillInfo skill
		{
			get { return _skill; }
			set { _skill = value; }
		}

		/// <summary>
		/// Sent in field 2 as its number (Resurrect 0, BuySkill 1). The ProtoEnum values fix those
		/// numbers, not the order of the members.
		/// </summary>
		public enum Type
		{
			[global::ProtoBuf.ProtoEnum(Name = @"Resurrect", Value = 0)]
			Resurrect = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"BuySkill", Value = 1)]
			BuySkill = 1
		}

		/// <summary>
		/// Details for a Resurrect purchase: roomType and stageNo, both required varints.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class ResurrectInfo
		{
			private uint _roomType;
			private uint _stageNo;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"roomType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint roomType
			{
				get { return _roomType; }
				set { _roomType = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"stageNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint stageNo
			{
				get { return _stageNo; }
				set { _stageNo = value; }
			}
		}

		/// <summary>
		/// Details for a BuySkill purchase: skillIndex, skillLevel and the useGem flag, all
		/// required.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class SkillInfo
		{
			private uint _skillIndex;
			private uint _skillLevel;
			private bool _useGem;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"skillIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint skillIndex
			{
				get { return _skillIndex; }
				set { _skillIndex = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"skillLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint skillLevel
			{
				get { return _skillLevel; }
				set { _skillLevel = value; }
			}
			/// <summary>
			/// Required bool, encoded as a varint 0 or 1 under tag 3.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"useGem", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool useGem
			{
				get { return _useGem; }
				set { _useGem = value; }
			}
		}
	}
}
