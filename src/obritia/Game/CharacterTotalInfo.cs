/*
 * Bundles a character's profile, its optional live state, the ready and red-team flags, and lists
 * of equipped items and skills into one protocol-buffer message. Both lists are created with the
 * object and exposed without setters, so protobuf-net fills them by adding to the existing
 * instances.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class CharacterTotalInfo
	{
		private obritia.Game.CharacterSimpleInfo _simpleInfo;
		/// <summary>
		/// Unlike the other members, tag 2 is optional: a null value writes nothing, and a receiver
		/// that gets no tag 2 keeps null here.
		/// </summary>
		private obritia.Game.CharacterInstanceInfo _instanceInfo;
		private bool _ready;
		private bool _redTeam;
		/// <summary>
		/// Readonly and set here, so items and skills are never null; an empty list writes no tag
		/// at all.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.EquipedItemInfo> _items = new global::System.Collections.Generic.List<obritia.Game.EquipedItemInfo>();
		private readonly global::System.Collections.Generic.List<obritia.Game.EquipedSkillInfo> _skills = new global::System.Collections.Generic.List<obritia.Game.EquipedSkillInfo>();
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"simpleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.CharacterSimpleInfo simpleInfo
		{
			get { return _simpleInfo; }
			set { _simpleInfo = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"instanceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.CharacterInstanceInfo instanceInfo
		{
			get { return _instanceInfo; }
			set { _instanceInfo = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"ready", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool ready
		{
			get { return _ready; }
			set { _ready = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"redTeam", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool redTeam
		{
			get { return _redTeam; }
			set { _redTeam = value; }
		}
		/// <summary>
		/// A repeated field without IsRequired; because there is no setter, callers add entries to
		/// or clear the returned list.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.EquipedItemInfo> items
		{
			get { return _items; }
		}
		[global::ProtoBuf.ProtoMember(6, Name = @"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.EquipedSkillInfo> skills
		{
			get { return _skills; }
		}
	}
}
