// Stand-in for the game's server, which can't be had: select_server.php over HTTP and the message
// server over TCP, on loopback only, plain and in memory. It reads each message in the order that the
// client's Serialize writes it and answers in the order that the client's Deserialize reads it.
// Settings: SERVER_HTTP_PORT (8080) and SERVER_PORT (8443) by hand; SERVER_VERSION (the game's
// Application.version), SERVER_NAME ("gameserver") and SERVER_COUNTRY ("US").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;

public class GameServer
{
	class User
	{
		public long id;
		public string unique_id, name, facebook_id = string.Empty, char_data = string.Empty, country;
		public int win, lost, draw, points, goals_for, goals_against;
		public NetworkConnection conn;
		public string rival;

		// Facebook names go out as "name|facebook_id", as the client splits them.
		public string Shown { get { return facebook_id.Length > 0 ? name + "|" + facebook_id : name; } }
	}

	// An answer the client reads as one string.
	class Response : MessageBase
	{
		public string text;
		public override void Serialize(NetworkWriter writer) { writer.Write(text); }
	}

	class Answer : MessageBase
	{
		public Action<NetworkWriter> write;
		public override void Serialize(NetworkWriter writer) { write(writer); }
	}

	static string Setting(string name, string fallback) { return Environment.GetEnvironmentVariable(name) ?? fallback; }

	readonly string strVersion = Setting("SERVER_VERSION", Application.version);
	readonly string strName = Setting("SERVER_NAME", "gameserver");
	readonly string strCountry = Setting("SERVER_COUNTRY", "US");
	readonly Dictionary<string, User> users = new Dictionary<string, User>();
	readonly Dictionary<int, string> waiting = new Dictionary<int, string>();
	readonly HttpListener http = new HttpListener();
	readonly TcpListener tcp;
	public readonly int HttpPort, Port;

	public static void Main()
	{
		GameServer server = new GameServer(int.Parse(Setting("SERVER_HTTP_PORT", "8080")), int.Parse(Setting("SERVER_PORT", "8443")));
		Console.WriteLine("Game server: select_server.php on port " + server.HttpPort + ", messages on port " + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}

	// Port 0 takes a free port.
	public GameServer(int httpPort, int port)
	{
		tcp = new TcpListener(IPAddress.Loopback, port);
		tcp.Start();
		Port = ((IPEndPoint)tcp.LocalEndpoint).Port;
		HttpPort = httpPort;
		if (HttpPort == 0)
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			HttpPort = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
		}
		http.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
		http.Start();
		new Thread(ServeHttp) { IsBackground = true }.Start();
		new Thread(Accept) { IsBackground = true }.Start();
	}

	// The server going down: its listeners close and its players' connections drop.
	public void Stop()
	{
		http.Close();
		tcp.Stop();
		lock (users) foreach (User user in users.Values) user.conn?.Disconnect();
	}

	void ServeHttp()
	{
		try
		{
			while (true)
			{
				HttpListenerContext context = http.GetContext();
				bool found = context.Request.Url.AbsolutePath == "/select_server.php";
				byte[] body = Encoding.UTF8.GetBytes(found ? strVersion + "|" + strName : "not found");
				context.Response.StatusCode = found ? 200 : 404;
				context.Response.OutputStream.Write(body);
				context.Response.Close();
			}
		}
		catch (Exception)
		{
		}
	}

	void Accept()
	{
		try
		{
			while (true)
			{
				TcpClient client = tcp.AcceptTcpClient();
				new Thread(() => Serve(new NetworkConnection(client.GetStream()))) { IsBackground = true }.Start();
			}
		}
		catch (Exception)
		{
		}
	}

	void Serve(NetworkConnection conn)
	{
		User user = null;
		for (NetworkMessage msg; (msg = conn.Receive()) != null;)
		{
			lock (users)
			{
				try
				{
					user = Handle(conn, msg, user);
				}
				catch (Exception e)
				{
					Console.WriteLine("Bad message " + msg.msgType + ": " + e.Message);
				}
			}
			if (user == null && msg.msgType == Networking_msgType.Login) break;
		}
		conn.Disconnect();
		lock (users)
		{
			if (user == null) return;
			foreach (int room in waiting.Where(w => w.Value == user.unique_id).Select(w => w.Key).ToList()) waiting.Remove(room);
			if (user.rival != null) QuitMatch(user);
			user.conn = null;
		}
	}

