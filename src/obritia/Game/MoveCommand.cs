/*
 * Defines a protobuf-net message with two required Vector fields, curPos and destPos, and a
 * required float rot_y; it carries no objectId.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class MoveCommand
	{
		private obritia.Game.Vector _curPos;
		private obritia.Game.Vector _destPos;
		private float _rot_y;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"curPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.Vector curPos
		{
			get { return _curPos; }
			set { _curPos = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"destPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.Vector destPos
		{
			get { return _destPos; }
			set { _destPos = value; }
		}
		/// <summary>
		/// rot_y uses the Default format, so the float is written as four fixed bytes after header
		/// byte 0x1D.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"rot_y", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public float rot_y
		{
			get { return _rot_y; }
			set { _rot_y = value; }
		}
	}
}
