/*
 * Keeps one TCP connection, and optionally a UDP socket to the same host, with one background
 * thread per socket that frames incoming packets into a shared queue the game drains through
 * RecvPacket. _sendLock guards the socket fields and the connected flag. A thread whose socket is
 * no longer current exits quietly, so a newer connection is untouched. Failures become text for
 * GetErrorMessage instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// One packet on TCP and in one UDP datagram: an 8 byte little-endian header (payload length u16,
// message id u16, room number u32), then the protobuf payload.
public class SEPNetClient
{
	public const int HeaderSize = 8;

	public delegate void OnConnected(SocketError e);
	public delegate void OnClosed();

	private class Packet
	{
		public ushort msgType;
		public MemoryStream stream;
	}

	private Socket _tcp = null;
	/// <summary>
	/// Volatile because the UDP thread reads it without the lock in its loop check.
	/// </summary>
	private volatile Socket _udp = null;
	private volatile bool _connected = false;
	private OnClosed _onClosed = null;
	private string _errorMessage = string.Empty;
	private Queue<Packet> _recvQueue = new Queue<Packet>();
	private object _sendLock = new object();
	private DateTime _lastSendTime = DateTime.Now;
	private DateTime _lastRecvTime = DateTime.Now;

	/// <summary>
	/// Returns false at once only for an unparsable address or when a connection is already
	/// claimed. Otherwise the outcome arrives through onConnected, which is called on the connect
	/// thread, not on the caller's thread.
	/// </summary>
	public bool AsyncConnect(string ip, ushort port, OnConnected onConnected, OnClosed onClosed)
	{
		IPAddress address;
		if (false == IPAddress.TryParse(ip, out address))
		{
			_errorMessage = "invalid address " + ip;
			return false;
		}

		Socket tcp = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		tcp.NoDelay = true;
		// Checking and claiming _tcp under one lock lets only one caller win; the loser closes its
		// own unused socket.
		lock (_sendLock)
		{
			if (null != _tcp)
			{
				_errorMessage = "already connecting or connected";
				tcp.Close();
				return false;
			}
			_tcp = tcp;
			_onClosed = onClosed;
		}
		lock (_recvQueue)
		{
			_recvQueue.Clear();
		}

		Thread thread = new Thread(() =>
		{
			SocketError error = SocketError.Success;
			try
			{
				tcp.Connect(new IPEndPoint(address, port));
			}
			catch (SocketException e)
			{
				error = e.SocketErrorCode;
			}
			catch (ObjectDisposedException)
			{
				error = SocketError.OperationAborted;
			}

			lock (_sendLock)
			{
				// Close, possibly followed by a new AsyncConnect, has replaced _tcp, so this
				// thread neither reports a result nor starts receiving.
				if (tcp != _tcp)
				{
					// closed while connecting
					tcp.Close();
					return;
				}

				if (SocketError.Success == error)
				{
					_connected = true;
					_lastRecvTime = DateTime.Now;
				}
				else
				{
					_errorMessage = "connect failed: " + error;
					_tcp = null;
					tcp.Close();
				}
			}

			if (null != onConnected)
			{
				// Called outside the lock, so onConnected may itself call SendPacket or Close.
				Callback(() => onConnected(error));
			}

			if (SocketError.Success == error)
			{
				ReceiveTcp(tcp);
			}
		});
		thread.IsBackground = true;
		thread.Start();
		return true;
	}

	private void ReceiveTcp(Socket tcp)
	{
		byte[] header = new byte[HeaderSize];
		try
		{
			// Each packet is the header followed by exactly len payload bytes; header bytes 05 00
			// give len 5 on a little-endian host. A peer that closes mid-packet ends the loop just
			// like a clean close.
			while (ReadFull(tcp, header, HeaderSize))
			{
				ushort len = BitConverter.ToUInt16(header, 0);
				byte[] payload = new byte[len];
				if (false == ReadFull(tcp, payload, len))
				{
					break;
				}
				Enqueue(BitConverter.ToUInt16(header, 2), payload, len);
			}
		}
		catch (SocketException e)
		{
			_errorMessage = "receive failed: " + e.SocketErrorCode;
		}
		catch (ObjectDisposedException)
		{
		}

		lock (_sendLock)
		{
			// If _tcp has changed, either Close already ran or a newer connection owns the fields,
			// and that connection must not be closed here.
			if (tcp != _tcp)
			{
				return;
			}
		}
		Close();
	}

	/// <summary>
	/// Receive may return fewer bytes than asked, hence the loop, and a return of 0 means the peer
	/// shut down. With len 0 it returns true without reading, so empty payloads pass through.
	/// </summary>
	private static bool ReadFull(Socket s, byte[] buf, int len)
	{
		int read = 0;
		while (read < len)
		{
			int n = s.Receive(buf, read, len - read, SocketFlags.None);
			if (0 == n)
			{
				return false;
			}
			read += n;
		}
		return true;
	}

	private void Enqueue(ushort msgType, byte[] buf, int len)
	{
		Packet p = new Packet();
		p.msgType = msgType;
		// The stream is read-only, but handlers can still reach its buffer through GetBuffer.
		p.stream = new MemoryStream(buf, 0, len, false, true);
		lock (_recvQueue)
		{
			_recvQueue.Enqueue(p);
		}
		SetLastRecvTime();
	}

	public bool IsConnected()
	{
		return _connected;
	}

	/// <summary>
	/// Only the call that finds _tcp set closes the sockets; any later call returns at once.
	/// onClosed fires only if the connection had completed, so closing during a connect reports
	/// nothing.
	/// </summary>
	public void Close()
	{
		Socket tcp;
		bool wasConnected;
		lock (_sendLock)
		{
			tcp = _tcp;
			wasConnected = _connected;
			_tcp = null;
			_connected = false;
		}

		if (null == tcp)
		{
			return;
		}

		tcp.Close();
		DisconnectUDP();

		OnClosed onClosed = _onClosed;
		if (wasConnected && null != onClosed)
		{
			Callback(() => onClosed());
		}
	}

	// an exception in a callback on a socket thread ends only the callback, as in the Unity player
	private void Callback(Action callback)
	{
		try
		{
			callback();
		}
		catch (Exception e)
		{
			_errorMessage = "callback failed: " + e.Message;
		}
	}

	/// <summary>
	/// Frames len bytes of buf: len 5, msgType 3 and roomNo 7 give the header 05 00 03 00 07 00 00
	/// 00 on a little-endian host. Because len is a ushort, a payload is capped at 65535 bytes.
	/// </summary>
	public bool SendPacket(ushort msgType, uint roomNo, byte[] buf, ushort len, bool udp = false)
	{
		byte[] packet = new byte[HeaderSize + len];
		BitConverter.GetBytes(len).CopyTo(packet, 0);
		BitConverter.GetBytes(msgType).CopyTo(packet, 2);
		BitConverter.GetBytes(roomNo).CopyTo(packet, 4);
		Buffer.BlockCopy(buf, 0, packet, HeaderSize, len);

		// Holding the lock across Send keeps packets from two threads from interleaving and makes
		// Close wait for any send in progress.
		lock (_sendLock)
		{
			// A UDP send fails when there is no UDP socket; it never falls back to TCP.
			Socket s = udp ? _udp : _tcp;
			if (false == _connected || null == s)
			{
				return false;
			}

			try
			{
				s.Send(packet);
			}
			catch (SocketException e)
			{
				_errorMessage = "send failed: " + e.SocketErrorCode;
				return false;
			}
			catch (ObjectDisposedException)
			{
				return false;
			}
		}

		SetLastSendTime();
		return true;
	}

	/// <summary>
	/// Never blocks: an empty queue returns null and leaves msgType unchanged.
	/// </summary>
	public MemoryStream RecvPacket(ref ushort msgType)
	{
		lock (_recvQueue)
		{
			if (0 == _recvQueue.Count)
			{
				return null;
			}
			Packet p = _recvQueue.Dequeue();
			msgType = p.msgType;
			return p.stream;
		}
	}

	/// <summary>
	/// Uses the TCP peer's address with the given port. The DisconnectUDP call first makes a second
	/// call replace the old socket, whose thread then exits.
	/// </summary>
	public bool ConnectUDP(ushort port)
	{
		DisconnectUDP();

		Socket tcp = _tcp;
		if (false == _connected || null == tcp)
		{
			return false;
		}

		Socket udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
		try
		{
			udp.Connect(new IPEndPoint(((IPEndPoint)tcp.RemoteEndPoint).Address, port));
		}
		catch (SocketException e)
		{
			_errorMessage = "udp connect failed: " + e.SocketErrorCode;
			udp.Close();
			return false;
		}

		lock (_sendLock)
		{
			_udp = udp;
		}

		Thread thread = new Thread(() =>
		{
			byte[] buf = new byte[HeaderSize + ushort.MaxValue];
			while (udp == _udp)
			{
				int n;
				try
				{
					n = udp.Receive(buf);
				}
				catch (SocketException)
				{
					// a refused datagram is reported on the next receive: keep listening
					continue;
				}
				catch (ObjectDisposedException)
				{
					break;
				}

				// Drops datagrams shorter than the header or shorter than their stated length:
				// with len 5, n = 13 keeps the payload, while n = 12 drops it.
				int len = n < HeaderSize ? -1 : BitConverter.ToUInt16(buf, 0);
				if (len < 0 || n - HeaderSize < len)
				{
					continue;
				}
				byte[] payload = new byte[len];
				Buffer.BlockCopy(buf, HeaderSize, payload, 0, len);
				Enqueue(BitConverter.ToUInt16(buf, 2), payload, len);
			}
		});
		thread.IsBackground = true;
		thread.Start();
		return true;
	}

	public void DisconnectUDP()
	{
		Socket udp;
		lock (_sendLock)
		{
			udp = _udp;
			_udp = null;
		}

		if (null != udp)
		{
			udp.Close();
		}
	}

	public string GetErrorMessage()
	{
		return _errorMessage;
	}

	public void SetLastSendTime()
	{
		_lastSendTime = DateTime.Now;
	}

	public void SetLastRecvTime()
	{
		_lastRecvTime = DateTime.Now;
	}

	public DateTime GetLastSendTime()
	{
		return _lastSendTime;
	}

	public DateTime GetLastRecvTime()
	{
		return _lastRecvTime;
	}
}
