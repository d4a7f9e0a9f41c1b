/*
 * Announces one player entering a room, carrying a required player record and an optional
 * death-match record that protobuf-net serializes as nested messages.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class EnterRoomNoti
	{
		private obritia.Game.CharacterTotalInfo _player;
		private obritia.Game.DeathMatchRecord _deathMatchRec;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.CharacterTotalInfo player
		{
			get { return _player; }
			set { _player = value; }
		}
		/// <summary>
		/// With IsRequired false and a null deathMatchRec, protobuf-net omits tag 2 entirely.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"deathMatchRec", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public obritia.Game.DeathMatchRecord deathMatchRec
		{
			get { return _deathMatchRec; }
			set { _deathMatchRec = value; }
		}
	}
}
