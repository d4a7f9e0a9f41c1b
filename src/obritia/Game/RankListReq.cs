/*
 * Defines a protobuf-net message holding a repeated list of the nested Item type, each Item
 * pairing a name string with a rankTable uint.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class RankListReq
	{
		/// <summary>
		/// Get-only and readonly, so protobuf-net adds decoded Items to this instance, and callers
		/// fill it the same way.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.RankListReq.Item> _items = new global::System.Collections.Generic.List<obritia.Game.RankListReq.Item>();
		[global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.RankListReq.Item> items
		{
			get { return _items; }
		}

		[global::ProtoBuf.ProtoContractAttribute()]
		public class Item
		{
			private string _name;
			private uint _rankTable;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string name
			{
				get { return _name; }
				set { _name = value; }
			}
			/// <summary>
			/// Tags are scoped per message, so Item's tags 1 and 2 are separate from the outer
			/// list's tag 1.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"rankTable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint rankTable
			{
				get { return _rankTable; }
				set { _rankTable = value; }
			}
		}
	}
}
