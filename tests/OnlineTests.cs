/*
 * Drives the online mode against a local server. It covers guest and Facebook sign-in, character
 * setup, the lobby and its rankings, searching for a rival, falling back to a computer rival, and
 * matches against a second client or a second game process. It also covers the error panels for a
 * lost server, a different version and a refused sign-in. The helpers chain the login steps and
 * wait for each panel to become active before going on. Environment variables choose the prefs
 * file, the reported version and the Facebook account. A new temp prefs file starts a new player,
 * and the other variables are cleared in finally blocks so later runs don't inherit them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineTests
{
	/// <summary>
	/// Uses activeInHierarchy, so a panel under an inactive parent counts as hidden.
	/// </summary>
	static bool Shown(Component panel) { return panel.gameObject.activeInHierarchy; }

	// The online button, then a login from the login panel.
	static void LogIn(Play play, string call)
	{
		play.Run("click btn_online");
		play.Until(() => Shown(play.Online.m_Login), "the login panel");
		// Calls the named OnlineManager handler directly instead of clicking its button.
		play.Run("call OnlineManager " + call);
	}

	static void GuestToLobby(Play play)
	{
		LogIn(play, "OnGuestLogin");
		play.Until(() => Shown(play.Online.m_Character), "the character setup");
		// One body step before finishing. The first setup then stores character "23".
		play.Run("call OnlineManager OnBodyNext");
		play.Run("call OnlineManager OnPlayerDone");
		play.Until(() => Shown(play.Online.m_Rank), "the lobby");
	}

	[Fact]
	public void ANewPlayerSetsUpAndAReturningPlayerGoesStraightToTheLobby()
	{
		using (new Server())
		using (Play play = new Play())
		{
			GuestToLobby(play);
			OnlineManager online = play.Online;
			Assert.Equal("Guest_1", online.m_MyNameText.text);
			Assert.Equal("Rank #1", online.m_MyRankText.text);
			Assert.Equal("Points: 0", online.m_PointsText.text);
			Assert.Equal("flags/US", online.imgFlag.sprite.name);
			Assert.Equal("23", play.Net.strMyCharacter);
			Assert.True(online.m_Button_FacebookConnect.activeInHierarchy);
			// Scrolling to 0.5 moves the list content to y 500.
			play.Run("scroll 0.5");
			Assert.Equal(500f, online.m_PanelContent.GetComponent<RectTransform>().anchoredPosition.y);

			// Marks the log length so that the check below sees only lines written after the
			// restart.
			int mark = play.Log.Length;
			play.Restart();
			play.Run("click btn_online");
			play.Until(() => Shown(play.Online.m_Rank), "the lobby");
			Assert.Equal("Guest_1", play.Online.m_MyNameText.text);
			Assert.Equal("23", play.Net.strMyCharacter);
			// A returning guest reaches the lobby without another guest login.
			Assert.DoesNotContain("OnGuestLogin", play.Log.Substring(mark));
			play.Run("call OnlineManager OnChangeCharacter");
			play.Until(() => Shown(play.Online.m_Character), "the character setup");
			play.Run("call OnlineManager OnBodyNext");
			play.Run("call OnlineManager OnPlayerDone");
			play.Until(() => Shown(play.Online.m_Rank), "the lobby");
			// A second body step from "23" stores "0".
			Assert.Equal("0", play.Net.strMyCharacter);

			// A new empty prefs file makes the next start a new player. That player becomes
			// Guest_2 and ranks second, with both players on 0 points.
			Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetTempFileName());
			play.Restart();
			GuestToLobby(play);
			online = play.Online;
			Assert.Equal("Rank #2", online.m_MyRankText.text);
			Assert.Equal(new[] { "Guest_1", "Guest_2" }, online.m_TopNameText.Take(2).Select(t => t.text));
			Assert.Equal("Points: 0", online.m_TopPointText[1].text);
			Assert.Equal("flags/US", online.m_TopFlagImage[0].sprite.name);
		}
	}

	[Fact]
	public void BackLeavesTheSearchForTheLobbyAndTheLobbyForTheMenu()
	{
		using (new Server())
		using (Play play = new Play())
		{
			GuestToLobby(play);
			play.Run("call OnlineManager OnStartMatch");
			play.Until(() => Shown(play.Online.m_Waiting), "the search");
			play.Frames(30);
			// Thirty frames into the search, the countdown text reads 8.
			Assert.Equal("Finding Opponent (8)", play.Online.m_WaitingText.text);
			// Back during the search cancels it on the server and then shows the lobby. The wait
			// needs both.
			play.Run("call OnlineManager OnButtonBack");
			play.Until(() => play.Log.Contains("OnCancelMatch: OK") && Shown(play.Online.m_Rank), "the lobby");

			// Back from the lobby returns to the menu and clears the player's name. Twenty more
			// frames must bring no server error.
			play.Run("call OnlineManager OnButtonBack");
			play.Until(() => play.Main.m_MenuScene.activeSelf, "the menu");
			play.Frames(20);
			Assert.False(play.Main.m_OnlineScene.activeSelf);
			Assert.False(Shown(play.Online.m_ServerError));
			Assert.Equal(string.Empty, play.Net.strMyName);
			Assert.NotNull(play.Find("btn_start"));
		}
	}

	[Fact]
	public void NoRivalInTenSecondsMeansTheComputerAndTheResultReachesTheLobby()
	{
		using (new Server())
		using (Play play = new Play())
		{
			GuestToLobby(play);
			play.Run("call OnlineManager OnStartMatch");
			// With no rival joining, the state turns to Starting only after at least nine seconds
			// of game time.
			play.Until(() => play.Online.m_OnlineState == OnlineManager.OnlineState.Starting, "the computer rival");
			Assert.True(Time.time >= 9f);
			play.Until(() => play.Log.Contains("OnCancelMatch: OK"), "the cancelled search");
			// The computer rival has unique id "0" and a name from the built-in name list, and
			// that name is shown on the match screen.
			Assert.Equal("0", play.Net.strRivalUniqueId);
			Assert.Contains(play.Net.strRivalName, Constants.Names);
			Assert.Equal(play.Net.strRivalName, play.Online.m_Player2NameText.text);

			GameController game = play.PlayMatch();
			Assert.Equal(play.Net.strMyName, game.lblName1.text);
			play.Until(() => play.Log.Contains("UpdateLobby"), "the saved match");
			Assert.True(Shown(play.Online.m_Rank));
			// Saves the offline result as the player's 5 and the rival's goals. For example, if
			// the rival scores 2, the lobby shows 1 win, "Points: 3" and an advantage of 3. A 5-5
			// draw gives "Points: 1" and an advantage of 0.
			Assert.Contains("DoSaveOfflineMatch: 5 " + game.iRivalGoals, play.Log);
			bool win = game.iRivalGoals < 5;
			Assert.Equal(win ? "1" : "0", play.Online.m_WinText.text);
			Assert.Equal("Points: " + (win ? 3 : 1), play.Online.m_PointsText.text);
			Assert.Equal("" + (5 - game.iRivalGoals), play.Online.m_AdvText.text);
		}
	}

	[Fact]
	public void TheRivalQuittingEndsTheMatchAtTheScoreSoFar()
	{
		using (new Server())
		using (Play play = new Play())
		{
			GuestToLobby(play);
			// A second client named rival connects to the same server before the player starts
			// searching.
			Peer rival = new Peer(play, "rival");
			play.Run("call OnlineManager OnStartMatch");
			// The rival's start request for room 1 pairs it with the searching player. Its reply
			// names the player Guest_1, and the player sees the rival as Guest_2.
			rival.client.Send(Networking_msgType.StartMatch, new MessageBase_StartMatch { unique_id = "rival", room_id = 1 });
			MessageBase_StartMatch match = rival.Read<MessageBase_StartMatch>(Networking_msgType.StartMatch);
			Assert.Equal("Guest_1", match.rival_name);
			play.Until(() => play.Main.m_GameScene.activeSelf, "the match");
			Assert.Equal("Guest_2", play.Label("Label - Name2"));

			play.Run("click btn_hide");
			// A straight-up swipe. The rival gets it as kick 0 of KICK_COUNT, with one
			// semicolon-separated ball record per counted step.
			play.Run("swipe 640 100 640 700");
			MessageBase_SendShoot shot = rival.Read<MessageBase_SendShoot>(Networking_msgType.SendShoot);
			Assert.Equal(new[] { 0, GameController.KICK_COUNT }, new[] { shot.iIndex, shot.iTotal });
			Assert.Equal(shot.iCount, shot.strBallRecordPosRot.Split(';').Length);

			// The rival quits in the middle of the match. The player's side is saved as 0-0 and
			// counted as a draw.
			rival.client.Send(Networking_msgType.QuitMatch, new MessageBase_QuitMatch { user_unique_id = "rival", rival_unique_id = play.Net.strMyUniqueId, match_unique_id = match.match_unique_id });
			play.Until(() => play.Log.Contains("UpdateLobby"), "the lobby");
			Assert.Contains("DoSaveMatch: 0 0", play.Log);
			Assert.Equal("1", play.Online.m_DrawText.text);
		}
	}

	[Fact]
	public void TheServerDroppingDuringAPausedMatchEndsItOnTheServerError()
	{
		using (Server server = new Server())
		using (Play play = new Play())
		{
			GuestToLobby(play);
			Peer rival = new Peer(play, "rival");
			play.Run("call OnlineManager OnStartMatch");
			rival.client.Send(Networking_msgType.StartMatch, new MessageBase_StartMatch { unique_id = "rival", room_id = 1 });
			play.Until(() => play.Main.m_GameScene.activeSelf, "the match");
			play.Run("click btn_hide");
			play.Run("click btn_pause");
			// Stops the server while the match is paused. The server error panel shows instead of
			// the lobby, and time scale returns to 1.
			server.Dispose();
			play.Until(() => Shown(play.Online.m_ServerError), "the server error");
			Assert.False(Shown(play.Online.m_Rank));
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void TwoPlayersSeeEachOthersKicksAndTheWinnerAndTheLoserSaveTheirOwnSides()
	{
		using (new Server())
		using (Play play = new Play())
		using (HostProcess rival = new HostProcess())
		{
			GuestToLobby(play);
			rival.WaitFor("STATE: Menu");
			// Sends each step to the rival and waits for its marker before sending the next, so
			// the rival reaches the lobby in order.
			foreach (string[] step in new[] { new[] { "click btn_online", "Connection ID" }, new[] { "call OnlineManager OnGuestLogin", "OnLogin" }, new[] { "call OnlineManager OnPlayerDone", "ShowLobby" } })
			{
				rival.Send(step[0]);
				rival.WaitFor(step[1]);
			}
			// The rival starts searching first, so the player's search finds it.
			rival.Send("call OnlineManager OnStartMatch");
			rival.WaitFor("DoStartMatch");
			play.Run("call OnlineManager OnStartMatch");
			play.Until(() => play.Main.m_GameScene.activeSelf, "the match");
			rival.WaitFor("GameController DoStart: online");
			rival.Send("click btn_hide");

			// The rival kicks wide each time, once its game has replayed the player's last kick.
			play.PlayMatch(i =>
			{
				if (i > 0) rival.WaitFor("Rival kick " + i + ":");
				// Swiping to the right edge sends every rival kick wide, so the player wins 5-0.
				rival.Send("swipe 640 100 1280 300");
			});
			play.Until(() => play.Log.Contains("UpdateLobby"), "the saved match");
			// Each side saves the match with its own goals first: the winner saves 5 0 and the
			// loser 0 5.
			Assert.Contains("DoSaveMatch: 5 0", play.Log);
			Assert.Equal("1", play.Online.m_WinText.text);
			// Music is playing again once the player is back in the lobby.
			Assert.True(play.Main.m_MusicSource.isPlaying);
			rival.WaitFor("UpdateLobby");
			rival.Send("look");
			rival.WaitFor("m_LostText:");
			Assert.Contains("DoSaveMatch: 0 5", rival.Output);
			Assert.Contains("m_LostText: 1", rival.Output);
			// Both games log every kick index from 0 up to KICK_COUNT as "i of 5".
			for (int i = 0; i < GameController.KICK_COUNT; i++)
			{
				Assert.Contains("OnSendShoot: " + i + " of 5", play.Log);
				Assert.Contains("OnSendShoot: " + i + " of 5", rival.Output);
			}
		}
	}

	[Fact]
	public void WithoutTheServerTheServerErrorShowsAndAnotherVersionAsksForTheUpdate()
	{
		using (Server server = new Server())
		using (Play play = new Play())
		{
			// A different version makes the login end on the update panel. The account variable
			// holds an id and a display name separated by |.
			Environment.SetEnvironmentVariable("GAME_VERSION", "0.9");
			Environment.SetEnvironmentVariable("FACEBOOK_ACCOUNT", "42|Ann Lee");
			try
			{
				LogIn(play, "OnFacebookLogin");
				play.Until(() => Shown(play.Online.m_UpdateError), "the update panel");
				play.Run("call OnlineManager DoUpdate");
				// The update button opens the game's store page.
				Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.selleria.OnlineFreekickChallenge", play.Log);
				// Clears the version before going back, so the second Facebook sign-in gets past
				// the version check to character setup.
				Environment.SetEnvironmentVariable("GAME_VERSION", null);
				play.Run("call OnlineManager OnButtonBack");
				play.Until(() => play.Main.m_MenuScene.activeSelf, "the title menu");
				LogIn(play, "OnFacebookLogin");
				play.Until(() => Shown(play.Online.m_Character), "a second Facebook sign-in's character setup");
			}
			finally
			{
				Environment.SetEnvironmentVariable("GAME_VERSION", null);
				Environment.SetEnvironmentVariable("FACEBOOK_ACCOUNT", null);
			}
			// With the server stopped before the restart, the online button leads to the server
			// error instead of the login panel. Back then returns to a menu whose online button is
			// active.
			server.Dispose();
			play.Restart();
			play.Run("click btn_online");
			play.Until(() => Shown(play.Online.m_ServerError), "the server error");
			Assert.False(Shown(play.Online.m_Login));
			play.Run("call OnlineManager OnButtonBack");
			play.Until(() => play.Main.m_MenuScene.activeSelf, "the title menu");
			Assert.True(play.Find("btn_online").activeInHierarchy);
		}
	}

	[Fact]
	public void FacebookSignInGivesTheLobbyUnderTheFacebookNameAndARefusalTheErrorPanel()
	{
		using (new Server())
		using (Play play = new Play())
		{
			Environment.SetEnvironmentVariable("FACEBOOK_ACCOUNT", "42|Ann Lee");
			try
			{
				LogIn(play, "OnFacebookLogin");
				play.Until(() => Shown(play.Online.m_Character), "the character setup");
				play.Run("call OnlineManager OnPlayerDone");
				play.Until(() => Shown(play.Online.m_Rank), "the lobby");
				// The lobby shows the account's display name and stores its id 42. The connect
				// button is hidden once the player is signed in.
				Assert.Equal("Ann Lee", play.Online.m_MyNameText.text);
				Assert.Equal("42", play.Net.strMyFacebookId);
				Assert.False(play.Online.m_Button_FacebookConnect.activeInHierarchy);

				// A new guest who connects the same account later takes on the account's name in
				// the lobby, and the body image is still the default one.
				Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetTempFileName());
				play.Restart();
				GuestToLobby(play);
				play.Run("call OnlineManager OnFacebookConnect");
				play.Until(() => play.Online.m_MyNameText.text == "Ann Lee", "the lobby under the Facebook name");
				Assert.True(Shown(play.Online.m_Rank));
				play.Frames(2);
				Assert.Same(play.Online.imgDefault, play.Online.imgMyBody.sprite);
			}
			finally
			{
				Environment.SetEnvironmentVariable("FACEBOOK_ACCOUNT", null);
			}
			// With the account variable cleared and fresh prefs, the sign-in is refused and the
			// Facebook error panel shows.
			Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetTempFileName());
			play.Restart();
			LogIn(play, "OnFacebookLogin");
			play.Until(() => Shown(play.Online.m_FacebookError), "the Facebook error");
		}
	}
}
