/*
 * Container contract pairing a required ver number with a list of Transaction records, serialized
 * as one message.
 */
using System.Collections.Generic;

namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class SavedTransactions
	{
		private uint _ver;
		/// <summary>
		/// Readonly and never null. Items are added to it, and deserializing appends each tag 2
		/// entry.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Shop.Transaction> _trs = new global::System.Collections.Generic.List<obritia.Shop.Transaction>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ver
		{
			get { return _ver; }
			set { _ver = value; }
		}
		[global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Shop.Transaction> trs
		{
			get { return _trs; }
		}
	}
}
