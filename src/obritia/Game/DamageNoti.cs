/*
 * Reports the outcome of one hit as a protocol-buffer message: the attacking object, where the
 * attack happened, the skill, combo and hit-detection indexes, and a list with one TargetInfo for
 * each object struck. Each TargetInfo gives the target's position before and after, its HP change
 * and resulting HP, critical and dead flags, four elemental values, and push and hit-state flags.
 * The properties only pass values to their fields, and the list has no setter, so protobuf-net
 * appends into it.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class DamageNoti
	{
		private uint _objectId;
		private obritia.Game.Vector _attackPos;
		private uint _skillIndex;
		/// <summary>
		/// These are three independent uint indexes; nothing here checks them against each other or
		/// against any range.
		/// </summary>
		private uint _comboIndex;
		private uint _hitDetectIndex;
		/// <summary>
		/// Created with the object and readonly, so targets is never null; a hit that strikes
		/// nothing leaves it empty, and tag 6 is not written.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.DamageNoti.TargetInfo> _targets = new global::System.Collections.Generic.List<obritia.Game.DamageNoti.TargetInfo>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"attackPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.Vector attackPos
		{
			get { return _attackPos; }
			set { _attackPos = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"skillIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint skillIndex
		{
			get { return _skillIndex; }
			set { _skillIndex = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"comboIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint comboIndex
		{
			get { return _comboIndex; }
			set { _comboIndex = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"hitDetectIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hitDetectIndex
		{
			get { return _hitDetectIndex; }
			set { _hitDetectIndex = value; }
		}
		[global::ProtoBuf.ProtoMember(6, Name = @"targets", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.DamageNoti.TargetInfo> targets
		{
			get { return _targets; }
		}

		/// <summary>
		/// A nested message, written length-prefixed once for each list entry under the parent's
		/// tag 6.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class TargetInfo
		{
			private uint _objectId;
			private obritia.Game.Vector _pos;
			/// <summary>
			/// pos and resultPos are two separate Vector messages, so a receiver gets both
			/// positions and can compare them.
			/// </summary>
			private obritia.Game.Vector _resultPos;
			/// <summary>
			/// hpDelta and resultHp are signed ints with TwosComplement rather than ZigZag
			/// encoding, so a value of 25 takes one byte on the wire while -25 takes ten.
			/// </summary>
			private int _hpDelta;
			private int _resultHp;
			private bool _critical;
			private bool _dead;
			/// <summary>
			/// The four elemental fields are plain uints; this class applies no scaling for the 10
			/// and 100 in their names and sends the numbers as given.
			/// </summary>
			private uint _elementalType;
			private uint _elementalInterval10;
			private uint _elementalDuration10;
			private uint _elementalValue100;
			/// <summary>
			/// pushed and gotoHitState are separate flags, so a target can be pushed without
			/// entering a hit state, or the other way round.
			/// </summary>
			private bool _pushed;
			private bool _gotoHitState;
			/// <summary>
			/// All thirteen members are required, so each entry writes every tag even when a value
			/// is 0 or false.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint objectId
			{
				get { return _objectId; }
				set { _objectId = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public obritia.Game.Vector pos
			{
				get { return _pos; }
				set { _pos = value; }
			}
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"resultPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public obritia.Game.Vector resultPos
			{
				get { return _resultPos; }
				set { _resultPos = value; }
			}
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"hpDelta", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int hpDelta
			{
				get { return _hpDelta; }
				set { _hpDelta = value; }
			}
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"resultHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int resultHp
			{
				get { return _resultHp; }
				set { _resultHp = value; }
			}
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"critical", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool critical
			{
				get { return _critical; }
				set { _critical = value; }
			}
			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"dead", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool dead
			{
				get { return _dead; }
				set { _dead = value; }
			}
			[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"elementalType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint elementalType
			{
				get { return _elementalType; }
				set { _elementalType = value; }
			}
			[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"elementalInterval10", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint elementalInterval10
			{
				get { return _elementalInterval10; }
				set { _elementalInterval10 = value; }
			}
			[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"elementalDuration10", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint elementalDuration10
			{
				get { return _elementalDuration10; }
				set { _elementalDuration10 = value; }
			}
			[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"elementalValue100", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint elementalValue100
			{
				get { return _elementalValue100; }
				set { _elementalValue100 = value; }
			}
			[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"pushed", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool pushed
			{
				get { return _pushed; }
				set { _pushed = value; }
			}
			[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"gotoHitState", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool gotoHitState
			{
				get { return _gotoHitState; }
				set { _gotoHitState = value; }
			}
		}
	}
}
