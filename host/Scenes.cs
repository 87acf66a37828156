/*
 * Builds the game's two scenes in code: Register gives SceneManager one build method per scene
 * name, and each method creates the named objects and components that the scripts find by name or
 * read from their public fields. Small helpers make a named object under an optional parent, add a
 * component, or add a sprite with its click script. The online panel is built by reflecting over
 * OnlineManager's public fields, so each object field gets an object named after it; then one name
 * table sets starting texts and another moves objects under their parents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using NendUnityPlugin.AD;
using ZucksAdNetwork;

/// <summary>
/// The game's two scenes, "Loading" and "Menu", built in code in place of the engine's scene files:
/// only the objects that the scripts look up by name or are handed in the Inspector.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These names are the ones given to Application.LoadLevel, as Program.Start does with
	/// "Loading".
	/// </summary>
	public static void Register()
	{
		SceneManager.Register("Loading", BuildLoading);
		SceneManager.Register("Menu", BuildMenu);
	}

	/// <summary>
	/// A null parent leaves the object at the scene root.
	/// </summary>
	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new() { return Make(name, parent).AddComponent<T>(); }

	static UILabel Label(string name, GameObject parent) { return Add<UILabel>(name, parent); }

	static GameObject Sprite(string name, GameObject parent, string spriteName)
	{
		UISprite sprite = Add<UISprite>(name, parent);
		sprite.spriteName = spriteName;
		return sprite.gameObject;
	}

	// A button carries its click script beside its sprite.
	static T Button<T>(string name, GameObject parent, string spriteName = null) where T : MonoBehaviour, new() { return Sprite(name, parent, spriteName ?? name).AddComponent<T>(); }

	static void BuildLoading()
	{
		// The loading screen needs only these two sprites and LoadingScript, all at the root.
		Sprite("loading", null, "loading");
		Sprite("title", null, "title");
		Add<LoadingScript>("LoadingScript", null);
	}

	static void BuildMenu()
	{
		Add<Camera>("Main Camera", null);
		Add<AudioSource>("MusicSource", null);
		MenuScript menuScript = Add<MenuScript>("MenuScript", null);
		// MenuScript gets its own AudioSource beside the one on MusicSource; its two clips are
		// empty and carry only their names.
		menuScript.gameObject.AddComponent<AudioSource>();
		menuScript.ClickSound = new AudioClip { name = "click" };
		menuScript.EndSound = new AudioClip { name = "end" };
		// Two objects of each banner type, told apart only by these names;
		// NendUtils.GetBannerComponent looks a banner up by its object's name.
		Add<NendAdBanner>("NendAdBanner", null);
		Add<NendAdBanner>("NendRectAd", null);
		Add<ZucksAdNetworkBanner>("ZucksAdBanner", null);
		Add<ZucksAdNetworkBanner>("ZucksRectBanner", null);

		GameObject menuScene = Make("MenuScene", null);
		BuildMenuScene(menuScene);
		BuildOnlineScene(Make("OnlineScene", null));
		BuildGameScene(Make("GameScene", null));
	}

	static void BuildMenuScene(GameObject scene)
	{
		GameObject menu = Make("Menu", scene);
		Sprite("title", menu, "menu_English");
		Sprite("loading", menu, "loading_English");
		Button<PlayClick>("btn_start", menu, "start_English");
		Button<OnlinePlayClick>("btn_online", menu, "online_English");
		Button<MoreClick>("btn_more", menu, "moregames_en");
		// With no sprite name given, the object name is used, so btn_settings shows the sprite
		// btn_settings.
		Button<SettingsClick>("btn_settings", menu);
		Button<PurchaseClick>("btn_noads", menu);
		Button<RestoreClick>("btn_restore", menu);
		Sprite("restore_cover", menu, "restore_English");

		GameObject settings = Make("Settings", menu);
		Sprite("settings_bg", settings, "settings_English@sprite");
		// ToggleButton reads and writes the PlayerPrefs key named by strSetting, so these two
		// switches hold the music and the sound setting.
		Button<ToggleButton>("toggle_on", settings).strSetting = "MUSIC";
		Button<ToggleButton>("toggle_on2", settings).strSetting = "SOUND";
		Button<SettingsCloseClick>("btn_close", settings);

		GameObject teams = Make("Teams", scene);
		Sprite("title2", teams, "menu_English");
		Label("Label - Choose Team", teams);
		// Flag objects are numbered from 1 but carry a 0-based index, so Team1 gets index 0 and
		// the sprite Constants.Flags[0].
		for (int i = 0; i < Constants.TEAM_COUNT; i++)
		{
			Sprite("Team" + (i + 1), teams, Constants.Flags[i]).AddComponent<ChooseTeamClick>().index = i;
		}

		// The group table is made before the other panels, whose children share its names.
		GameObject groups = Make("Groups", scene);
		// Every column gets four row labels, e.g. "Label - Point1" to "Label - Point4"; only the
		// Team column has no header label.
		foreach (string column in new[] { "Team", "Point", "Win", "Draw", "Lose", "Adv" })
		{
			if (column != "Team") Label("Label - " + column, groups);
			for (int i = 1; i <= 4; i++) Label("Label - " + column + i, groups);
		}
		for (int i = 1; i <= 4; i++) Sprite("Flag" + i, groups, string.Empty);
		Label("Label - Next", groups);
		// The group panel also gets the round parts: "Label - Group", two matches' flags and
		// labels, and a btn_play.
		Round(groups, 2);
		// Match counts halve from round to round: 8, 4, 2, then 1.
		Round(Make("Round16", scene), 8);
		Round(Make("Quarter", scene), 4);
		Round(Make("Semi", scene), 2);
		Round(Make("Final", scene), 1);

		GameObject match = Make("Match", scene);
		Sprite("Match1_Flag1", match, string.Empty);
		Sprite("Match1_Flag2", match, string.Empty);
		// The label name has two spaces after the dash, the same spelling Round uses.
		Label("Label -  Match1", match);

		GameObject endpopup = Make("Endpopup", scene);
		Label("Label - Score Text", endpopup);
		Label("Label - End Score", endpopup);
		Label("Label - Best Score", endpopup);
		Label("Label - End Result", endpopup);
		Sprite("fx_effect", endpopup, "fx_effect");
		Button<ShareClick>("01_share", endpopup);
		Button<ScoreClick>("03_score", endpopup);
		Button<RestartClick>("btn_restart", endpopup);
		Button<HomeClick>("btn_home", endpopup);
	}

	// A round's panel: its title, its matches' flags and labels, and the play button.
	static void Round(GameObject panel, int matches)
	{
		Label("Label - Group", panel);
		// Match i gets "Match" + i + "_Flag1", "_Flag2" and a label, counting from 1; each round
		// panel, the group panel included, holds its own btn_play.
		for (int i = 1; i <= matches; i++)
		{
			Sprite("Match" + i + "_Flag1", panel, string.Empty);
			Sprite("Match" + i + "_Flag2", panel, string.Empty);
			Label("Label -  Match" + i, panel);
		}
		Button<PlayClick>("btn_play", panel);
	}

	// Where each of OnlineManager's Inspector objects sits: "child child:parent;...". The others
	// sit in OnlineScene.
	const string ONLINE_PARENTS =
		"m_GuestLoginText m_FacebookLoginText m_LoginBannerText:m_Login;m_LoadingText:m_Loading;" +
		"m_CharacterText m_CharacterDoneText player_renderer:m_Character;" +
		"m_ServerErrorTitleText m_ServerErrorDescText:m_ServerError;m_FacebookErrorTitleText m_FacebookErrorDescText:m_FacebookError;" +
		"m_UpdateErrorTitleText m_UpdateErrorDescText m_UpdateButtonText:m_UpdateError;" +
		"m_MyNameText m_MyRankText imgFlag imgMyHead imgMyBody imgMyShoes:m_Player;" +
		"m_StartButtonText m_WinTitleText m_LostTitleText m_DrawTitleText m_AdvTitleText m_Button_FacebookConnect m_PointsText m_WinText m_LostText m_DrawText m_AdvText:m_ScoreBoard;" +
		"m_FacebookConnectText:m_Button_FacebookConnect;m_TopTitleText m_PanelContent m_Scrollbar:m_Rank;m_TopFlagImage m_TopNameText m_TopPointText:m_PanelContent;" +
		"m_Player1NameText m_Player1RankText imgPlayer1Flag imgPlayer1Head imgPlayer1Body imgPlayer1Shoes imgPlayer1Device:m_Player1;" +
		"m_RivalPlayer m_Player2NameText m_Player2RankText imgPlayer2Flag imgPlayer2Head imgPlayer2Body imgPlayer2Shoes imgPlayer2Device m_Placeholder:m_Player2;m_WaitingText:m_Waiting";

	// The English texts that the online scene's labels hold until DoLocalization changes them.
	const string ONLINE_TEXTS =
		"m_LoginBannerText=LOGIN;m_GuestLoginText=Play as Guest;m_FacebookLoginText=Login with Facebook;m_LoadingText=Connecting...;" +
		"m_ServerErrorTitleText=CONNECTION ERROR;m_FacebookErrorTitleText=FACEBOOK ERROR;m_UpdateErrorTitleText=NEW VERSION;m_UpdateButtonText=UPDATE NOW;" +
		"m_ServerErrorDescText=Please check your internet connection and try again.;" +
		"m_FacebookErrorDescText=Could not connect to your Facebook account. Please check your Facebook settings and allow access.;" +
		"m_UpdateErrorDescText=Please update the game to the latest version!;" +
		"m_CharacterDoneText=OK;m_StartButtonText=START MATCH;m_FacebookConnectText=Connect Facebook;m_TopTitleText=TOP 10;" +
		"m_WinTitleText=W;m_LostTitleText=L;m_DrawTitleText=D;m_AdvTitleText=A";

	static void BuildOnlineScene(GameObject scene)
	{
		// The canvas carries UIPT_PRO_BGFindCanvas, and the UI camera sits on the layer looked up
		// by the name "Ignore Raycast".
		Add<Canvas>("Canvas", scene).gameObject.AddComponent<UIPT_PRO_BGFindCanvas>();
		Add<Camera>("UICamera", scene).gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");

		OnlineManager online = Add<OnlineManager>("OnlineManager", scene);
		Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
		// Only public instance fields are visited; a field of any other type is left at its
		// default.
		foreach (FieldInfo field in typeof(OnlineManager).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
			{
				// An array field gets ten objects named field[0] to field[9]; a single field gets
				// one object named as the field, e.g. imgFlag.
				GameObject[] made = Enumerable.Range(0, field.FieldType.IsArray ? 10 : 1)
					.Select(i => Make(field.Name + (field.FieldType.IsArray ? "[" + i + "]" : string.Empty), scene)).ToArray();
				// The first object is keyed by the bare field name even when its own name ends in
				// [0], so both name tables can use field names; an array's later elements are
				// added under their own names below.
				objects[field.Name] = made[0];
				// A GameObject field takes the object itself; any other type has that component
				// added through AddComponent's generic form, made for the field's type at run
				// time.
				object[] values = made.Select(go => type == typeof(GameObject) ? go : (object)go.GetType().GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null)).ToArray();
				if (field.FieldType.IsArray)
				{
					// The values come as object[], so a typed array of the element type is made
					// and filled, since SetValue rejects an object[] for a typed array field.
					Array array = Array.CreateInstance(type, values.Length);
					Array.Copy(values, array, values.Length);
					field.SetValue(online, array);
					foreach (GameObject go in made.Skip(1)) objects[go.name] = go;
				}
				else field.SetValue(online, values[0]);
				// Fields whose type derives from GAui, and m_Versus, start inactive; for an array
				// only its first object is deactivated.
				if (typeof(GAui).IsAssignableFrom(type) || field.Name == "m_Versus") made[0].SetActive(false);
			}
			else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				// Fields of other UnityEngine.Object types get a new instance named after the
				// field, with no game object behind it.
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
				asset.name = field.Name;
				field.SetValue(online, asset);
			}
		}
		// m_PanelContent, which the parent table later makes the parent of the top-list entries,
		// gets an extra RectTransform.
		objects["m_PanelContent"].AddComponent<RectTransform>();
		// Scrollbar_ValueChanged takes no argument, so the lambda drops the new value.
		online.m_Scrollbar.onValueChanged += value => online.Scrollbar_ValueChanged();
		// Each entry is "key=text"; a key with no object throws KeyNotFoundException and stops the
		// build, and a text holding ';' or '=' would be split apart.
		foreach (string[] pair in ONLINE_TEXTS.Split(';').Select(t => t.Split('='))) objects[pair[0]].GetComponent<Text>().text = pair[1];

		// Parents are set only after every object exists, since a parent may be made after its
		// children. A name also moves its array elements, e.g. m_TopFlagImage moves the
		// m_TopFlagImage[0] object and m_TopFlagImage[1] to [9].
		foreach (string group in ONLINE_PARENTS.Split(';'))
		{
			string[] parts = group.Split(':');
			foreach (string child in parts[0].Split(' '))
				foreach (KeyValuePair<string, GameObject> pair in objects.Where(p => p.Key == child || p.Key.StartsWith(child + "[")))
					pair.Value.transform.parent = objects[parts[1]].transform;
		}

		// The character is shown through a camera fitted between two anchors.
		GameObject character = objects["m_Character"];
		// The camera and both corner objects are children of m_Character.
		UIViewport viewport = Add<Camera>("CharacterCamera", character).gameObject.AddComponent<UIViewport>();
		viewport.topLeft = Make("TopLeft", character).transform;
		// The corners are placed in world space, giving a box 4 wide and 6 high centred on the
		// origin.
		viewport.topLeft.position = new Vector3(-2f, 3f, 0f);
		viewport.bottomRight = Make("BottomRight", character).transform;
		viewport.bottomRight.position = new Vector3(2f, -3f, 0f);
	}

	static void BuildGameScene(GameObject scene)
	{
		// Objects GameController reads from its fields are assigned here; the ones its DoAwake
		// finds by name (black, btn_pause, btn_resume, tutorial_popup) only need those names.
		GameController game = Add<GameController>("GameController", scene);
		game.m_Ball = Make("Ball", scene).transform;
		game.m_Goalkeeper = Make("Goalkeeper", scene).transform;
		game.m_PlayerRenderer = Add<Renderer>("Player", scene);
		game.m_RivalRenderer = Add<Renderer>("Rival", scene);
		game.lblName1 = Label("Label - Name1", scene);
		game.lblName2 = Label("Label - Name2", scene);
		game.lblScore1 = Label("Label - Score1", scene);
		game.lblScore2 = Label("Label - Score2", scene);
		Sprite("black", scene, "black");
		Button<PauseClick>("btn_pause", scene);
		Button<ResumeClick>("btn_resume", scene);
		// btn_hide is a child of tutorial_popup, so hiding the popup hides the button with it.
		Button<HideClick>("btn_hide", Sprite("tutorial_popup", scene, "tutorial"));
		// result holds the result label and btn_next, so DoAwake's m_Result.SetActive(false) hides
		// all three together.
		game.m_Result = Make("result", scene);
		game.lblResult = Label("Label - Result", game.m_Result);
		Button<NextClick>("btn_next", game.m_Result);
	}
}
