/*
 * Plays the offline cup through the menu: choosing a team, scoring a swiped match into the group
 * table, holding play during the tutorial and the pause, advancing after a drawn knockout match,
 * and showing the final screen with its score and best score. The helpers skip the group stage by
 * reordering the player's group and setting the manager's state fields directly. Tests can then
 * reach any knockout outcome without playing every match.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class CupTests
{
	// The player's team to the given place of its group's table.
	static void PlaceInGroup(MainManager m, int place)
	{
		// Looks up the player's group through the team's own group index.
		Types.Group group = m.Groups[m.m_MyTeam.group];
		Types.Team[] teams = { group.team1, group.team2, group.team3, group.team4 };
		// Takes the player's team out of the four, which leaves three.
		teams = teams.Where(t => t != m.m_MyTeam).ToArray();
		// Puts the player's team back at index place, and the other three keep their order. For
		// example, with others A, B, C and place 1, the result is A, me, B, C. Place 0 puts the
		// player first and place 3 puts the player last.
		teams = teams.Take(place).Append(m.m_MyTeam).Concat(teams.Skip(place)).ToArray();
		// Writes the new order back into the four slots. The tests treat that order as the places
		// in the group.
		group.team1 = teams[0]; group.team2 = teams[1]; group.team3 = teams[2]; group.team4 = teams[3];
	}

	// The group matches over, with the player's team at the given place: the next play draws the
	// round of 16.
	static MainManager AfterTheGroups(Play play, int place)
	{
		MainManager m = play.Main;
		play.Run("click btn_start");
		play.Run("click Team1");
		PlaceInGroup(m, place);
		// With these fields cleared and the state set to Round16, the next play press shows "ROUND
		// OF 16", as the drawn-match test checks.
		m.bPlayMatch = false;
		m.m_GameState = MainManager.GameState.Round16;
		m.bShowResults = false;
		return m;
	}

	[Fact]
	public void ASwipedMatchIsScoredIntoTheGroupTable()
	{
		using (Play play = new Play())
		{
			MainManager m = play.Main;
			play.Run("click btn_start");
			// Team5 is Brazil, which the next assertion confirms.
			play.Run("click Team5");
			Assert.Equal("Brazil", m.strSelectedTeam);
			Assert.Equal("GROUP " + Constants.Groups[m.m_MyTeam.group], play.Label("Label - Group"));

			play.Run("click btn_play");
			Assert.Equal("Brazil   -   " + m.LimitString(m.m_MyMatch.team2.name), play.Label("Label -  Match1"));
			// Plays out the match. The assertions below show the player's side ending with 5
			// goals, while the rival's goals vary.
			GameController game = play.PlayMatch();
			Assert.Equal("Brazil", play.Label("Label - Name1"));
			Assert.Equal("5 - " + game.iRivalGoals, play.Label("Label - Result"));
			Assert.Equal(5, m.m_MyMatch.team1_goal);
			play.Run("click btn_pause");
			// On the result screen the pause button leaves time scale at 1.
			Assert.Equal(1f, Time.timeScale);

			play.Run("click btn_next");
			play.Frames(2);
			// Checks that exactly one auth-complete handler on the Facebook component targets the
			// online manager after moving past the result.
			Assert.Single(SPFacebook.OnAuthCompleteAction.GetInvocationList(), d => d.Target is OnlineManager);
			Types.Team me = m.m_MyTeam;
			Assert.Equal(new[] { 5, game.iRivalGoals }, new[] { me.gf, me.ga });
			// A win needs the rival under 5 goals. A 5-5 draw counts no win.
			Assert.Equal(game.iRivalGoals < 5 ? 1 : 0, me.win);
			Assert.Equal("LAST RESULTS", play.Label("Label - Next"));
			// Finds the table row that shows Brazil, because its place depends on points. Single
			// fails if Brazil appears in no row or in several rows.
			int row = Enumerable.Range(1, 4).Single(i => play.Label("Label - Team" + i) == "Brazil");
			Assert.Equal(me.point.ToString(), play.Label("Label - Point" + row));
			// The result can sit in either match label, so the two are searched together.
			Assert.Contains("Brazil  5-" + game.iRivalGoals, play.Label("Label -  Match1") + play.Label("Label -  Match2"));

			// The first play press moves to match index 2 and the "NEXT MATCHES" screen, and the
			// second press starts that match.
			play.Run("click btn_play");
			Assert.Equal(2, m.iMatchIndex);
			Assert.Equal("NEXT MATCHES", play.Label("Label - Next"));
			play.Run("click btn_play");
			play.Until(() => m.m_GameScene.activeSelf, "the next match");
		}
	}

	[Fact]
	public void TheTutorialAndThePauseHoldTheBallAndTheKeeperSavesAKickAtHim()
	{
		using (Play play = new Play())
		{
			play.Run("click btn_start");
			play.Run("click Team1");
			play.Run("click btn_play");
			GameController game = play.Main.m_GameController;
			play.Until(() => play.Main.m_GameScene.activeSelf, "the match");
			Assert.NotNull(play.Find("tutorial_popup"));
			// The tutorial popup stops time.
			Assert.Equal(0f, Time.timeScale);

			// Thirty frames after a swipe made under the tutorial, no kick has been counted.
			play.Run("swipe 640 100 900 300");
			play.Frames(30);
			Assert.Equal(0, game.iMyKicks);

			play.Run("click btn_hide");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
			// Aims the swipe's end at the keeper: his x scaled by 1280/12 and added to 640. For
			// example, x 1.2 gives 640 + 128 = 768. The invariant culture keeps a decimal point in
			// the command text.
			play.Run("swipe 640 100 " + (640 + game.goalkeeper_x / 12 * 1280).ToString(CultureInfo.InvariantCulture) + " 220");
			play.Frames(2);
			play.Run("click btn_pause");
			Assert.NotNull(play.Find("black"));
			Assert.NotNull(play.Find("btn_resume"));
			Assert.Null(play.Find("btn_pause"));
			// Records the ball while paused. Sixty frames must leave it in place and leave the
			// kick uncounted.
			Vector3 held = game.m_Ball.position;
			play.Frames(60);
			Assert.Equal(held, game.m_Ball.position);
			Assert.Equal(0, game.iMyKicks);

			play.Run("click btn_resume");
			Assert.Null(play.Find("black"));
			play.Frames(30);
			// After resuming, the kick completes and counts, and the keeper's save keeps the goals
			// at 0.
			Assert.Equal(1, game.iMyKicks);
			Assert.NotEqual(held, game.m_Ball.position);
			Assert.Equal(0, game.iMyGoals);
		}
	}

	[Fact]
	public void ADrawnKnockoutMatchTakesThePlayersTeamToTheNextRound()
	{
		using (Play play = new Play())
		{
			// Place 0 puts the player at the top of the group.
			MainManager m = AfterTheGroups(play, 0);
			play.Run("click btn_play");
			Assert.Equal("ROUND OF 16", play.Label("Label - Group"));

			play.Run("click btn_play");
			play.PlayMatch();
			// Makes the match a draw by copying the player's goals to the rival after the match
			// but before the next press scores it.
			m.m_MyMatch.team2_goal = m.m_MyMatch.team1_goal;
			play.Run("click btn_next");
			play.Frames(2);
			// A drawn knockout match still advances: the cup doesn't end and the state becomes
			// Quarter.
			Assert.False(m.bEndGame);
			Assert.Equal(MainManager.GameState.Quarter, m.m_GameState);

			play.Run("click btn_play");
			Assert.Equal("QUARTER-FINAL", play.Label("Label - Group"));
			Assert.Contains(m.m_MyMatch, m.Matches);
			Assert.Contains(m.strSelectedTeam, new[] { m.m_MyMatch.team1.name, m.m_MyMatch.team2.name });
		}
	}

	[Fact]
	public void TheCupEndsWithTheScoreTheBestScoreAndAStartOver()
	{
		using (Play play = new Play())
		{
			MainManager m = play.Main;
			play.Run("click btn_start");
			play.Run("click Team1");
			Types.Team rival = m.Teams.First(t => t != m.m_MyTeam);
			// Replaces the whole draw with a single 3-1 win for the player, marks it as the final
			// with a score of 200, and redraws the view.
			m.Matches = new[] { new Types.Match(0, m.m_MyTeam, rival) { team1_goal = 3, team2_goal = 1 } };
			m.m_MyMatch = m.Matches[0];
			m.m_GameState = MainManager.GameState.Final;
			m.bPlayMatch = false;
			m.iScore = 200;
			m.SetView();
			play.Frames(1);
			play.Run("click btn_play");
			Assert.Equal("YOU WIN!", play.Label("Label - End Result"));
			Assert.Equal("1520", play.Label("Label - End Score"));
			Assert.NotNull(play.Find("fx_effect"));
			Assert.Null(play.Find("01_share"));
			// The end score is also stored as the high score and reported to Game Center, where it
			// shows as a log line.
			Assert.Equal(1520, PlayerPrefs.GetInt("HIGHSCORE"));
			Assert.Contains("Game Center score: 1520 on com.selleria.OnlineFreekickChallenge", play.Log);

			play.Run("click btn_home");
			Assert.Null(play.Find("Endpopup"));
			Assert.NotNull(play.Find("btn_start"));

			play.Restart();
			// Place 3 puts the player last in the group, so the next play press ends the cup as a
			// loss. The best score from before the restart is still shown.
			m = AfterTheGroups(play, 3);
			play.Run("click btn_play");
			Assert.Equal("YOU LOST", play.Label("Label - End Result"));
			Assert.Equal("BEST SCORE: 1520", play.Label("Label - Best Score"));

			play.Run("click btn_restart");
			Assert.Equal(MainManager.GameState.Menu, m.m_GameState);
			Assert.NotNull(play.Find("btn_start"));
		}
	}
}