	// The user behind the connection, once logged in.
	User Handle(NetworkConnection conn, NetworkMessage msg, User user)
	{
		NetworkReader r = msg.reader;
		short type = msg.msgType;
		if (type == Networking_msgType.Login) return Login(conn, r);
		if (user == null) return null;
		if (type == Networking_msgType.SaveCharacter)
		{
			User u = Find(r.ReadString());
			u.char_data = r.ReadString();
		}
		else if (type == Networking_msgType.ConnectFacebook)
		{
			User u = Find(r.ReadString());
			u.facebook_id = r.ReadString();
			u.name = r.ReadString();
			conn.Send(type, new Response { text = u.Shown });
		}
		else if (type == Networking_msgType.StartMatch)
		{
			StartMatch(Find(r.ReadString()), r.ReadInt32());
		}
		else if (type == Networking_msgType.CancelMatch)
		{
			string id = r.ReadString();
			foreach (int room in waiting.Where(w => w.Value == id).Select(w => w.Key).ToList()) waiting.Remove(room);
			conn.Send(type, new Response { text = "OK" });
		}
		else if (type == Networking_msgType.SaveMatch || type == Networking_msgType.SaveOfflineMatch)
		{
			User u = Find(r.ReadString());
			if (type == Networking_msgType.SaveMatch) r.ReadString();
			int mine = r.ReadInt32(), theirs = r.ReadInt32();
			u.rival = null;
			if (mine > theirs) { u.win++; u.points += 3; }
			else if (mine < theirs) u.lost++;
			else { u.draw++; u.points += 1; }
			u.goals_for += mine;
			u.goals_against += theirs;
			// Both answer as SaveMatch, the answer that the client reads into the lobby.
			conn.Send(Networking_msgType.SaveMatch, new Response { text = string.Join("~", u.win, u.lost, u.draw, u.points, u.points, u.goals_for, u.goals_against, Rank(u), TopList()) });
		}
		else if (type == Networking_msgType.QuitMatch)
		{
			QuitMatch(Find(r.ReadString()));
		}
		else if (type == Networking_msgType.PlayerMove || type == Networking_msgType.BallMove || type == Networking_msgType.SendCommand || type == Networking_msgType.SendShoot)
		{
			// What follows the rival's id goes on to the rival unchanged.
			User rival = Find(r.ReadString());
			if (rival != null && rival.conn != null) rival.conn.SendBytes(type, r.ReadBytes(r.Length - r.Position));
		}
		return user;
	}

	User Login(NetworkConnection conn, NetworkReader r)
	{
		r.ReadInt32();
		r.ReadInt32();
		string unique_id = r.ReadString();
		if (r.ReadString() != strVersion)
		{
			Console.WriteLine("Login refused: another version");
			return null;
		}
		string facebook_id = r.ReadString(), facebook_name = r.ReadString();
		User user = Find(unique_id) ?? (facebook_id.Length > 0 ? users.Values.FirstOrDefault(u => u.facebook_id == facebook_id) : null);
		if (user == null)
		{
			user = new User { id = users.Count + 1, unique_id = unique_id, country = strCountry, facebook_id = facebook_id };
			user.name = facebook_id.Length > 0 ? facebook_name : "Guest_" + user.id;
			users[unique_id] = user;
		}
		user.conn = conn;
		conn.Send(Networking_msgType.Login, new Answer
		{
			write = w =>
			{
				w.Write(user.id);
				w.Write(user.Shown);
				w.Write(user.char_data);
				w.Write(user.country);
				foreach (int value in new[] { user.win, user.lost, user.draw, user.points, user.points, user.goals_for, user.goals_against, Rank(user) }) w.Write(value);
				w.Write(TopList());
				w.Write(users.Values.Count(u => u.conn != null));
				w.Write(user.unique_id);
			}
		});
		return user;
	}

	User Find(string unique_id) { return unique_id != null && users.TryGetValue(unique_id, out User user) ? user : null; }

	IEnumerable<User> Ranked() { return users.Values.OrderByDescending(u => u.points).ThenBy(u => u.id); }

	int Rank(User user) { return Ranked().ToList().IndexOf(user) + 1; }

	string TopList() { return string.Join("|", Ranked().Take(10).Select(u => u.id + "*" + u.name + "*" + u.country + "*" + u.points)); }

	// Two waiting players of one room make a match; the one who waited is the host.
	void StartMatch(User user, int room)
	{
		if (!waiting.TryGetValue(room, out string other) || other == user.unique_id || Find(other).conn == null)
		{
			waiting[room] = user.unique_id;
			return;
		}
		waiting.Remove(room);
		User host = Find(other);
		string match_id = Guid.NewGuid().ToString();
		host.rival = user.unique_id;
		user.rival = host.unique_id;
		foreach ((User to, User rival) in new[] { (host, user), (user, host) })
		{
			to.conn.Send(Networking_msgType.StartMatch, new Answer
			{
				write = w =>
				{
					w.Write(rival.Shown);
					w.Write(rival.unique_id);
					w.Write(rival.char_data);
					w.Write(rival.country);
					w.Write(Rank(rival));
					w.Write(to == host);
					w.Write(match_id);
				}
			});
		}
	}

	void QuitMatch(User user)
	{
		User rival = Find(user.rival);
		user.rival = null;
		if (rival == null || rival.conn == null) return;
		rival.rival = null;
		rival.conn.Send(Networking_msgType.QuitMatch, new Response { text = user.unique_id });
	}
}
