/*
 * Checks the title menu and its setup. The loading scene picks language-specific sprites and then
 * moves on. The menu's buttons are present, and the command runner reports unknown objects and
 * commands in the log. Each culture gets its own title sprite, team names and more-games link, and
 * the music and sound switches keep their values across a restart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
	[Fact]
	public void LoadingSetsTheLanguagesSpritesAndLoadsTheTitleMenu()
	{
		using (Play play = new Play("ja-JP"))
		{
			// Resets the engine loop and registers Menu as an empty scene, so that the Loading
			// scene can hand over to Menu without building the real menu.
			EngineLoop.Reset();
			SceneManager.Register("Menu", () => { });
			try
			{
				Application.LoadLevel("Loading");
				play.Frames(1);
				// Fetches the components after the first frame, while both objects still exist.
				// One more frame sets the sprites and leaves the scene, so "loading" is gone but
				// the captured components keep their sprite names.
				UISprite loading = play.Find("loading").GetComponent<UISprite>(), title = play.Find("title").GetComponent<UISprite>();
				play.Frames(1);
				Assert.Equal("loading_Japanese", loading.spriteName);
				Assert.Equal("menu_Japanese", title.spriteName);
				Assert.Null(play.Find("loading"));
			}
			finally
			{
				// Puts the normal scene registrations back even if an assertion failed, so the
				// restart below builds the real menu.
				Scenes.Register();
			}
			play.Restart();
			foreach (string button in new[] { "btn_start", "btn_online", "btn_more", "btn_settings", "btn_noads" }) Assert.NotNull(play.Find(button));
			Assert.Null(play.Find("Team1"));
			Assert.Null(play.Find("Endpopup"));
			Assert.Null(play.Find("btn_restore"));
			Assert.True(play.Main.m_MusicSource.isPlaying);

			// "look" logs each object with its sprite. Under ja-JP the start button shows its
			// Japanese sprite.
			play.Run("look");
			Assert.Contains("btn_start: start_Japanese", play.Log);
			// An unknown object and an unknown command are written to the log, and the test goes
			// on.
			play.Run("click Nothing");
			play.Run("dance");
			Assert.Contains("No active object: click Nothing", play.Log);
			Assert.Contains("Unknown command: dance", play.Log);
		}
	}

	[Theory]
	[InlineData("en-US", "menu_English", "moregames_en", "CHOOSE TEAM", "Algeria", false, "http://games.example/app_category/catalog/")]
	[InlineData("ja-JP", "menu_Japanese", "moregames_ja", "CHOOSE TEAM", "Algeria", true, "http://games.example/ja/app_category/catalog/")]
	[InlineData("tr-TR", "menu_Turkish", "moregames_tr", "TAKIM SEC", "Cezayir", false, "http://games.example/tr/app_category/catalog/")]
	public void TheTitleMenuAndMoreGamesFollowTheSystemLanguage(string culture, string title, string more, string chooseTeam, string team, bool japan, string url)
	{
		using (Play play = new Play(culture))
		{
			Assert.Equal(title, play.Sprite("title"));
			Assert.Equal(more, play.Sprite("btn_more"));
			// Only ja-JP sets the Japan flag.
			Assert.Equal(japan, play.Main.bForJapan);
			// Team names follow the language (Turkish gives "Cezayir"), while flag codes stay the
			// same.
			Assert.Equal(team, play.Main.Teams[0].name);
			Assert.Equal("AR", play.Main.Teams[1].flag);

			play.Run("click btn_more");
			Assert.Contains("OpenURL: " + url, play.Log);

			play.Run("click btn_start");
			Assert.Equal(chooseTeam, play.Label("Label - Choose Team"));
			Assert.Null(play.Find("btn_start"));
		}
	}

	[Fact]
	public void SettingsSwitchMusicAndSoundAndKeepThem()
	{
		using (Play play = new Play())
		{
			play.Run("click btn_settings");
			Assert.Null(play.Find("btn_start"));
			Assert.Null(play.Find("title"));
			Assert.Equal("toggle_on", play.Sprite("toggle_on"));

			// toggle_on is the music switch. Turning it off stores MUSIC as 0, silences the music,
			// leaves sound at 1 and swaps the sprite.
			play.Run("click toggle_on");
			Assert.Equal(0, PlayerPrefs.GetInt("MUSIC", 1));
			Assert.Equal(0f, play.Main.m_MusicSource.volume);
			Assert.Equal("toggle_off", play.Sprite("toggle_on"));
			Assert.Equal(1f, play.Main.m_SoundSource.volume);

			// toggle_on2 is the sound switch.
			play.Run("click toggle_on2");
			Assert.Equal(0f, play.Main.m_SoundSource.volume);
			Assert.Equal("toggle_off", play.Sprite("toggle_on2"));

			play.Run("click btn_close");
			Assert.Null(play.Find("Settings"));
			Assert.NotNull(play.Find("btn_start"));
			Assert.NotNull(play.Find("btn_noads"));

			play.Restart();
			// Both volumes stay at 0 after the restart, read back from prefs.
			Assert.Equal(0f, play.Main.m_MusicSource.volume);
			Assert.Equal(0f, play.Main.m_SoundSource.volume);
			play.Run("click btn_settings");
			// Switching music back on gives 0.5, not 1, while sound stays off.
			play.Run("click toggle_on");
			Assert.Equal(0.5f, play.Main.m_MusicSource.volume);
			Assert.Equal("toggle_off", play.Sprite("toggle_on2"));
		}
	}
}
