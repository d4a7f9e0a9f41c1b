/*
 * Records one equipped skill as an index and level pair, both required uints that protobuf-net
 * writes as varints under tags 1 and 2.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class EquipedSkillInfo
	{
		private uint _skillIndex;
		private uint _skillLevel;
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
	}
}
