/*
 * Defines a protobuf-net message for a ranked slice: a success flag, reqMyRank, an optional
 * myRank, a repeated infos list of RankInfo, totalCount, rewardExist, an optional nested
 * RankReward and restSeconds. myRank and reward are the only two fields marked not required, so
 * protobuf-net leaves them out when they are null, and they come back null when absent. Nothing in
 * the type links reqMyRank to myRank or rewardExist to reward, so a flag and its object can
 * disagree unless the sender keeps them in step.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class RankRangeAns
	{
		private bool _success;
		private bool _reqMyRank;
		private obritia.Game.RankInfo _myRank;
		/// <summary>
		/// Readonly and initialized, so infos is empty rather than null when no entries arrive.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.RankInfo> _infos = new global::System.Collections.Generic.List<obritia.Game.RankInfo>();
		private uint _totalCount;
		private bool _rewardExist;
		private obritia.Game.RankRangeAns.RankReward _reward;
		private uint _restSeconds;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"reqMyRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool reqMyRank
		{
			get { return _reqMyRank; }
			set { _reqMyRank = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"myRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.RankInfo myRank
		{
			get { return _myRank; }
			set { _myRank = value; }
		}
		[global::ProtoBuf.ProtoMember(4, Name = @"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.RankInfo> infos
		{
			get { return _infos; }
		}
		/// <summary>
		/// totalCount is carried separately from infos, so its value is not tied to the number of
		/// entries in this message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"totalCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint totalCount
		{
			get { return _totalCount; }
			set { _totalCount = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"rewardExist", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool rewardExist
		{
			get { return _rewardExist; }
			set { _rewardExist = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.RankRangeAns.RankReward reward
		{
			get { return _reward; }
			set { _reward = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"restSeconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint restSeconds
		{
			get { return _restSeconds; }
			set { _restSeconds = value; }
		}

		/// <summary>
		/// RankReward is written as a length-prefixed sub-message under tag 7 only when reward is
		/// set; its own three uints use tags 1 to 3.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class RankReward
		{
			private uint _lastRank;
			private uint _rewardBp;
			private uint _rewardGem;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"lastRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint lastRank
			{
				get { return _lastRank; }
				set { _lastRank = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"rewardBp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint rewardBp
			{
				get { return _rewardBp; }
				set { _rewardBp = value; }
			}
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"rewardGem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint rewardGem
			{
				get { return _rewardGem; }
				set { _rewardGem = value; }
			}
		}
	}
}
