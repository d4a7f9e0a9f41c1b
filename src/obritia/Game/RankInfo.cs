/*
 * Defines a protobuf-net message describing one rank entry: name, an exist flag, a 64-bit point
 * value and a rank, all required. RankListAns and RankRangeAns both carry it.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class RankInfo
	{
		private string _name;
		private bool _exist;
		/// <summary>
		/// point is a ulong while rank is a uint, so point can hold values past 4294967295 that
		/// rank cannot.
		/// </summary>
		private ulong _point;
		private uint _rank;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"exist", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool exist
		{
			get { return _exist; }
			set { _exist = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong point
		{
			get { return _point; }
			set { _point = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
	}
}
