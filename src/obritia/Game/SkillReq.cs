/*
 * Defines a protobuf-net message of seven fields: objectId, pos, rot_y, skillIndex, comboIndex and
 * targetObjectId are required, and skillTargetPos is the one optional Vector.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class SkillReq
	{
		private uint _objectId;
		private obritia.Game.Vector _pos;
		private float _rot_y;
		/// <summary>
		/// skillIndex is a signed int while comboIndex is a uint; in the TwosComplement format a
		/// skillIndex of -1 is written as ten bytes, not one.
		/// </summary>
		private int _skillIndex;
		private uint _comboIndex;
		private uint _targetObjectId;
		private obritia.Game.Vector _skillTargetPos;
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
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"rot_y", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public float rot_y
		{
			get { return _rot_y; }
			set { _rot_y = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"skillIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skillIndex
		{
			get { return _skillIndex; }
			set { _skillIndex = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"comboIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint comboIndex
		{
			get { return _comboIndex; }
			set { _comboIndex = value; }
		}
		/// <summary>
		/// targetObjectId is required, so a zero value is still written rather than left out.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"targetObjectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint targetObjectId
		{
			get { return _targetObjectId; }
			set { _targetObjectId = value; }
		}
		/// <summary>
		/// With IsRequired false, a null skillTargetPos writes nothing under tag 7 and reads back
		/// as null, so code using it must handle the null case.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"skillTargetPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.Vector skillTargetPos
		{
			get { return _skillTargetPos; }
			set { _skillTargetPos = value; }
		}
	}
}
