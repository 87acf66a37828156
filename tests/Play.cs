using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A start of the game as the host makes it, in this process, with the log kept, PlayerPrefs in a
/// file of its own, and frames run on demand.
/// </summary>
public sealed class Play : IDisposable
{
	readonly StringWriter m_Log = new StringWriter();
	readonly TextWriter m_Console = Console.Out;

	static Play() { Scenes.Register(); }

	public Play(string culture = "en-US", string prefs = null)
	{
		Environment.SetEnvironmentVariable("GAME_PREFS", prefs ?? Path.GetTempFileName());
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		Console.SetOut(TextWriter.Synchronized(m_Log));
		SPFacebook.OnAuthCompleteAction = delegate { };
		SPFacebook.OnUserDataRequestCompleteAction = delegate { };
		IOSInAppPurchaseManager.OnTransactionComplete = delegate { };
		Start();
	}

	public string Log { get { return m_Log.ToString(); } }
	public MainManager Main { get { return MainManager.Instance; } }
	public OnlineManager Online { get { return Main.m_OnlineManager; } }
	public NetworkingManager Net { get { return NetworkingManager.Instance; } }

	// A start from "Loading" to the title menu.
	public void Start()
	{
		Program.Start();
		Frames(3);
	}

	// The game closing; the next Start reads PlayerPrefs from the file again.
	public void Restart()
	{
		EngineLoop.Reset();
		Start();
	}

	public void Frames(int count, float seconds = 0.05f)
	{
		for (int i = 0; i < count; i++) EngineLoop.Frame(seconds);
	}

	// Runs frames, with a little real time for the network, until the condition holds.
	public void Until(Func<bool> condition, string what)
	{
		for (int i = 0; i < 2000 && !condition(); i++)
		{
			Thread.Sleep(2);
			EngineLoop.Frame(0.05f);
		}
		Assert.True(condition(), "Waited for " + what + ". Log:\n" + Log);
	}

	// A command, then a frame, as the host runs them.
	public void Run(string command)
	{
		Assert.True(Program.Run(command));
		Frames(1);
	}

	public GameObject Find(string name) { return GameObject.Find(name); }
	public string Label(string name) { return Find(name).GetComponent<UILabel>().text; }
	public string Sprite(string name) { return Find(name).GetComponent<UISprite>().spriteName; }

	// Plays the match in GameScene by swipes, up and to the right of the keeper's side; beforeKick
	// runs before each of the player's kicks with the number of kicks taken.
	public GameController PlayMatch(Action<int> beforeKick = null)
	{
		GameController game = Main.m_GameController;
		Until(() => Main.m_GameScene.activeSelf, "the match");
		if (Find("tutorial_popup")) Run("click btn_hide");
		for (int i = game.iMyKicks; i < GameController.KICK_COUNT; i++)
		{
			beforeKick?.Invoke(i);
			Run(game.goalkeeper_x < 0 ? "swipe 640 100 900 300" : "swipe 640 100 380 300");
			Until(() => game.iRivalKicks > i, "kick " + (i + 1));
		}
		Frames(1);
		return game;
	}

	public void Dispose()
	{
		Console.SetOut(m_Console);
		Exception[] errors = EngineLoop.Errors.ToArray();
		EngineLoop.Reset();
		Assert.Empty(errors);
	}
}
