/*
 * Defines a protobuf-net message holding one repeated field, infos, a list of RankInfo messages
 * under tag 1.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class RankListAns
	{
		/// <summary>
		/// Initialized here and never null; an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.RankInfo> _infos = new global::System.Collections.Generic.List<obritia.Game.RankInfo>();
		[global::ProtoBuf.ProtoMember(1, Name = @"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.RankInfo> infos
		{
			get { return _infos; }
		}
	}
}
