/*
 * Carries an object id, an integer x/z position as a nested Vector, and a float rotation about y.
 * Its tags and types match SyncPosRotReq field for field, so the bytes of one parse as the other.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class SyncPosNoti
	{
		private uint _objectId;
		private obritia.Game.Vector _pos;
		private float _rot_y;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint objectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}
		/// <summary>
		/// Vector has only x and z, so this message has no height component.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.Vector pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		/// <summary>
		/// A float under DataFormat.Default is a fixed 32-bit value and always takes four bytes on
		/// the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"rot_y", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public float rot_y
		{
			get { return _rot_y; }
			set { _rot_y = value; }
		}
	}
}
