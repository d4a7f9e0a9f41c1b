/*
 * Defines a protobuf-net message describing one object: twelve required fields (objectType,
 * objectId, pos, rot_y, hp, mp, aiState, level, bgObjectUsed, targetObjectId, speed and
 * skillIndex) plus an optional nested DefenceModeContext. The nested context holds three required
 * floats, probInCalm, probInUpset and upsetDuration, and is written as a length-prefixed
 * sub-message only when set.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class SpawnObjectInfo
	{
		/// <summary>
		/// Fields are declared in tag order 1 to 13, with defenceModeContext at tag 8 between
		/// aiState and level.
		/// </summary>
		private uint _objectType;
		private uint _objectId;
		private obritia.Game.Vector _pos;
		private float _rot_y;
		private uint _hp;
		private uint _mp;
		/// <summary>
		/// aiState has the type obritia.Game.AIState and is encoded in the TwosComplement format
		/// under tag 7.
		/// </summary>
		private obritia.Game.AIState _aiState;
		private obritia.Game.SpawnObjectInfo.DefenceModeContext _defenceModeContext;
		private uint _level;
		private bool _bgObjectUsed;
		private uint _targetObjectId;
		private float _speed;
		private uint _skillIndex;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectType
		{
			get { return _objectType; }
			set { _objectType = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.Vector pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"rot_y", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public float rot_y
		{
			get { return _rot_y; }
			set { _rot_y = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hp
		{
			get { return _hp; }
			set { _hp = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"mp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint mp
		{
			get { return _mp; }
			set { _mp = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"aiState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Game.AIState aiState
		{
			get { return _aiState; }
			set { _aiState = value; }
		}
		/// <summary>
		/// A null defenceModeContext is left out of the payload and decodes as null, so readers get
		/// null whenever the sender set none.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"defenceModeContext", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.SpawnObjectInfo.DefenceModeContext defenceModeContext
		{
			get { return _defenceModeContext; }
			set { _defenceModeContext = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"bgObjectUsed", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bgObjectUsed
		{
			get { return _bgObjectUsed; }
			set { _bgObjectUsed = value; }
		}
		/// <summary>
		/// targetObjectId is required, so it is written even when zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"targetObjectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint targetObjectId
		{
			get { return _targetObjectId; }
			set { _targetObjectId = value; }
		}
		/// <summary>
		/// speed and rot_y are floats in the Default format, four fixed bytes each, unlike the
		/// varint uints around them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"speed", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public float speed
		{
			get { return _speed; }
			set { _speed = value; }
		}
		/// <summary>
		/// skillIndex is a uint here but an int in SkillReq, so a value of -1 from SkillReq has no
		/// direct equivalent in this field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"skillIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint skillIndex
		{
			get { return _skillIndex; }
			set { _skillIndex = value; }
		}

		[global::ProtoBuf.ProtoContractAttribute()]
		public class DefenceModeContext
		{
			/// <summary>
			/// The three floats carry no range check; values such as 0.25 or 1.5 are both accepted
			/// as set.
			/// </summary>
			private float _probInCalm;
			private float _probInUpset;
			private float _upsetDuration;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"probInCalm", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public float probInCalm
			{
				get { return _probInCalm; }
				set { _probInCalm = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"probInUpset", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public float probInUpset
			{
				get { return _probInUpset; }
				set { _probInUpset = value; }
			}
			/// <summary>
			/// upsetDuration uses the same fixed four-byte float encoding as the two fields above,
			/// at tag 3 of the nested message.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"upsetDuration", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public float upsetDuration
			{
				get { return _upsetDuration; }
				set { _upsetDuration = value; }
			}
		}
	}
}
