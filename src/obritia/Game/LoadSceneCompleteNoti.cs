/*
 * Defines a protobuf-net message carrying an objectId (tag 1) and one CharacterInstanceInfo (tag
 * 2), which is written as a length-prefixed nested message.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class LoadSceneCompleteNoti
	{
		private uint _objectId;
		private obritia.Game.CharacterInstanceInfo _info;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		/// <summary>
		/// Unlike the list in LoadSceneCompleteAns, this holds a single instance.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.CharacterInstanceInfo info
		{
			get { return _info; }
			set { _info = value; }
		}
	}
}
