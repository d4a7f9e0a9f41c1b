/*
 * Request with an acting object, a target object and an action index, as three required uint
 * fields. Tags 1 and 2 line up with UseObjectAns; actionIndex at tag 3 has no counterpart there.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class UseObjectReq
	{
		private uint _objectId;
		private uint _targetObjectId;
		private uint _actionIndex;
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
		/// <summary>
		/// actionIndex is unsigned and always sent, so index 0 is a real value and cannot be told
		/// apart from an unset field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"actionIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint actionIndex
		{
			get { return _actionIndex; }
			set { _actionIndex = value; }
		}
	}
}
