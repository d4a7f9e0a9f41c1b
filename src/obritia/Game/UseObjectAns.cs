/*
 * Answer that pairs an acting object id with a target object id, both required uint varints. These
 * match tags 1 and 2 of UseObjectReq, so the two values can be copied across from the request one
 * for one.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class UseObjectAns
	{
		private uint _objectId;
		private uint _targetObjectId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"targetObjectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint targetObjectId
		{
			get { return _targetObjectId; }
			set { _targetObjectId = value; }
		}

		public enum Error
		{
		}
	}
}
