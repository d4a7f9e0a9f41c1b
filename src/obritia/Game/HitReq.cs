/*
 * Reports one hit as a protobuf-net message. It names the attacking object; the skill, combo and
 * hit-detection indexes; the attacker's position; a no-damage flag; and the list of targets. Each
 * target is a nested TargetInfo with its own object id, attack rotation, critical flag and
 * position. Every scalar field at both levels is required and always written. targets is an
 * optional repeated field whose list exists from construction.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class HitReq
	{
		private uint _objectId;
		private uint _skillIndex;
		private uint _comboIndex;
		private uint _hitDetectIndex;
		private obritia.Game.Vector _attackerPos;
		private bool _noDamage;
		/// <summary>
		/// An empty targets list writes nothing. On reading, each incoming TargetInfo is appended
		/// to this same list instance, which is why the list has no setter.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.HitReq.TargetInfo> _targets = new global::System.Collections.Generic.List<obritia.Game.HitReq.TargetInfo>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"skillIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint skillIndex
		{
			get { return _skillIndex; }
			set { _skillIndex = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"comboIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint comboIndex
		{
			get { return _comboIndex; }
			set { _comboIndex = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"hitDetectIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hitDetectIndex
		{
			get { return _hitDetectIndex; }
			set { _hitDetectIndex = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"attackerPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.Vector attackerPos
		{
			get { return _attackerPos; }
			set { _attackerPos = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"noDamage", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool noDamage
		{
			get { return _noDamage; }
			set { _noDamage = value; }
		}
		[global::ProtoBuf.ProtoMember(7, Name = @"targets", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.HitReq.TargetInfo> targets
		{
			get { return _targets; }
		}

		/// <summary>
		/// TargetInfo is a separate contract nested in HitReq. Its tags 1 to 4 are numbered apart
		/// from HitReq's, so its objectId and HitReq.objectId never collide.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class TargetInfo
		{
			private uint _objectId;
			/// <summary>
			/// For a float, DataFormat.Default means a fixed four-byte field, not a varint.
			/// </summary>
			private float _attackRotation;
			private bool _critical;
			private obritia.Game.Vector _pos;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint objectId
			{
				get { return _objectId; }
				set { _objectId = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"attackRotation", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public float attackRotation
			{
				get { return _attackRotation; }
				set { _attackRotation = value; }
			}
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"critical", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool critical
			{
				get { return _critical; }
				set { _critical = value; }
			}
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public obritia.Game.Vector pos
			{
				get { return _pos; }
				set { _pos = value; }
			}
		}
	}
}
