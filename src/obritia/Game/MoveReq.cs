/*
 * Defines a protobuf-net message holding an objectId (tag 1) plus curPos and destPos Vectors (tags
 * 2 and 3), all marked required.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class MoveReq
	{
		private uint _objectId;
		private obritia.Game.Vector _curPos;
		private obritia.Game.Vector _destPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		/// <summary>
		/// The two Vector fields are each written as a length-prefixed nested message; MoveNoti
		/// carries destPos under tag 2 rather than 3.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"curPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.Vector curPos
		{
			get { return _curPos; }
			set { _curPos = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"destPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.Vector destPos
		{
			get { return _destPos; }
			set { _destPos = value; }
		}
	}
}
