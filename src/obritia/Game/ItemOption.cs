/*
 * Stores one item option as an index, a uint value and a locked flag. All three are required
 * protobuf-net fields, so a zero val or a false locked is still written.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class ItemOption
	{
		private uint _index;
		private uint _val;
		private bool _locked;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint index
		{
			get { return _index; }
			set { _index = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"val", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint val
		{
			get { return _val; }
			set { _val = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"locked", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool locked
		{
			get { return _locked; }
			set { _locked = value; }
		}
	}
}
