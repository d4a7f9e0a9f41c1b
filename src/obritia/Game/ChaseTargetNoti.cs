/*
 * Announces that one object is chasing another: the ids of the mover and its target, the mover's
 * position and y rotation, and its speed. protobuf-net serializes it through five tagged
 * pass-through properties.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ChaseTargetNoti
	{
		private uint _objectId;
		private uint _targetObjectId;
		private obritia.Game.Vector _pos;
		/// <summary>
		/// rot_y and speed are floats in Default format, each a fixed four bytes on the wire; the
		/// class applies no range or unit to them.
		/// </summary>
		private float _rot_y;
		private float _speed;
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
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"speed", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public float speed
		{
			get { return _speed; }
			set { _speed = value; }
		}
	}
}
