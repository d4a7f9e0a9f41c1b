/*
 * Integer position with x and z components and no y. The position sync messages nest it as a
 * sub-message.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class Vector
	{
		private int _x;
		private int _z;
		/// <summary>
		/// TwosComplement sends an int as a plain varint, so a negative value such as -1 takes ten
		/// bytes while 5 takes one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int x
		{
			get { return _x; }
			set { _x = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"z", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int z
		{
			get { return _z; }
			set { _z = value; }
		}
	}
}
