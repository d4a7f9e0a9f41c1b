/*
 * Defines a protobuf-net message holding two repeated fields: infos, a list of
 * CharacterInstanceInfo messages, and usingItemInfos, a list of the nested UsingItemInfo messages.
 * Both lists are created with the object and exposed only through getters, so protobuf-net fills
 * them by adding to the existing instances while reading.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class LoadSceneCompleteAns
	{
		/// <summary>
		/// Readonly and initialized here, so the list is never null, and an empty list simply
		/// writes no tag-1 entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.CharacterInstanceInfo> _infos = new global::System.Collections.Generic.List<obritia.Game.CharacterInstanceInfo>();
		private readonly global::System.Collections.Generic.List<obritia.Game.LoadSceneCompleteAns.UsingItemInfo> _usingItemInfos = new global::System.Collections.Generic.List<obritia.Game.LoadSceneCompleteAns.UsingItemInfo>();
		[global::ProtoBuf.ProtoMember(1, Name = @"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.CharacterInstanceInfo> infos
		{
			get { return _infos; }
		}
		[global::ProtoBuf.ProtoMember(2, Name = @"usingItemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.LoadSceneCompleteAns.UsingItemInfo> usingItemInfos
		{
			get { return _usingItemInfos; }
		}

		/// <summary>
		/// Each UsingItemInfo is written as its own length-prefixed sub-message inside the outer
		/// list.
		/// </summary>
		[global::ProtoBuf.ProtoContractAttribute()]
		public class UsingItemInfo
		{
			private uint _objectId;
			private uint _itemType;
			private float _restTime;
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"objectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint objectId
			{
				get { return _objectId; }
				set { _objectId = value; }
			}
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public uint itemType
			{
				get { return _itemType; }
				set { _itemType = value; }
			}
			/// <summary>
			/// restTime uses the Default format, which for a float is a fixed four-byte value
			/// rather than a varint.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"restTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public float restTime
			{
				get { return _restTime; }
				set { _restTime = value; }
			}
		}
	}
}
