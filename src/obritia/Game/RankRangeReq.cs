/*
 * Defines a protobuf-net message carrying rankTable, startRank and endRank, then charNo, charName,
 * langId and classType, and a reqMyRank flag, all eight marked required. Nothing here keeps
 * startRank at or below endRank; both are plain uints accepted as set.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class RankRangeReq
	{
		private uint _rankTable;
		private uint _startRank;
		private uint _endRank;
		private uint _charNo;
		private string _charName;
		/// <summary>
		/// langId has the type obritia.Shop.Lang from another namespace and is encoded in the
		/// TwosComplement format under tag 6.
		/// </summary>
		private obritia.Shop.Lang _langId;
		private uint _classType;
		private bool _reqMyRank;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rankTable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint rankTable
		{
			get { return _rankTable; }
			set { _rankTable = value; }
		}
		/// <summary>
		/// The values are unsigned, so a startRank of 1 and an endRank of 50 go out as the
		/// single-byte varints 0x01 and 0x32.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"startRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint startRank
		{
			get { return _startRank; }
			set { _startRank = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"endRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint endRank
		{
			get { return _endRank; }
			set { _endRank = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"charNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint charNo
		{
			get { return _charNo; }
			set { _charNo = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"charName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string charName
		{
			get { return _charName; }
			set { _charName = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"langId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.Lang langId
		{
			get { return _langId; }
			set { _langId = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"classType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
		/// <summary>
		/// reqMyRank matches the field of the same name in RankRangeAns, at tag 8 here and tag 2
		/// there.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"reqMyRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool reqMyRank
		{
			get { return _reqMyRank; }
			set { _reqMyRank = value; }
		}
	}
}
