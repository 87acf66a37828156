// Stand-in for Unity's UNET client (UnityEngine.Networking) over TCP: each message goes as its type
// (2 bytes), its length (4 bytes) and its bytes. Handlers run on the frame loop's thread. The game's
// server stand-in (stubs/GameServer) uses the same writer, reader and connection.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public abstract class MessageBase
	{
		public virtual void Serialize(NetworkWriter writer) { }
		public virtual void Deserialize(NetworkReader reader) { }
	}

	public class NetworkWriter
	{
		readonly MemoryStream m_Stream = new MemoryStream();
		readonly BinaryWriter w;

		public NetworkWriter() { w = new BinaryWriter(m_Stream); }

		/// <summary>
		/// Strings use BinaryWriter's form, a 7-bit length and then UTF-8, not UNET's 16-bit
		/// length, so only this file's NetworkReader reads them back; null is sent as empty.
		/// </summary>
		public void Write(string value) { w.Write(value ?? string.Empty); }
		public void Write(int value) { w.Write(value); }
		public void Write(long value) { w.Write(value); }
		public void Write(float value) { w.Write(value); }
		public void Write(bool value) { w.Write(value); }
		public void Write(Vector3 v) { w.Write(v.x); w.Write(v.y); w.Write(v.z); }
		public void Write(Quaternion q) { w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); }
		public byte[] ToArray() { w.Flush(); return m_Stream.ToArray(); }
	}

	public class NetworkReader
	{
		readonly BinaryReader r;

		public NetworkReader(byte[] buffer) { r = new BinaryReader(new MemoryStream(buffer)); }

		public int Position { get { return (int)r.BaseStream.Position; } }
		public int Length { get { return (int)r.BaseStream.Length; } }
		public byte[] ReadBytes(int count) { return r.ReadBytes(count); }
		public string ReadString() { return r.ReadString(); }
		public int ReadInt32() { return r.ReadInt32(); }
		public long ReadInt64() { return r.ReadInt64(); }
		public float ReadSingle() { return r.ReadSingle(); }
		public bool ReadBoolean() { return r.ReadBoolean(); }
		public Vector3 ReadVector3() { return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
		public Quaternion ReadQuaternion() { return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
	}

	public class MsgType
	{
		/// <summary>
		/// Error is never raised here: connection failures reach handlers only as Disconnect.
		/// </summary>
		public const short Connect = 32, Disconnect = 33, Error = 34;
	}

	public enum QosType { Reliable, UnreliableSequenced, ReliableFragmented }

	// UNET's channel and timeout settings; TCP needs none of them.
	public class ConnectionConfig
	{
		public int NetworkDropThreshold, OverflowDropThreshold, PingTimeout, ResendTimeout, MinUpdateTimeout, ConnectTimeout, DisconnectTimeout, MaxSentMessageQueueSize;
		/// <summary>
		/// Every channel gets 0 here, where UNET gives each added channel the next id.
		/// </summary>
		public byte AddChannel(QosType value) { return 0; }
	}

	public class NetworkMessage
	{
		public short msgType;
		public NetworkConnection conn;
		public NetworkReader reader;

		public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
		{
			TMsg msg = new TMsg();
			msg.Deserialize(reader);
			return msg;
		}
	}

	public class NetworkConnection
	{
		static int iNextId;
		public int connectionId = ++iNextId;
		readonly Stream m_Stream;

		public NetworkConnection(Stream stream) { m_Stream = stream; }

		public bool Send(short msgType, MessageBase msg)
		{
			NetworkWriter writer = new NetworkWriter();
			msg.Serialize(writer);
			return SendBytes(msgType, writer.ToArray());
		}

		public bool SendBytes(short msgType, byte[] bytes)
		{
			try
			{
				lock (m_Stream)
				{
					m_Stream.Write(BitConverter.GetBytes(msgType));
					m_Stream.Write(BitConverter.GetBytes(bytes.Length));
					m_Stream.Write(bytes);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		// The next message, or null once the connection is closed.
		public NetworkMessage Receive()
		{
			try
			{
				byte[] head = new byte[6];
				m_Stream.ReadExactly(head);
				byte[] body = new byte[BitConverter.ToInt32(head, 2)];
				m_Stream.ReadExactly(body);
				return new NetworkMessage { msgType = BitConverter.ToInt16(head, 0), conn = this, reader = new NetworkReader(body) };
			}
			catch (Exception)
			{
				return null;
			}
		}

		public void Disconnect() { m_Stream.Close(); }
		public override string ToString() { return "connection " + connectionId; }
	}

	public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

	public class NetworkClient
	{
		static readonly List<NetworkClient> clients = new List<NetworkClient>();
		readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();
		readonly ConcurrentQueue<NetworkMessage> queue = new ConcurrentQueue<NetworkMessage>();
		NetworkConnection m_Connection;
		volatile bool bClosed;

		public bool isConnected { get { return m_Connection != null && !bClosed; } }

		/// <summary>
		/// Both arguments are ignored and the answer is always true.
		/// </summary>
		public bool Configure(ConnectionConfig config, int maxConnections) { return true; }

		public void RegisterHandler(short msgType, NetworkMessageDelegate handler) { handlers[msgType] = handler; }

		// Connects in the background: Connect fires once connected; a failed connect or a dropped
		// connection fires Disconnect.
		public void Connect(string serverIp, int serverPort)
		{
			lock (clients) clients.Add(this);
			(string host, int port) = HostMap.Resolve(serverIp, serverPort);
			Task.Run(() =>
			{
				try
				{
					TcpClient tcp = new TcpClient();
					// A name that is neither in GAME_HOSTS nor local resolves to a null host, so
					// this throws and the client gets Disconnect without ever connecting.
					tcp.Connect(host, port);
					m_Connection = new NetworkConnection(tcp.GetStream());
					queue.Enqueue(new NetworkMessage { msgType = MsgType.Connect, conn = m_Connection });
					for (NetworkMessage msg; (msg = m_Connection.Receive()) != null;) queue.Enqueue(msg);
				}
				catch (Exception)
				{
				}
				if (!bClosed) queue.Enqueue(new NetworkMessage { msgType = MsgType.Disconnect, conn = m_Connection });
				bClosed = true;
			});
		}

		public bool Send(short msgType, MessageBase msg) { return isConnected && m_Connection.Send(msgType, msg); }

		// Asked for by the game: fires nothing.
		public void Disconnect()
		{
			bClosed = true;
			lock (clients) clients.Remove(this);
			m_Connection?.Disconnect();
		}

		internal static void Pump()
		{
			NetworkClient[] list;
			lock (clients) list = clients.ToArray();
			foreach (NetworkClient client in list)
			{
				while (clients.Contains(client) && client.queue.TryDequeue(out NetworkMessage msg))
				{
					if (client.handlers.TryGetValue(msg.msgType, out NetworkMessageDelegate handler)) EngineLoop.Guard("the handler of message " + msg.msgType, () => handler(msg));
					else Debug.Log("No handler for message " + msg.msgType + ": dropped");
				}
			}
		}

		internal static void CloseAll()
		{
			NetworkClient[] list;
			lock (clients) list = clients.ToArray();
			foreach (NetworkClient client in list) client.Disconnect();
		}
	}
}

namespace UnityEngine.Networking.NetworkSystem
{
	/// <summary>
	/// Has no errorCode field, unlike UNET's.
	/// </summary>
	public class ErrorMessage : MessageBase { }
}
