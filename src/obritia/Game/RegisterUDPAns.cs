/*
 * Defines a protobuf-net message holding only a required uint usn under tag 1.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class RegisterUDPAns
	{
		private uint _usn;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"usn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint usn
		{
			get { return _usn; }
			set { _usn = value; }
		}
	}
}
