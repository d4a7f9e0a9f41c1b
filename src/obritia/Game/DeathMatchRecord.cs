/*
 * Final kill and death tally for one object, used as the entry type of
 * DeathMatchEndNoti.deathMatchRecs; it has three required uint tags, each wrapped by a plain
 * property.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class DeathMatchRecord
	{
		private uint _objectId;
		private uint _kill;
		private uint _death;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint kill
		{
			get { return _kill; }
			set { _kill = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"death", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint death
		{
			get { return _death; }
			set { _death = value; }
		}
	}
}
