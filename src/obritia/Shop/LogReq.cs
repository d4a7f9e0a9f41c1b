/*
 * Single-field contract carrying one required logCode, which is always written even when it is
 * zero.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class LogReq {

		private uint _logCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"logCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint logCode
		{
			get { return _logCode; }
			set { _logCode = value; }
		}
	}
}
