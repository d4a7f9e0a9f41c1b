/*
 * Carries the reply to a room-entry request as a protobuf-net message: a result code, whether fast
 * entry applied, the room number, host object id, room state, UDP port, and lists of player and
 * death-match records. The scalar fields have get/set properties. The two lists are created with
 * the object and exposed without setters, so both deserialization and callers fill them by
 * appending rather than by replacing the list.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class EnterRoomAns
	{
		private obritia.Game.EnterRoomAns.Error _errorCode;
		private bool _fastEnter;
		private uint _roomNo;
		private uint _hostObjectId;
		private obritia.Game.RoomState _roomState;
		/// <summary>
		/// players and deathMatchRecs are optional repeated fields. An empty list writes nothing,
		/// and each element is written as its own length-prefixed entry under tag 6 or 7.
		/// </summary>
		private readonly global::System.Collections.Generic.List<obritia.Game.CharacterTotalInfo> _players = new global::System.Collections.Generic.List<obritia.Game.CharacterTotalInfo>();
		private readonly global::System.Collections.Generic.List<obritia.Game.DeathMatchRecord> _deathMatchRecs = new global::System.Collections.Generic.List<obritia.Game.DeathMatchRecord>();
		private uint _udpPort;
		/// <summary>
		/// The tag number, not the property's position, fixes the wire layout. IsRequired makes
		/// protobuf-net write the field even at its default, so an errorCode of 0 or a false
		/// fastEnter still appears in the output.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Game.EnterRoomAns.Error errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"fastEnter", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool fastEnter
		{
			get { return _fastEnter; }
			set { _fastEnter = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"roomNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint roomNo
		{
			get { return _roomNo; }
			set { _roomNo = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"hostObjectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint hostObjectId
		{
			get { return _hostObjectId; }
			set { _hostObjectId = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"roomState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Game.RoomState roomState
		{
			get { return _roomState; }
			set { _roomState = value; }
		}
		[global::ProtoBuf.ProtoMember(6, Name = @"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.CharacterTotalInfo> players
		{
			get { return _players; }
		}
		[global::ProtoBuf.ProtoMember(7, Name = @"deathMatchRecs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.DeathMatchRecord> deathMatchRecs
		{
			get { return _deathMatchRecs; }
		}
		/// <summary>
		/// udpPort keeps tag 8 even though it follows the lists. Moving properties within the class
		/// leaves the format unchanged, but changing a number does not.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"udpPort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint udpPort
		{
			get { return _udpPort; }
			set { _udpPort = value; }
		}

		public enum Error
		{
		}
	}
}
