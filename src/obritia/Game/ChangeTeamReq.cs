/*
 * Request that an object be put on the red side when redTeam is true and on the other side when it
 * is false; protobuf-net maps tags 1 and 2 to the two fields.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ChangeTeamReq
	{
		private uint _objectId;
		private bool _redTeam;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"redTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool redTeam
		{
			get { return _redTeam; }
			set { _redTeam = value; }
		}
	}
}
