/*
 * Holds a room-entry request: the asking usn, the room type, player count, fast-entry flag, level
 * index, time limit, goal point, room number and the character's full info. All nine fields are
 * required, so protobuf-net writes each one even when it is zero, false or the enum's zero value.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class EnterRoomReq
	{
		/// <summary>
		/// usn, playerCount, levelIndex, timeLimit, goalPoint and roomNo are uints written as plain
		/// varints. A value below 128 takes one byte, and 300 takes two.
		/// </summary>
		private uint _usn;
		/// <summary>
		/// type is a RoomType enum carried by its numeric value as a varint under tag 2.
		/// </summary>
		private obritia.Game.RoomType _type;
		private uint _playerCount;
		private bool _fastEnter;
		private uint _levelIndex;
		private uint _timeLimit;
		private uint _goalPoint;
		/// <summary>
		/// roomNo and fastEnter share names with fields 3 and 2 of EnterRoomAns, but here they sit
		/// at tags 8 and 4. Each message numbers its own fields independently.
		/// </summary>
		private uint _roomNo;
		/// <summary>
		/// charInfo is an embedded message written length-prefixed under tag 9.
		/// </summary>
		private obritia.Game.CharacterTotalInfo _charInfo;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"usn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint usn
		{
			get { return _usn; }
			set { _usn = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Game.RoomType type
		{
			get { return _type; }
			set { _type = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"playerCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint playerCount
		{
			get { return _playerCount; }
			set { _playerCount = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"fastEnter", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool fastEnter
		{
			get { return _fastEnter; }
			set { _fastEnter = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"levelIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint levelIndex
		{
			get { return _levelIndex; }
			set { _levelIndex = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"timeLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint timeLimit
		{
			get { return _timeLimit; }
			set { _timeLimit = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"goalPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint goalPoint
		{
			get { return _goalPoint; }
			set { _goalPoint = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"roomNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint roomNo
		{
			get { return _roomNo; }
			set { _roomNo = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"charInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.CharacterTotalInfo charInfo
		{
			get { return _charInfo; }
			set { _charInfo = value; }
		}
	}
}
