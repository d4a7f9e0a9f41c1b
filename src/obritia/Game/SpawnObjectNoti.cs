/*
 * Holds a batch of SpawnObjectInfo entries as one protobuf-net message; the list under tag 1 is
 * its only field.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class SpawnObjectNoti
	{
		private readonly global::System.Collections.Generic.List<obritia.Game.SpawnObjectInfo> _objects = new global::System.Collections.Generic.List<obritia.Game.SpawnObjectInfo>();
		/// <summary>
		/// There is no setter, so protobuf-net adds decoded entries into the list built with the
		/// object; a message with no entries reads back as an empty list, never null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = @"objects", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<obritia.Game.SpawnObjectInfo> objects
		{
			get { return _objects; }
		}
	}
}
