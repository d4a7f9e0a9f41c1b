/*
 * Live state of one character as a protocol-buffer message: its object id, current HP and MP, and
 * a nested movement command. Each getter and setter only wraps its field for protobuf-net.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class CharacterInstanceInfo
	{
		private uint _objectId;
		/// <summary>
		/// HP and MP are unsigned, so they cannot go below zero, and each is written as a plain
		/// varint of one to five bytes.
		/// </summary>
		private uint _curHp;
		private uint _curMp;
		/// <summary>
		/// A nested message, written length-prefixed under tag 4.
		/// </summary>
		private obritia.Game.MoveCommand _move;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"curHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint curHp
		{
			get { return _curHp; }
			set { _curHp = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"curMp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint curMp
		{
			get { return _curMp; }
			set { _curMp = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"move", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.MoveCommand move
		{
			get { return _move; }
			set { _move = value; }
		}
	}
}
