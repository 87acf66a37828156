/*
 * Hosts the game's server in this process, connects message-level players to it, and runs the host
 * as a separate process. Server points GAME_HOSTS at its own ports, so it has to exist before
 * anything connects by host name. Peer logs in through a Play, and its replies collect in a list
 * that Read drains while Play.Until runs game frames. HostProcess starts the test assembly under
 * dotnet, writes commands to its standard input, and polls its captured output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

/// <summary>
/// The game's server stand-in in this process, on free loopback ports, with GAME_HOSTS pointing the
/// game's host names at it.
/// </summary>
public sealed class Server : IDisposable
{
	public readonly GameServer server = new GameServer(0, 0);

	public Server()
	{
		// The value is comma-joined name=port pairs, built from the ports the server holds once it
		// has started.
		Environment.SetEnvironmentVariable("GAME_HOSTS", "api.play-host.example=" + server.HttpPort + ",gameserver.play-host.example=" + server.Port);
	}

	public void Dispose() { server.Stop(); }
}

/// <summary>
/// Another player at the message level: a NetworkClient sending the game's own messages.
/// </summary>
public sealed class Peer
{
	public readonly NetworkClient client = new NetworkClient();
	readonly List<NetworkMessage> got = new List<NetworkMessage>();
	readonly Play m_Play;
	public readonly string strUniqueId;

	public Peer(Play play, string uniqueId)
	{
		m_Play = play;
		strUniqueId = uniqueId;
		client.Connect("gameserver.play-host.example", NetworkingManager.PORT);
		// Each type from Login to SendShoot inclusive is appended to got, where it waits for Read;
		// other types are not queued.
		for (short type = Networking_msgType.Login; type <= Networking_msgType.SendShoot; type++) client.RegisterHandler(type, got.Add);
		// Sending waits for the connection, and Until keeps frames running until then or fails.
		play.Until(() => client.isConnected, "the peer's connection");
		client.Send(Networking_msgType.Login, new MessageBase_Login { unique_id = uniqueId, app_version = Application.version });
		client.Send(Networking_msgType.SaveCharacter, new MessageBase_SaveCharacter { unique_id = uniqueId, char_data = "3" });
		// This takes the login reply off the queue, so later Reads see only what follows.
		Read<MessageBase_Login>(Networking_msgType.Login);
	}

	public T Read<T>(short type) where T : MessageBase, new()
	{
		m_Play.Until(() => got.Any(m => m.msgType == type), "message " + type + " to " + strUniqueId);
		NetworkMessage msg = got.First(m => m.msgType == type);
		// Only the oldest match is removed, so two messages of one type come back in arrival order
		// over two Reads.
		got.Remove(msg);
		return msg.ReadMessage<T>();
	}
}

/// <summary>
/// The host as a player starts it, in a process of its own, fed commands and read.
/// </summary>
public sealed class HostProcess : IDisposable
{
	readonly Process m_Process;
	readonly StringBuilder m_Output = new StringBuilder();

	public HostProcess()
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			WorkingDirectory = Path.GetTempPath(),
		};
		// Each host run gets a fresh prefs file of its own.
		info.Environment["GAME_PREFS"] = Path.GetTempFileName();
		info.Environment["LANG"] = "en_US.UTF-8";
		m_Process = Process.Start(info);
		// Lines arrive on another thread, so this lock matches the one in Output.
		m_Process.OutputDataReceived += (sender, e) => { lock (m_Output) m_Output.AppendLine(e.Data); };
		m_Process.BeginOutputReadLine();
	}

	public string Output { get { lock (m_Output) return m_Output.ToString(); } }

	public void Send(string command) { m_Process.StandardInput.WriteLine(command); }

	public void WaitFor(string text)
	{
		// This polls every 100 ms up to 600 times, about 60 seconds, before the assert shows the
		// output.
		for (int i = 0; i < 600 && !Output.Contains(text); i++) Thread.Sleep(100);
		Assert.True(Output.Contains(text), "Waited for " + text + ". Output:\n" + Output);
	}

	public void Dispose()
	{
		if (!m_Process.HasExited) m_Process.Kill();
	}
}
