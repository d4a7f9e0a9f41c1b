/*
 * Passes each packet stream to the handler registered for its id; registering an id again replaces
 * its handler, and packets with unregistered ids are ignored.
 */
using System.Collections.Generic;
using System.IO;

public class NetDispatcher
{
	public delegate void PacketHandler(MemoryStream s);

	private Dictionary<int, PacketHandler> _handlers = new Dictionary<int, PacketHandler>();

	public void AddPacketHandler(int id, PacketHandler handler)
	{
		_handlers[id] = handler;
	}

	public void Dispatch(ushort id, MemoryStream s)
	{
		PacketHandler handler;
		if (_handlers.TryGetValue(id, out handler))
		{
			handler(s);
		}
	}
}
