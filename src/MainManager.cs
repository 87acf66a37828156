/*
 * Runs a single-player tournament from the menu through a group stage and knockout rounds, and
 * also handles audio settings, the premium purchase and rotating ad networks. Awake sets up the
 * scene in order: InitGUI caches UI objects and localizes, Init builds the teams, InitAds picks ad
 * networks, and a banner is shown. Each press reaches PlayNext, which advances m_GameState and
 * alternates between showing fixtures, launching the match through ShowMatch and LoadGame, and
 * showing results. Teams, Groups, Matches, m_MyMatch, iMatchIndex and the bPlayMatch and
 * bShowResults flags carry the tournament between calls. The Set* methods rebuild Matches for each
 * round and the Show* methods draw it.
 */
using UnityEngine;

using ZucksAdNetwork;
using NendUnityPlugin.AD;


public class MainManager : MonoBehaviour
{

	/// <summary>
	/// Cached singleton. In this class only the Instance getter assigns it, so a copy already in
	/// the scene is picked up through FindObjectOfType on first access.
	/// </summary>
	public static MainManager _instance;
	/// <summary>
	/// Resolves lazily: first the cached instance, then any MainManager already in the scene, and
	/// only if neither exists a new "Main Manager" GameObject that is kept across scene loads.
	/// Adding the component runs its Awake, and that Awake stops early when the scene has no
	/// MenuScript object.
	/// </summary>
	public static MainManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<MainManager> ();

				if (_instance == null) {
										
					GameObject container = new GameObject ("Main Manager");
					_instance = container.AddComponent<MainManager> ();			
					DontDestroyOnLoad (container);
				}
			}					
			return _instance;
		}		
	}


	/// <summary>
	/// Stages that PlayNext walks through. Intro is an alias of Menu (both 0), so ChooseTeam takes
	/// the next value, 1. The code only compares members for equality and never relies on their
	/// numeric values.
	/// </summary>
	public enum GameState
	{
		Menu,
		Intro = Menu,
		
		ChooseTeam,	
		
		Groups,
		Round16,
		Quarter,
		Semi,
		Final,
		End,
	}


    /// <summary>
    /// Network for the medium-rectangle ad. HideRectAd cycles it NEND → ZUCKS → ADMOB → NEND.
    /// </summary>
    public enum RectAdState
    {
        ADMOB,
        NEND,
        ZUCKS,
    }


    /// <summary>
    /// Network for the bottom banner. ShowBanner and HideBanner switch on it, and HideBanner
    /// advances it after each hide.
    /// </summary>
    public enum BannerState
    {
        ADMOB,
        NEND,
        APPLOVIN,
        ZUCKS,
    }


    /// <summary>
    /// Interstitial network. ShowFullAd acts on and alternates only APPLOVIN and ADMOB, so any
    /// other member shows nothing there.
    /// </summary>
    public enum FullBannerState
    {
        VUNGLE,
        NEND,
        IMOBILE,
        APPLOVIN,
        ADMOB,
    }


    /// <summary>
    /// Per-platform network identifiers. They are public static readonly so other scripts can read
    /// them without an instance of this class.
    /// </summary>
    public static readonly string IMOBILE_PARTNER_ID			= "YOUR_IMOBILE_PARTNER_ID";
    public static readonly string IMOBILE_IOS_MEDIA_ID			= "YOUR_IMOBILE_IOS_MEDIA_ID";
    public static readonly string IMOBILE_IOS_BANNER_ID			= "YOUR_IMOBILE_IOS_BANNER_ID";
    public static readonly string IMOBILE_IOS_RECT_AD_ID		= "YOUR_IMOBILE_IOS_RECT_AD_ID";
    public static readonly string IMOBILE_IOS_FULL_AD_ID		= "YOUR_IMOBILE_IOS_FULL_AD_ID";
    public static readonly string IMOBILE_ANDROID_MEDIA_ID		= "YOUR_IMOBILE_ANDROID_MEDIA_ID";
    public static readonly string IMOBILE_ANDROID_BANNER_ID		= "YOUR_IMOBILE_ANDROID_BANNER_ID";
    public static readonly string IMOBILE_ANDROID_RECT_AD_ID	= "YOUR_IMOBILE_ANDROID_RECT_AD_ID";
    public static readonly string IMOBILE_ANDROID_FULL_AD_ID	= "YOUR_IMOBILE_ANDROID_FULL_AD_ID";

    public static readonly string NEND_IOS_FULL_AD_API_KEY		= "YOUR_NEND_IOS_FULL_AD_API_KEY";
    public static readonly string NEND_IOS_FULL_AD_SPOT_ID		= "YOUR_NEND_IOS_FULL_AD_SPOT_ID";
    public static readonly string NEND_ANDROID_FULL_AD_API_KEY	= "YOUR_NEND_ANDROID_FULL_AD_API_KEY";
    public static readonly string NEND_ANDROID_FULL_AD_SPOT_ID	= "YOUR_NEND_ANDROID_FULL_AD_SPOT_ID";

    public static readonly string NEND_IOS_FULL_BOARD_API_KEY		= "YOUR_NEND_IOS_FULL_BOARD_API_KEY";
    public static readonly string NEND_IOS_FULL_BOARD_SPOT_ID		= "YOUR_NEND_IOS_FULL_BOARD_SPOT_ID";
    public static readonly string NEND_ANDROID_FULL_BOARD_API_KEY	= "YOUR_NEND_ANDROID_FULL_BOARD_API_KEY";
    public static readonly string NEND_ANDROID_FULL_BOARD_SPOT_ID	= "YOUR_NEND_ANDROID_FULL_BOARD_SPOT_ID";	

	
	/// <summary>
	/// Mirror the MUSIC and SOUND PlayerPrefs keys as CheckSound reads them. Both count as on when
	/// the key is absent.
	/// </summary>
	public bool bMusic = true;
	public bool bSound = true;
	
	/// <summary>
	/// Set only by DoLocalization, and only when the system language is Japanese. InitAds,
	/// HideBanner and ShowRectangleAd choose networks from it, so DoLocalization must run before
	/// them.
	/// </summary>
	public bool bForJapan = false;
	/// <summary>
	/// Within a stage, true means the next PlayNext scores the match just played and shows results.
	/// False means it moves on to the next fixtures or round.
	/// </summary>
	public bool bShowResults = true;
	
	/// <summary>
	/// System language name from Application.systemLanguage, such as "Turkish". Init compares it to
	/// choose team names, and DoLocalization appends it to sprite names.
	/// </summary>
	public string strLang;
	
	/// <summary>
	/// Localized UI strings filled by DoLocalization. The English values are defaults that the
	/// Turkish branch overrides.
	/// </summary>
	public string strShare;
	public string strScore;	
	public string strBestScore;
	
	public string strGroup;
	public string strRound16;
	public string strQuarter;
	public string strSemi;
	public string strFinal;
	
	public string strWin;
	public string strLost;
	public string strResult;
	public string strResults;
	
	public string strLastResult;
	public string strNextMatches;
	
	public GameObject m_Black;
	
	public GameObject btnPause;
	public GameObject btnPlay;
	
	public GameObject m_TutorialPopup;

	
	public ToggleButton m_Toggle;
	public ToggleButton m_Toggle2;

	
	public AudioClip m_ClickSound;
	public AudioClip m_EndSound;
	public AudioSource m_MusicSource;
	public AudioSource m_SoundSource;
	
	
	/// <summary>
	/// Tournament score, built up by SetMatchScore and GameOver and clamped at 0. iHighScore is
	/// loaded from the HIGHSCORE key in Init.
	/// </summary>
	public long iScore = 0;
	public long iHighScore = 0;
	
	/// <summary>
	/// Loaded from the PREMIUM key in Awake or set when a purchase completes. Every ad method,
	/// InitAds included, returns at once while it is true.
	/// </summary>
	public bool bPremium = false;
	
	
	public int iShowAd = 0;
	public GoogleMobileAdBanner iBannerID;
	
	public NendAdBanner m_NendBanner;
	
	public ZucksAdNetworkBanner m_ZucksAdBanner;
	public ZucksAdNetworkBanner m_ZucksRectBanner;
	
	public ZucksAdNetworkInterstitial m_ZucksInterstitial;
	
	
	/// <summary>
	/// These starting values are replaced by InitAds the first time it initializes.
	/// </summary>
	public BannerState banner_state = BannerState.NEND;
	public FullBannerState full_banner_state = FullBannerState.APPLOVIN;
	
	
	private GoogleMobileAdBanner m_GoogleMobileAdBanner;
	private GoogleMobileAdBanner m_GoogleMobileRectBanner;
	
	public int iMobileAd;
	
	
	public GameObject m_MenuScene;	
	public GameObject m_OnlineScene;
	public GameObject m_GameScene;

	
	public OnlineManager m_OnlineManager;
	public GameController m_GameController;
	
	
	public GameObject m_Title;
	public GameObject btnStart;
	public GameObject btnOnline;
	
	public GameObject m_Settings;
	public GameObject btnMore;
	public GameObject btnSettings;
			
	public GameObject btnNoAds;
	public GameObject btnRestore;
	public GameObject m_RestoreCover;
	
	
	public GameObject m_Menu;
	public GameObject m_Teams;
	
	
	/// <summary>
	/// Sprite names read once from the scene's Team1..TeamN objects in Awake. Init copies them onto
	/// each new team by index.
	/// </summary>
	public string[] TeamFlags;
	
	
	public GameObject m_Groups;
	public GameObject m_Round16;
	public GameObject m_Quarter;
	public GameObject m_Semi;
	public GameObject m_Final;
	
	public GameObject m_Match;
	
	public GameObject m_Endpopup;
	public GameObject m_BestscoreObject;
	public GameObject m_EndEffectObject;
	
	public UILabel lblEndScore;
	public UILabel lblEndResult;	
	public UILabel lblBestScore;
	
	public UILabel lblGroup;
	public UILabel lblTeam1, lblTeam2, lblTeam3, lblTeam4;	
	public UISprite sFlag1, sFlag2, sFlag3, sFlag4;	
	public UILabel lblPoint, lblPoint1, lblPoint2, lblPoint3, lblPoint4;
	public UILabel lblWin, lblWin1, lblWin2, lblWin3, lblWin4;
	public UILabel lblDraw, lblDraw1, lblDraw2, lblDraw3, lblDraw4;
	public UILabel lblLose, lblLose1, lblLose2, lblLose3, lblLose4;
	public UILabel lblAdv, lblAdv1, lblAdv2, lblAdv3, lblAdv4;
	
	public UILabel lblNext;	
	public UISprite sMatch1_Flag1, sMatch1_Flag2;
	public UILabel lblMatch1;
	public UISprite sMatch2_Flag1, sMatch2_Flag2;
	public UILabel lblMatch2;
	public UISprite sMatch3_Flag1, sMatch3_Flag2;
	public UILabel lblMatch3;
	public UISprite sMatch4_Flag1, sMatch4_Flag2;
	public UILabel lblMatch4;
	
	public UISprite sMatch5_Flag1, sMatch5_Flag2;
	public UILabel lblMatch5;
	public UISprite sMatch6_Flag1, sMatch6_Flag2;
	public UILabel lblMatch6;
	public UISprite sMatch7_Flag1, sMatch7_Flag2;
	public UILabel lblMatch7;
	public UISprite sMatch8_Flag1, sMatch8_Flag2;
	public UILabel lblMatch8;
	
	public int iSelectedTeam = -1;
	/// <summary>
	/// Throughout the tournament, the player's team is found by comparing team names with
	/// strSelectedTeam, not by reference or index.
	/// </summary>
	public string strSelectedTeam;
	
	/// <summary>
	/// Teams holds every team and is shuffled in place by SetGroups. Groups holds eight groups of
	/// four. Matches is replaced at each stage with that stage's fixtures.
	/// </summary>
	public Types.Team[] Teams;
	public Types.Match[] Matches;
	public Types.Group[] Groups;
	
	/// <summary>
	/// Position of the current matchday's first fixture among one group's six matches: 0, 2 or 4.
	/// ShowGroups and PlayOtherTeams treat positions iMatchIndex and iMatchIndex + 1 as that day's
	/// two fixtures.
	/// </summary>
	public int iMatchIndex = 0;
	
	/// <summary>
	/// m_MyTeam is the selected team's object. m_MyMatch is the current fixture that contains it;
	/// the Show* methods reassign it and ShowMatch reorders it so the selected team is team1.
	/// </summary>
	public Types.Team m_MyTeam;
	public Types.Match m_MyMatch;
	
	/// <summary>
	/// When true, the next PlayNext launches the match scene instead of advancing a stage. While it
	/// is set, SetView hides every panel and shows none.
	/// </summary>
	public bool bPlayMatch = false;
	/// <summary>
	/// Set by SetRound16 when the selected team has reached the round of 16.
	/// </summary>
	public bool bPlayoff = false;
	
	/// <summary>
	/// Once set, PlayNext ignores further presses after playing the click sound.
	/// </summary>
	public bool bEndGame = false;
	
	public GameState m_GameState = GameState.Menu;
	
	public bool bAdInited = false;
	
	public RectAdState rect_ad_state = RectAdState.ADMOB;
	

	/// <summary>
	/// Order matters here. InitGUI caches objects and runs DoLocalization, which sets strLang and
	/// bForJapan. TeamFlags must be read before Init copies them, and Init uses strLang for team
	/// names and calls SetView. InitAds sets banner_state, which ShowBanner then reads.
	/// </summary>
	void Awake()
	{
		Debug.Log("MainManager Start");
		
		// A stored PREMIUM value of 1 marks the purchase. Any other value, or a missing key, keeps
		// ads enabled.
		if (PlayerPrefs.GetInt("PREMIUM", 0) == 1)
		{
			Debug.Log("PREMIUM OK");
			bPremium = true;
		}
		
		GameCenterManager.OnAuthFinished += OnAuthFinished;
		GameCenterManager.Init();
		
		
		// When a purchase succeeds, OnTransactionComplete sets bPremium and writes the PREMIUM key
		// that this method reads on later launches.
		if (!bPremium)
		{
			
			IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;		
			IOSInAppPurchaseManager.OnRestoreComplete += OnRestoreComplete;
			
			IOSInAppPurchaseManager.Instance.LoadStore(false);			
		}
		
		
		// Without a MenuScript object, such as for a manager created by the Instance getter in
		// another scene, setup stops after the store and Game Center work. No UI, teams or ads are
		// prepared in that case.
		if (GameObject.Find("MenuScript") == null) return;
		
				
		InitGUI();
		
		TeamFlags = new string[Constants.TEAM_COUNT];
		for (int i = 0; i < Constants.TEAM_COUNT; i++)
		{
			// GameObject.Find sees only active objects, so every TeamN object up to TEAM_COUNT
			// must be active at this point. If one is not found, GetComponent is called on null
			// and throws.
			TeamFlags[i] = GameObject.Find("Team" + (i + 1)).GetComponent<UISprite>().spriteName;
		}
		
		Init();
		
		InitAds();
		
		ShowBanner();
	}
	
	
	/// <summary>
	/// Game Center authentication callback that only logs the outcome. GameOver checks
	/// IsPlayerAuthenticated again before it reports a score.
	/// </summary>
	void OnAuthFinished (SA.Common.Models.Result res) 
	{
		if(res.IsSucceeded)
		{			
			Debug.Log ("Player Authed ID: " + GameCenterManager.Player.Id + "  Alias: " + GameCenterManager.Player.Alias);
		}
		else
		{
			Debug.Log("Player authentication failed");
		}
	}
	

	/// <summary>
	/// Resets the run to a fresh menu state. It clears flags, score and match index, reloads the
	/// high score, and rebuilds Teams in index order with localized names and flags. It relies on
	/// strLang and TeamFlags already being set, and ends with SetView so only the menu panel is
	/// visible.
	/// </summary>
	public void Init()
	{
		bEndGame = false;
		
		bPlayMatch = false;
		bShowResults = true;		
		bPlayoff = false;
		
		iMatchIndex = 0;
		
		iScore = 0;
		iHighScore = PlayerPrefs.GetInt("HIGHSCORE", 0);
		Debug.Log("Highscore: " + iHighScore);
		
		
		Teams = new Types.Team[Constants.TEAM_COUNT];
		for (int i = 0; i < Constants.TEAM_COUNT; i++)
		{
			Teams[i] = new Types.Team();
			
			Teams[i].idx = i;
			// Only Turkish has its own name list. Every other language, Japanese included, gets
			// the English names.
			if (strLang == "Turkish")
			{
				Teams[i].name = Constants.Teams_tr[i];
			}
			else
			{
				Teams[i].name = Constants.Teams_en[i];
			}
			
			Teams[i].flag = TeamFlags[i];
		}
		
		m_GameState = GameState.Menu;
		SetView();
	}
	
	
	/// <summary>
	/// Caches scene objects by name, then hides the ones that must start hidden. GameObject.Find
	/// returns only active objects, so each lookup must happen while its object is still active.
	/// That is why the online and game scenes, the end popup and the best-score label are
	/// deactivated only after they and their children are found.
	/// </summary>
	public void InitGUI()
	{
		AudioListener.volume = 1.0f;
		
		m_MusicSource = GameObject.Find("MusicSource").GetComponent<AudioSource>();
		m_SoundSource = GameObject.Find("MenuScript").GetComponent<AudioSource>();
		CheckSound();

		
		m_Toggle = GameObject.Find("toggle_on").GetComponent<ToggleButton>();
		m_Toggle2 = GameObject.Find("toggle_on2").GetComponent<ToggleButton>();
		m_Toggle.SendMessage("UpdateButton");
		m_Toggle2.SendMessage("UpdateButton");


		//MENU START
		m_MenuScene = GameObject.Find("MenuScene");
		
		m_OnlineScene = GameObject.Find("OnlineScene");
		m_OnlineManager = GameObject.Find("OnlineManager").GetComponent<OnlineManager>();
		m_OnlineScene.SetActive(false);
		
		m_GameScene = GameObject.Find("GameScene");
		m_GameController = GameObject.Find("GameController").GetComponent<GameController>();
		m_GameScene.SetActive(false);
		
		
		m_Menu = GameObject.Find("Menu");		
		m_Teams = GameObject.Find("Teams");		
		
		
		m_Round16 = GameObject.Find("Round16");
		m_Quarter = GameObject.Find("Quarter");
		m_Semi = GameObject.Find("Semi");
		m_Final = GameObject.Find("Final");
		
		m_Match = GameObject.Find("Match");
		
		
		// While these four knockout panels are inactive, the Match1 and Match2 flag and label
		// lookups below cannot resolve to same-named objects inside them. The panels are
		// reactivated once the lookups are done.
		m_Round16.SetActive(false);
		m_Quarter.SetActive(false);
		m_Semi.SetActive(false);
		m_Final.SetActive(false);	
		
		
		m_Endpopup = GameObject.Find("Endpopup");		
		lblEndScore = GameObject.Find("Label - End Score").GetComponent<UILabel>();
		lblEndScore.text = "0";
		lblBestScore = GameObject.Find("Label - Best Score").GetComponent<UILabel>();
		lblEndResult = GameObject.Find("Label - End Result").GetComponent<UILabel>();
		
		m_BestscoreObject = GameObject.Find("Label - Best Score");
		m_BestscoreObject.SetActive(false);
		
		m_EndEffectObject = GameObject.Find("fx_effect");
		m_EndEffectObject.SetActive(false);
		
		
		m_Groups = GameObject.Find("Groups");		
		
		lblGroup = GameObject.Find("Label - Group").GetComponent<UILabel>();
		
		lblTeam1 = GameObject.Find("Label - Team1").GetComponent<UILabel>();
		lblTeam2 = GameObject.Find("Label - Team2").GetComponent<UILabel>();
		lblTeam3 = GameObject.Find("Label - Team3").GetComponent<UILabel>();
		lblTeam4 = GameObject.Find("Label - Team4").GetComponent<UILabel>();
		
		sFlag1 = GameObject.Find("Flag1").GetComponent<UISprite>();
		sFlag2 = GameObject.Find("Flag2").GetComponent<UISprite>();
		sFlag3 = GameObject.Find("Flag3").GetComponent<UISprite>();
		sFlag4 = GameObject.Find("Flag4").GetComponent<UISprite>();
		
		lblPoint = GameObject.Find("Label - Point").GetComponent<UILabel>();
		lblPoint1 = GameObject.Find("Label - Point1").GetComponent<UILabel>();
		lblPoint2 = GameObject.Find("Label - Point2").GetComponent<UILabel>();
		lblPoint3 = GameObject.Find("Label - Point3").GetComponent<UILabel>();
		lblPoint4 = GameObject.Find("Label - Point4").GetComponent<UILabel>();
		
		lblWin = GameObject.Find("Label - Win").GetComponent<UILabel>();
		lblWin1 = GameObject.Find("Label - Win1").GetComponent<UILabel>();
		lblWin2 = GameObject.Find("Label - Win2").GetComponent<UILabel>();
		lblWin3 = GameObject.Find("Label - Win3").GetComponent<UILabel>();
		lblWin4 = GameObject.Find("Label - Win4").GetComponent<UILabel>();
		
		lblDraw = GameObject.Find("Label - Draw").GetComponent<UILabel>();
		lblDraw1 = GameObject.Find("Label - Draw1").GetComponent<UILabel>();
		lblDraw2 = GameObject.Find("Label - Draw2").GetComponent<UILabel>();
		lblDraw3 = GameObject.Find("Label - Draw3").GetComponent<UILabel>();
		lblDraw4 = GameObject.Find("Label - Draw4").GetComponent<UILabel>();
		
		lblLose = GameObject.Find("Label - Lose").GetComponent<UILabel>();
		lblLose1 = GameObject.Find("Label - Lose1").GetComponent<UILabel>();
		lblLose2 = GameObject.Find("Label - Lose2").GetComponent<UILabel>();
		lblLose3 = GameObject.Find("Label - Lose3").GetComponent<UILabel>();
		lblLose4 = GameObject.Find("Label - Lose4").GetComponent<UILabel>();
		
		lblAdv = GameObject.Find("Label - Adv").GetComponent<UILabel>();
		lblAdv1 = GameObject.Find("Label - Adv1").GetComponent<UILabel>();
		lblAdv2 = GameObject.Find("Label - Adv2").GetComponent<UILabel>();
		lblAdv3 = GameObject.Find("Label - Adv3").GetComponent<UILabel>();
		lblAdv4 = GameObject.Find("Label - Adv4").GetComponent<UILabel>();
		
		lblNext = GameObject.Find("Label - Next").GetComponent<UILabel>();
		
		sMatch1_Flag1 = GameObject.Find("Match1_Flag1").GetComponent<UISprite>();
		sMatch1_Flag2 = GameObject.Find("Match1_Flag2").GetComponent<UISprite>();
		lblMatch1 = GameObject.Find("Label -  Match1").GetComponent<UILabel>();
		
		sMatch2_Flag1 = GameObject.Find("Match2_Flag1").GetComponent<UISprite>();
		sMatch2_Flag2 = GameObject.Find("Match2_Flag2").GetComponent<UISprite>();
		lblMatch2 = GameObject.Find("Label -  Match2").GetComponent<UILabel>();		
		
		
		// Reactivated after the group-stage lookups. SetView, called from Init, later hides every
		// panel except the current stage's.
		m_Round16.SetActive(true);
		m_Quarter.SetActive(true);
		m_Semi.SetActive(true);
		m_Final.SetActive(true);
		
			
		
		m_Title = GameObject.Find("title");
		btnStart = GameObject.Find("btn_start");
		btnOnline = GameObject.Find("btn_online");
		
		m_Settings = GameObject.Find("Settings");		
		btnMore = GameObject.Find("btn_more");
		btnSettings = GameObject.Find("btn_settings");
		
		btnRestore = GameObject.Find("btn_restore");
		btnNoAds = GameObject.Find("btn_noads");
		
		m_RestoreCover = GameObject.Find("restore_cover");
		
		
		DoLocalization();
		
		
		m_Endpopup.SetActive(false);
		m_Settings.SetActive(false);
		
		
		// Premium players also lose the no-ads button. Otherwise only the restore button and its
		// cover are hidden, and the no-ads button stays visible.
		if (bPremium == true)
		{		
			btnNoAds.SetActive(false);
			btnRestore.SetActive(false);
			m_RestoreCover.SetActive(false);
		}
		else
		{			
			btnRestore.SetActive(false);
			m_RestoreCover.SetActive(false);
		}
		
		//MENU END
	}
	
	
	/// <summary>
	/// Chooses ad networks once per instance, guarded by bAdInited, and does nothing for premium
	/// players. It reads bForJapan, so DoLocalization must already have run. Both regions start
	/// with AppLovin banners and interstitials. They differ only in the rectangle network: ADMOB
	/// outside Japan, NEND in Japan.
	/// </summary>
	public void InitAds()
	{		
		Debug.Log("InitAds");
		
		if (bPremium == true) return;
		
		if (!GoogleMobileAd.IsInited)
		{
			GoogleMobileAd.Init ();
		}

		
		if (bAdInited == false)
		{
			AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
			AppLovin.InitializeSdk();
			AppLovin.PreloadInterstitial();

			
			if (bForJapan == false)
			{
				banner_state = BannerState.APPLOVIN;
				rect_ad_state = RectAdState.ADMOB;
				full_banner_state = FullBannerState.APPLOVIN;
			}
			else if (bForJapan == true)
			{
				banner_state = BannerState.APPLOVIN;
				rect_ad_state = RectAdState.NEND;
				full_banner_state = FullBannerState.APPLOVIN;
			}
			
			
			bAdInited = true;
		}
	}
	
	
	/// <summary>
	/// Sets strLang, fills English defaults, then overrides them for Japanese or Turkish. Japanese
	/// changes only the share text and sets bForJapan; Turkish replaces every string and three
	/// labels. Any other language returns before the sprite swaps, so those sprites keep their
	/// scene defaults. For Turkish, strLang builds names like "menu_Turkish" and
	/// "settings_Turkish@sprite", while the more-games button uses the short code and becomes
	/// "moregames_tr".
	/// </summary>
	public void DoLocalization()
	{
		strLang = Application.systemLanguage.ToString();

		string moregames = "en";

		// [POINT] and [LINK] stay as literal tokens in every language version of the share text.
		strShare = "I got [POINT] points in Online Freekick Challenge! [LINK]";
		strScore = "SCORE";
		strBestScore = "BEST SCORE: ";
		strGroup = "GROUP ";
		strRound16 = "ROUND OF 16";
		strQuarter = "QUARTER-FINAL";
		strSemi = "SEMI-FINAL";
		strFinal = "FINAL MATCH";
		strWin = "YOU WIN!";
		strLost = "YOU LOST";
		strResult = "RESULT";
		strResults = "RESULTS";
		strLastResult = "LAST RESULTS";
		strNextMatches = "NEXT MATCHES";
		
		
		UILabel lbl_score_text = GameObject.Find("Label - Score Text").GetComponent<UILabel>();
		lbl_score_text.text = "SCORE";
		
		UILabel lbl_team = GameObject.Find("Label - Choose Team").GetComponent<UILabel>();
		lbl_team.text = "CHOOSE TEAM";
		
		// Label - Next is written here and again in the Turkish branch, so it always ends up
		// showing the final value of strNextMatches.
		UILabel lbl_next = GameObject.Find("Label - Next").GetComponent<UILabel>();
		lbl_next.text = strNextMatches;
		
		
		// Reset before the language checks, so any language other than Japanese leaves bForJapan
		// false.
		bForJapan = false;
		
		if (strLang == "Japanese")
		{
			bForJapan = true;

			moregames = "ja";

			strShare = "オンライン フリーキックチャレンジで[POINT]ポイントを獲得しました！ [LINK]";
		}
		else if (strLang == "Turkish")
		{
			moregames = "tr";

			strShare = "Online Frikik oyununda [POINT] puan aldım! [LINK]";
			strScore = "SKOR";
			strBestScore = "EN IYI SKOR: ";
			strGroup = "GRUP ";
			strRound16 = "SON 16";
			strQuarter = "CEYREK FINAL";
			strSemi = "YARI FINAL";
			strFinal = "FINAL";
			strWin = "KAZANDIN!";
			strLost = "KAYBETTIN";
			strResult = "SONUC";
			strResults = "SONUCLAR";
			strLastResult = "SON SONUCLAR";
			strNextMatches = "SONRAKI MACLAR";
			
			
			lbl_score_text.text = "SKOR";
			lbl_team.text = "TAKIM SEC";
			lbl_next.text = strNextMatches;
		}
		else
		{
			return;
		}



		UISprite tit = GameObject.Find("title").GetComponent<UISprite>();
		tit.spriteName = "menu_" + strLang;
		
		UISprite load = GameObject.Find("loading").GetComponent<UISprite>();
		load.spriteName = "loading_" + strLang;
		
		UISprite tit2 = GameObject.Find("title2").GetComponent<UISprite>();
		tit2.spriteName = "menu_" + strLang;
		
		UISprite btn_start = GameObject.Find("btn_start").GetComponent<UISprite>();
		btn_start.spriteName = "start_" + strLang;
		
		UISprite btn_online = GameObject.Find("btn_online").GetComponent<UISprite>();
		btn_online.spriteName = "online_" + strLang;

		UISprite btn_more = GameObject.Find("btn_more").GetComponent<UISprite>();
		btn_more.spriteName = "moregames_" + moregames;

		UISprite restore_cover = GameObject.Find("restore_cover").GetComponent<UISprite>();
		restore_cover.spriteName = "restore_" + strLang;
		
		UISprite settings = GameObject.Find("settings_bg").GetComponent<UISprite>();
		settings.spriteName = "settings_" + strLang + "@sprite";
	
	}
	
	
	/// <summary>
	/// Shuffles Teams with a Fisher-Yates pass, then cuts the shuffled array into groups of four in
	/// order. Each team is stamped with its group index, and the player's team is found by name.
	/// Random.Range with int arguments excludes its upper bound, so position i swaps with a random
	/// position from i to the end, which makes every ordering equally likely. It then builds the
	/// fixtures and draws the player's group.
	/// </summary>
	public void SetGroups()
	{
		for (int i = 0; i < Teams.Length; i++)
		{
			Types.Team temp = Teams[i];
			int rnd = UnityEngine.Random.Range(i, Teams.Length);
			Teams[i] = Teams[rnd];
			Teams[rnd] = temp;
		}

		
		int t_Index = -1;
		int g_Index = -1;
		
		// Eight slots at four teams each, so Teams may hold at most 32 entries here.
		Groups = new Types.Group[8];
		
		for (int i = 0; i < Teams.Length; i++)
		{
			// Every fourth team opens a new group. For i = 9, groups 0 to 2 have opened by then
			// and slots 0 and 1 of group 2 are taken, so the team lands in Groups[2] as team2.
			if (i % 4 == 0)
			{
				t_Index += 1;
				
				Groups[t_Index] = new Types.Group();
				
				g_Index = 0;
			}
			
			Teams[i].group = t_Index;
			
			
			if (g_Index == 0) Groups[t_Index].team1 = Teams[i];
			else if (g_Index == 1) Groups[t_Index].team2 = Teams[i];
			else if (g_Index == 2) Groups[t_Index].team3 = Teams[i];
			else if (g_Index == 3) Groups[t_Index].team4 = Teams[i];
			
			
			if (Teams[i].name == strSelectedTeam)
			{
				m_MyTeam = Teams[i];
			}
			
			g_Index += 1;
		}
		
		
		SetMatches();
		
		ShowGroups();
	}
	
	
	/// <summary>
	/// Builds a round-robin for every group: six fixtures per group stored one after another, 48 in
	/// all, so MATCH_COUNT must be at least 48. Teams are gathered by their group field in current
	/// Teams order, which reproduces the slot order SetGroups assigned.
	/// </summary>
	public void SetMatches()
	{
		Matches = new Types.Match[Constants.MATCH_COUNT];
		
		int t_Index = 0;
		for (int gIndex = 0; gIndex < 8; gIndex++)
		{
			Types.Team tmp_team1 = null;
			Types.Team tmp_team2 = null;
			Types.Team tmp_team3 = null;
			Types.Team tmp_team4 = null;
			
			int g_Index = 0;
			for (int i = 0; i < Teams.Length; i++)
			{
				if (Teams[i].group == gIndex)
				{				
					if (g_Index == 0) tmp_team1 = Teams[i];
					else if (g_Index == 1) tmp_team2 = Teams[i];
					else if (g_Index == 2) tmp_team3 = Teams[i];
					else if (g_Index == 3) tmp_team4 = Teams[i];
					
					g_Index += 1;
				}
			}
			
			// The pairs 1-2, 3-4 | 1-3, 4-2 | 4-1, 2-3 form three matchdays of two matches each.
			// Every team plays exactly once per matchday, and iMatchIndex 0, 2 or 4 selects the
			// matchday.
			Matches[t_Index] = new Types.Match(gIndex, tmp_team1, tmp_team2); t_Index += 1;
			Matches[t_Index] = new Types.Match(gIndex, tmp_team3, tmp_team4); t_Index += 1;
			Matches[t_Index] = new Types.Match(gIndex, tmp_team1, tmp_team3); t_Index += 1;			
			Matches[t_Index] = new Types.Match(gIndex, tmp_team4, tmp_team2); t_Index += 1;
			Matches[t_Index] = new Types.Match(gIndex, tmp_team4, tmp_team1); t_Index += 1;
			Matches[t_Index] = new Types.Match(gIndex, tmp_team2, tmp_team3); t_Index += 1;
		}
	}
	
	
	/// <summary>
	/// Cuts names longer than nine characters to their first nine plus a period; for example
	/// "Switzerland" (11 characters) becomes "Switzerla.". Shorter names pass through unchanged.
	/// The value must not be null, because its Length is read.
	/// </summary>
	public string LimitString(string value)
	{
		int limit = 9;
		if (value.Length > limit)
		{
			value = value.Substring(0, limit) + ".";
		}
		return value;
	}
	
	
	/// <summary>
	/// Draws the player's group table and the current matchday. It counts the group's matches in
	/// Matches order to find positions iMatchIndex and iMatchIndex + 1, draws them into the two
	/// match rows, and points m_MyMatch at whichever one holds the selected team. Table rows follow
	/// the slot order in Groups, which PlayOtherTeams re-sorts, so the standings appear ranked
	/// after each matchday.
	/// </summary>
	public void ShowGroups()
	{
		//Group
		lblGroup.text = strGroup + Constants.Groups[m_MyTeam.group];
		
		
		Debug.Log ("Team1: " + Groups[m_MyTeam.group].team1.name);
		Debug.Log ("Team2: " + Groups[m_MyTeam.group].team2.name);
		Debug.Log ("Team3: " + Groups[m_MyTeam.group].team3.name);
		Debug.Log ("Team4: " + Groups[m_MyTeam.group].team4.name);
		
		//Table
		Types.Team t_Team1 = Groups[m_MyTeam.group].team1;
		lblTeam1.text = LimitString(t_Team1.name);
		// Every row is reset to grey first, so a highlight left from an earlier draw does not
		// linger. The selected team's row then turns blue.
		lblTeam1.color = new Color32(75, 75, 75, 255);
		if (t_Team1.name == strSelectedTeam) lblTeam1.color = new Color32(55, 110, 181, 255);
		lblPoint1.text = t_Team1.point.ToString();
		lblWin1.text = t_Team1.win.ToString();
		lblDraw1.text = t_Team1.draw.ToString();
		lblLose1.text = t_Team1.lose.ToString();
		lblAdv1.text = t_Team1.adv.ToString();
		sFlag1.spriteName = t_Team1.flag;
		
		Types.Team t_Team2 = Groups[m_MyTeam.group].team2;
		lblTeam2.text = LimitString(t_Team2.name);
		lblTeam2.color = new Color32(75, 75, 75, 255);
		if (t_Team2.name == strSelectedTeam) lblTeam2.color = new Color32(55, 110, 181, 255);
		lblPoint2.text = t_Team2.point.ToString();
		lblWin2.text = t_Team2.win.ToString();
		lblDraw2.text = t_Team2.draw.ToString();
		lblLose2.text = t_Team2.lose.ToString();
		lblAdv2.text = t_Team2.adv.ToString();
		sFlag2.spriteName = t_Team2.flag;
				
		Types.Team t_Team3 = Groups[m_MyTeam.group].team3;
		lblTeam3.text = LimitString(t_Team3.name);
		lblTeam3.color = new Color32(75, 75, 75, 255);
		if (t_Team3.name == strSelectedTeam) lblTeam3.color = new Color32(55, 110, 181, 255);
		lblPoint3.text = t_Team3.point.ToString();
		lblWin3.text = t_Team3.win.ToString();
		lblDraw3.text = t_Team3.draw.ToString();
		lblLose3.text = t_Team3.lose.ToString();
		lblAdv3.text = t_Team3.adv.ToString();
		sFlag3.spriteName = t_Team3.flag;
		
		Types.Team t_Team4 = Groups[m_MyTeam.group].team4;
		lblTeam4.text = LimitString(t_Team4.name);
		lblTeam4.color = new Color32(75, 75, 75, 255);
		if (t_Team4.name == strSelectedTeam) lblTeam4.color = new Color32(55, 110, 181, 255);
		lblPoint4.text = t_Team4.point.ToString();
		lblWin4.text = t_Team4.win.ToString();
		lblDraw4.text = t_Team4.draw.ToString();
		lblLose4.text = t_Team4.lose.ToString();
		lblAdv4.text = t_Team4.adv.ToString();
		sFlag4.spriteName = t_Team4.flag;
		
		
		//Matches
		int tmp_index = 0;
		for (int i = 0; i < Matches.Length; i++)
		{
			if (Matches[i].group == m_MyTeam.group)
			{
				if (tmp_index == iMatchIndex)
				{	
					Debug.Log ("Match1: " + Matches[i].team1.name + " " + Matches[i].team2.name);
					Debug.Log ("Check: " + strSelectedTeam + " " + sMatch1_Flag1 + " " + lblMatch1);
					
					if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam)
					{
						m_MyMatch = Matches[i];
					}
										
					// A goal count of -1 is drawn as a blank, so a fixture not yet played shows
					// empty spaces on both sides of the dash.
					string str_goal1 = " ";
					if (Matches[i].team1_goal != -1) str_goal1 = Matches[i].team1_goal.ToString();
					
					string str_goal2 = " ";
					if (Matches[i].team2_goal != -1) str_goal2 = Matches[i].team2_goal.ToString();
					
					sMatch1_Flag1.spriteName = Matches[i].team1.flag;
					sMatch1_Flag2.spriteName = Matches[i].team2.flag;
					lblMatch1.text = LimitString(Matches[i].team1.name) + "  " + str_goal1 + "-" + str_goal2 + "  " + LimitString(Matches[i].team2.name);
					
					if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam)
					{
						lblMatch1.color = new Color32(55, 110, 181, 255);
					}
					else
					{
						lblMatch1.color = new Color32(75, 75, 75, 255);
					}
				}
				else if (tmp_index == iMatchIndex + 1)
				{
					Debug.Log ("Match2: " + Matches[i].team1.name + " " + Matches[i].team2.name);
					
					if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam)
					{
						m_MyMatch = Matches[i];
					}
					
					string str_goal1 = " ";
					if (Matches[i].team1_goal != -1) str_goal1 = Matches[i].team1_goal.ToString();
					
					string str_goal2 = " ";
					if (Matches[i].team2_goal != -1) str_goal2 = Matches[i].team2_goal.ToString();
					
					sMatch2_Flag1.spriteName = Matches[i].team1.flag;
					sMatch2_Flag2.spriteName = Matches[i].team2.flag;
					lblMatch2.text = LimitString(Matches[i].team1.name) + "  " + str_goal1 + "-" + str_goal2 + "  " + LimitString(Matches[i].team2.name);
					
					if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam)
					{
						lblMatch2.color = new Color32(55, 110, 181, 255);
					}
					else
					{
						lblMatch2.color = new Color32(75, 75, 75, 255);
					}
				}
				
				tmp_index += 1;
			}
		}
		
		
		Debug.Log ("My Match: " + m_MyMatch.team1.name + " " + m_MyMatch.team2.name);
	}
	
	
	/// <summary>
	/// Applies a finished match to both teams' wins, draws, losses, goals for and against, and
	/// points. It adds to iScore only when the selected team is team1, which ShowMatch ensures for
	/// the player's own match. A win adds 300, a draw adds 100, and goal difference times 10 is
	/// added after that. For example, winning 3-1 adds 300 + 10 × 2 = 320; losing 0-2 adds -20, and
	/// the total is clamped at 0.
	/// </summary>
	public void SetMatchScore(Types.Match match)
	{		
		if (match.team1_goal > match.team2_goal)
		{
			match.team1.win += 1;
			match.team2.lose += 1;
			
			if (match.team1.name == strSelectedTeam)
			{
				iScore += 300;
			}
		}
		else if (match.team1_goal < match.team2_goal)
		{
			match.team2.win += 1;
			match.team1.lose += 1;
		}
		else if (match.team1_goal == match.team2_goal)
		{
			match.team1.draw += 1;
			match.team2.draw += 1;
			
			if (match.team1.name == strSelectedTeam)
			{
				iScore += 100;
			}
		}
		
		match.team1.gf += match.team1_goal;
		match.team1.ga += match.team2_goal;
		
		match.team2.gf += match.team2_goal;
		match.team2.ga += match.team1_goal;
		
		match.team1.CalculatePoint();
		match.team2.CalculatePoint();
		
		if (match.team1.name == strSelectedTeam)
		{
			iScore += 10 * (match.team1_goal - match.team2_goal);
		}
		
		if (iScore < 0) iScore = 0;
		
		Debug.Log ("SCORE: " + iScore);
	}
	
	
	/// <summary>
	/// Bubble-sorts the four teams by value, highest first, and writes them back into the group
	/// slots. team1 and team2 are then the top two that SetRound16 takes. The outer loop stops
	/// after a pass with no swap. Only strictly greater values swap, so teams with equal value keep
	/// their previous relative order.
	/// </summary>
	public void SortGroup(Types.Group group)
	{
		Types.Team[] teams = new Types.Team[4];
		teams[0] = group.team1;
		teams[1] = group.team2;
		teams[2] = group.team3;
		teams[3] = group.team4;
		
		Types.Team temp;
		
		bool swap = true;
		for (int i = 1; i <= teams.Length - 1 && swap == true; i++)
		{
			swap = false;
			
			for (int j = 0; j < teams.Length - 1; j++)
			{
				if (teams[j + 1].value > teams[j].value)
				{
					temp = teams[j];
					teams[j] = teams[j + 1];
					teams[j + 1] = temp;
					
					swap = true;
				}
			}
		}
		
		group.team1 = teams[0];
		group.team2 = teams[1];
		group.team3 = teams[2];
		group.team4 = teams[3];
	}
	
	
	/// <summary>
	/// Simulates the current matchday in every group: the matches at positions iMatchIndex and
	/// iMatchIndex + 1 within each group. m_MyMatch is skipped because PlayNext has already scored
	/// it. Each side gets 0 to 4 goals, since the int Range excludes 5. Each group is re-sorted
	/// right after its matches are applied.
	/// </summary>
	public void PlayOtherTeams()
	{
		int tmp_index = 0;
		for (int i = 0; i < 8; i++)
		{
			Debug.Log ("GROUP: " + i);
			
			tmp_index = 0;
			for (int j = 0; j < Matches.Length; j++)
			{
				if (Matches[j].group == i)
				{
					if (tmp_index == iMatchIndex)
					{						
						if (Matches[j] != m_MyMatch)
						{							
							Matches[j].team1_goal = UnityEngine.Random.Range(0, 5);
							Matches[j].team2_goal = UnityEngine.Random.Range(0, 5);								
							Debug.Log ("Match1: " + Matches[j].team1.name + " " + Matches[j].team1_goal + "-" + Matches[j].team2_goal + " " + Matches[j].team2.name);
							SetMatchScore(Matches[j]);
						}
					}
					else if (tmp_index == iMatchIndex + 1)
					{
						if (Matches[j] != m_MyMatch)
						{
							Matches[j].team1_goal = UnityEngine.Random.Range(0, 5);
							Matches[j].team2_goal = UnityEngine.Random.Range(0, 5);
							Debug.Log ("Match2: " + Matches[j].team1.name + " " + Matches[j].team1_goal + "-" + Matches[j].team2_goal + " " + Matches[j].team2.name);
							SetMatchScore(Matches[j]);
						}
					}
					
					tmp_index += 1;
				}
			}
			
			SortGroup(Groups[i]);
		}
	}
	
	
	/// <summary>
	/// Knockout counterpart of PlayOtherTeams: every match in the current round except the player's
	/// gets random scores from 0 to 4. Draws can occur, and the round builders then advance team1.
	/// </summary>
	public void PlayOtherTeams2()
	{		
		for (int j = 0; j < Matches.Length; j++)
		{
			if (Matches[j] != m_MyMatch)
			{
				Matches[j].team1_goal = UnityEngine.Random.Range(0, 5);
				Matches[j].team2_goal = UnityEngine.Random.Range(0, 5);
				Debug.Log ("Match: " + Matches[j].team1.name + " " + Matches[j].team1_goal + "-" + Matches[j].team2_goal + " " + Matches[j].team2.name);
				SetMatchScore(Matches[j]);
			}
		}
	}
	
	
	/// <summary>
	/// Takes the top two of each sorted group. Matches[0] pairs the group 0 winner with the group 1
	/// runner-up, Matches[1] pairs the group 2 winner with the group 3 runner-up, and so on;
	/// Matches[4] to [7] reverse each pairing. Every knockout match gets group 0. bPlayoff records
	/// whether the selected team is among the 16; if it is not, PlayNext ends the game.
	/// </summary>
	public void SetRound16()
	{
		Debug.Log ("SetRound16");
		
		Types.Team team1_a = Groups[0].team1;
		Types.Team team1_b = Groups[0].team2;
		
		Types.Team team2_a = Groups[1].team1;
		Types.Team team2_b = Groups[1].team2;
		
		Types.Team team3_a = Groups[2].team1;
		Types.Team team3_b = Groups[2].team2;
		
		Types.Team team4_a = Groups[3].team1;
		Types.Team team4_b = Groups[3].team2;
		
		Types.Team team5_a = Groups[4].team1;
		Types.Team team5_b = Groups[4].team2;
		
		Types.Team team6_a = Groups[5].team1;
		Types.Team team6_b = Groups[5].team2;
		
		Types.Team team7_a = Groups[6].team1;
		Types.Team team7_b = Groups[6].team2;
		
		Types.Team team8_a = Groups[7].team1;
		Types.Team team8_b = Groups[7].team2;
		
		
		Matches = new Types.Match[8];
		
		int t_Index = 0;
		
		Matches[t_Index] = new Types.Match(0, team1_a, team2_b);
		t_Index += 1;
		
		Matches[t_Index] = new Types.Match(0, team3_a, team4_b);
		t_Index += 1;
		
		Matches[t_Index] = new Types.Match(0, team5_a, team6_b);
		t_Index += 1;
		
		Matches[t_Index] = new Types.Match(0, team7_a, team8_b);
		t_Index += 1;
		
		Matches[t_Index] = new Types.Match(0, team2_a, team1_b);
		t_Index += 1;
		
		Matches[t_Index] = new Types.Match(0, team4_a, team3_b);
		t_Index += 1;
		
		Matches[t_Index] = new Types.Match(0, team6_a, team5_b);
		t_Index += 1;
		
		Matches[t_Index] = new Types.Match(0, team8_a, team7_b);
		t_Index += 1;
		
		
		bPlayoff = false;
		for (int i = 0; i < Matches.Length; i++)
		{
			if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam)
			{
				bPlayoff = true;
			}
		}
	}
	
	
	/// <summary>
	/// Sends the winner of each adjacent pair of round-of-16 matches (0 and 1, 2 and 3, and so on)
	/// into one quarter-final, keeping bracket order. A draw advances team1, so a 2-2 in Matches[0]
	/// sends that match's team1 through. ShowMatch makes the selected team team1 of its own match,
	/// so the player advances on a draw, in line with PlayNext ending the run only when team1
	/// scores fewer goals.
	/// </summary>
	public void SetQuarter()
	{
		Types.Match[] tmp_Matches = new Types.Match[4];
		int tmp_index = 0;
		
		for (int i = 0; i < 8; i += 2)
		{
			Types.Team tmp_team1 = null;
			Types.Team tmp_team2 = null;
			
			if (Matches[i].team1_goal >= Matches[i].team2_goal) tmp_team1 = Matches[i].team1;
			else tmp_team1 = Matches[i].team2;
			
			if (Matches[i + 1].team1_goal >= Matches[i + 1].team2_goal) tmp_team2 = Matches[i + 1].team1;
			else tmp_team2 = Matches[i + 1].team2;
			
			tmp_Matches[tmp_index] = new Types.Match(0, tmp_team1, tmp_team2);
			tmp_index += 1;
		}
		
		Matches = new Types.Match[4];
		for (int i = 0; i < 4; i++)
		{
			Matches[i] = tmp_Matches[i];
		}
	}
	
	
	/// <summary>
	/// Same pairing rule as SetQuarter, reducing four quarter-finals to two semi-finals. Draws
	/// again advance team1.
	/// </summary>
	public void SetSemi()
	{
		Types.Match[] tmp_Matches = new Types.Match[2];
		int tmp_index = 0;
		
		for (int i = 0; i < 4; i += 2)
		{
			Types.Team tmp_team1 = null;
			Types.Team tmp_team2 = null;
			
			if (Matches[i].team1_goal >= Matches[i].team2_goal) tmp_team1 = Matches[i].team1;
			else tmp_team1 = Matches[i].team2;
			
			if (Matches[i + 1].team1_goal >= Matches[i + 1].team2_goal) tmp_team2 = Matches[i + 1].team1;
			else tmp_team2 = Matches[i + 1].team2;
			
			tmp_Matches[tmp_index] = new Types.Match(0, tmp_team1, tmp_team2);
			tmp_index += 1;
		}
		
		Matches = new Types.Match[2];
		for (int i = 0; i < 2; i++)
		{
			Matches[i] = tmp_Matches[i];
		}
	}
	
	
	/// <summary>
	/// Builds the single final from the two semi-final winners. Draws go to team1.
	/// </summary>
	public void SetFinal()
	{
		Types.Match tmp_Matches;
		
		Types.Team tmp_team1 = null;
		Types.Team tmp_team2 = null;
		
		if (Matches[0].team1_goal >= Matches[0].team2_goal) tmp_team1 = Matches[0].team1;
		else tmp_team1 = Matches[0].team2;
		
		if (Matches[1].team1_goal >= Matches[1].team2_goal) tmp_team2 = Matches[1].team1;
		else tmp_team2 = Matches[1].team2;
		
		tmp_Matches = new Types.Match(0, tmp_team1, tmp_team2);
		
		Matches = new Types.Match[1];
		Matches[0] = tmp_Matches;
	}
	
	
	/// <summary>
	/// Draws all eight fixtures into rows Match1 to Match8, looked up by name at call time; the
	/// label names have two spaces after the dash. GameObject.Find sees only active objects, so
	/// these lookups reach the rows of whichever panel is active. PlayNext activates this stage's
	/// panel through SetView before the first call. The method also points m_MyMatch at the
	/// player's fixture.
	/// </summary>
	public void ShowRound16()
	{
		lblGroup = GameObject.Find("Label - Group").GetComponent<UILabel>();
		lblGroup.text = strRound16;
		
		for (int i = 0; i < 8; i++)
		{
			if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam)
			{
				m_MyMatch = Matches[i];
			}
			
			string str_goal1 = " ";
			if (Matches[i].team1_goal != -1) str_goal1 = Matches[i].team1_goal.ToString();
			
			string str_goal2 = " ";
			if (Matches[i].team2_goal != -1) str_goal2 = Matches[i].team2_goal.ToString();
			
			UISprite match_flag1 = GameObject.Find("Match" + (i + 1) + "_Flag1").GetComponent<UISprite>();
			UISprite match_flag2 = GameObject.Find("Match" + (i + 1) + "_Flag2").GetComponent<UISprite>();
			match_flag1.spriteName = Matches[i].team1.flag;
			match_flag2.spriteName = Matches[i].team2.flag;
			
			UILabel lbl_match = GameObject.Find("Label -  Match" + (i + 1)).GetComponent<UILabel>();
			lbl_match.text = LimitString(Matches[i].team1.name) + "  " + str_goal1 + "-" + str_goal2 + "  " + LimitString(Matches[i].team2.name);
			
			if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam)
			{
				lbl_match.color = new Color32(55, 110, 181, 255);
			}
			else
			{
				lbl_match.color = new Color32(75, 75, 75, 255);
			}
		}
	}
	
	
	/// <summary>
	/// Same drawing as ShowRound16, for the four quarter-finals in rows Match1 to Match4.
	/// </summary>
	public void ShowQuarter()
	{
		lblGroup = GameObject.Find("Label - Group").GetComponent<UILabel>();
		lblGroup.text = strQuarter;
		
		for (int i = 0; i < 4; i++)
		{
			if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam)
			{
				m_MyMatch = Matches[i];
			}
			
			string str_goal1 = " ";
			if (Matches[i].team1_goal != -1) str_goal1 = Matches[i].team1_goal.ToString();
			
			string str_goal2 = " ";
			if (Matches[i].team2_goal != -1) str_goal2 = Matches[i].team2_goal.ToString();
			
			UISprite match_flag1 = GameObject.Find("Match" + (i + 1) + "_Flag1").GetComponent<UISprite>();
			UISprite match_flag2 = GameObject.Find("Match" + (i + 1) + "_Flag2").GetComponent<UISprite>();
			match_flag1.spriteName = Matches[i].team1.flag;
			match_flag2.spriteName = Matches[i].team2.flag;
			
			UILabel lbl_match = GameObject.Find("Label -  Match" + (i + 1)).GetComponent<UILabel>();
			lbl_match.text = LimitString(Matches[i].team1.name) + "  " + str_goal1 + "-" + str_goal2 + "  " + LimitString(Matches[i].team2.name);
			
			if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam)
			{
				lbl_match.color = new Color32(55, 110, 181, 255);
			}
			else
			{
				lbl_match.color = new Color32(75, 75, 75, 255);
			}
		}
	}
	
	
	/// <summary>
	/// Same drawing as ShowRound16, for the two semi-finals in rows Match1 and Match2.
	/// </summary>
	public void ShowSemi()
	{
		lblGroup = GameObject.Find("Label - Group").GetComponent<UILabel>();
		lblGroup.text = strSemi;
		
		for (int i = 0; i < 2; i++)
		{
			if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam)
			{
				m_MyMatch = Matches[i];
			}
			
			string str_goal1 = " ";
			if (Matches[i].team1_goal != -1) str_goal1 = Matches[i].team1_goal.ToString();
			
			string str_goal2 = " ";
			if (Matches[i].team2_goal != -1) str_goal2 = Matches[i].team2_goal.ToString();
			
			UISprite match_flag1 = GameObject.Find("Match" + (i + 1) + "_Flag1").GetComponent<UISprite>();
			UISprite match_flag2 = GameObject.Find("Match" + (i + 1) + "_Flag2").GetComponent<UISprite>();
			match_flag1.spriteName = Matches[i].team1.flag;
			match_flag2.spriteName = Matches[i].team2.flag;
			
			UILabel lbl_match = GameObject.Find("Label -  Match" + (i + 1)).GetComponent<UILabel>();
			lbl_match.text = LimitString(Matches[i].team1.name) + "  " + str_goal1 + "-" + str_goal2 + "  " + LimitString(Matches[i].team2.name);
			
			if (Matches[i].team1.name == strSelectedTeam || Matches[i].team2.name == strSelectedTeam)
			{
				lbl_match.color = new Color32(55, 110, 181, 255);
			}
			else
			{
				lbl_match.color = new Color32(75, 75, 75, 255);
			}
		}
	}
	
	
	/// <summary>
	/// Draws the single final. m_MyMatch is set without a name check and the row is always
	/// highlighted, because the final is built only after the player did not lose the semi-final.
	/// </summary>
	public void ShowFinal()
	{
		lblGroup = GameObject.Find("Label - Group").GetComponent<UILabel>();
		lblGroup.text = strFinal;
		
		
		m_MyMatch = Matches[0];
		
		string str_goal1 = " ";
		if (Matches[0].team1_goal != -1) str_goal1 = Matches[0].team1_goal.ToString();
		
		string str_goal2 = " ";
		if (Matches[0].team2_goal != -1) str_goal2 = Matches[0].team2_goal.ToString();
		
		UISprite match_flag1 = GameObject.Find("Match1_Flag1").GetComponent<UISprite>();
		UISprite match_flag2 = GameObject.Find("Match1_Flag2").GetComponent<UISprite>();
		match_flag1.spriteName = Matches[0].team1.flag;
		match_flag2.spriteName = Matches[0].team2.flag;
		
		UILabel lbl_match = GameObject.Find("Label -  Match1").GetComponent<UILabel>();
		lbl_match.text = LimitString(Matches[0].team1.name) + "  " + str_goal1 + "-" + str_goal2 + "  " + LimitString(Matches[0].team2.name);
		
		lbl_match.color = new Color32(55, 110, 181, 255);
	}
	
	
	/// <summary>
	/// Swaps m_MyMatch's sides when needed, so the selected team is always team1; SetMatchScore's
	/// scoring and PlayNext's loss check rely on this. It shows the pairing without a score. Invoke
	/// then calls LoadGame by name one second later.
	/// </summary>
	public void ShowMatch()
	{
		m_Match.SetActive(true);
		
		if (m_MyMatch.team2.name == strSelectedTeam)
		{
			Types.Team temp = m_MyMatch.team1;
			m_MyMatch.team1 =  m_MyMatch.team2;
			m_MyMatch.team2 = temp;
		}
		
		UISprite match_flag1 = GameObject.Find("Match1_Flag1").GetComponent<UISprite>();
		UISprite match_flag2 = GameObject.Find("Match1_Flag2").GetComponent<UISprite>();
		match_flag1.spriteName = m_MyMatch.team1.flag;
		match_flag2.spriteName = m_MyMatch.team2.flag;
		
		UILabel lbl_match = GameObject.Find("Label -  Match1").GetComponent<UILabel>();
		lbl_match.text = LimitString(m_MyMatch.team1.name) + "   -   " + LimitString(m_MyMatch.team2.name);
			
		Invoke("LoadGame", 1.0f);
	}
	
	
	/// <summary>
	/// Stops the menu music, swaps the menu scene for the game scene, and starts the GameController
	/// by calling DoAwake and then DoStart. These are direct calls, so they run after the game
	/// scene is activated.
	/// </summary>
	public void LoadGame()
	{
		m_MusicSource.Stop();
		
		m_MenuScene.SetActive(false);
		m_GameScene.SetActive(true);
			
		Debug.Log ("LoadGame: " + m_GameController);
		m_GameController.DoAwake();
		m_GameController.DoStart();
	}
	
	
	/// <summary>
	/// Hides every panel, keeping the menu only while in the Menu state, then shows the single
	/// panel for m_GameState. While bPlayMatch is true it returns after hiding, which PlayNext uses
	/// to clear the screen before ShowMatch. Each reference is tested first because a null or
	/// destroyed Unity object evaluates to false. The End state has no panel.
	/// </summary>
	public void SetView()
	{
		Debug.Log ("SetView: " + m_GameState + " " + bPlayMatch);
		
		if (m_Menu && m_GameState != GameState.Menu)
		{
			m_Menu.SetActive(false);
		}
		
		if (m_Teams)
		{
			m_Teams.SetActive(false);
		}
		
		if (m_Groups)
		{
			m_Groups.SetActive(false);
		}
		
		if (m_Round16)
		{
			m_Round16.SetActive(false);
		}
		if (m_Quarter)
		{
			m_Quarter.SetActive(false);
		}
		if (m_Semi)
		{
			m_Semi.SetActive(false);
		}
		if (m_Final)
		{
			m_Final.SetActive(false);
		}
		
		if (m_Match)
		{
			m_Match.SetActive(false);
		}
		
		if (bPlayMatch) return;
		
		
		if (m_Menu && m_GameState == GameState.Menu)
		{
			m_Menu.SetActive(true);
		}	
		else if (m_Teams && m_GameState == GameState.ChooseTeam)
		{
			m_Teams.SetActive(true);
		}
		else if (m_Groups && m_GameState == GameState.Groups)
		{
			m_Groups.SetActive(true);
		}
		else if (m_Round16 && m_GameState == GameState.Round16)
		{
			m_Round16.SetActive(true);										
		}
		else if (m_Quarter && m_GameState == GameState.Quarter)
		{
			m_Quarter.SetActive(true);
		}
		else if (m_Semi && m_GameState == GameState.Semi)
		{
			m_Semi.SetActive(true);
		}
		else if (m_Final && m_GameState == GameState.Final)
		{
			m_Final.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Invoked 0.1 seconds after GameOver to clear the stage panels behind the end popup. btn_play
	/// is hidden only when an active one exists, since Find cannot see inactive objects.
	/// </summary>
	public void HideLater()
	{
		if (m_Groups)
		{
			m_Groups.SetActive(false);
		}
		if (m_Round16)
		{
			m_Round16.SetActive(false);
		}
		if (m_Quarter)
		{
			m_Quarter.SetActive(false);
		}
		if (m_Semi)
		{
			m_Semi.SetActive(false);
		}
		if (m_Final)
		{
			m_Final.SetActive(false);
		}
		
		
		if (GameObject.Find("btn_play") != null)
		{
			GameObject.Find("btn_play").SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Shows the end popup with the result, adds a 1000 bonus on a win, and handles the high score.
	/// A nonzero score of at least iHighScore counts as a new best: the best-score label is hidden,
	/// the score goes to Game Center when the player is authenticated, and it is saved to
	/// HIGHSCORE. Otherwise the previous best is shown if one exists; for example, 500 against a
	/// best of 800 shows "BEST SCORE: 800".
	/// </summary>
	public void GameOver(bool win)
	{
		if (m_SoundSource)
		{
			m_SoundSource.PlayOneShot(m_EndSound);
		}

		
		Invoke("HideLater", 0.1f);
		
		
		m_Endpopup.SetActive(true);	
		
		
		GameObject.Find("01_share").SetActive(false);
		GameObject.Find("03_score").SetActive(false);	
		
		
		if (win == true)
		{
			iScore += 1000;
			lblEndResult.text = strWin;
			m_EndEffectObject.SetActive(true);
		}
		else
		{
			lblEndResult.text = strLost;
		}
		
		
		if (iScore < 0) iScore = 0;
		
		lblEndScore.text = "" + iScore;
		
		
		// iHighScore itself is not changed here. Only Init rereads it from PlayerPrefs.
		if (iScore >= iHighScore && iScore != 0)
		{
			m_BestscoreObject.SetActive(false);
			
			if (GameCenterManager.IsInitialized == true && GameCenterManager.IsPlayerAuthenticated == true)
			{
				double result = System.Convert.ToDouble (iScore);
				
				Debug.Log("Submit score: " + iScore + " " + result);
				
				GameCenterManager.ReportScore (result, "com.selleria.OnlineFreekickChallenge");				
			}
			else
			{
				Debug.Log("GameServiceManager not connected");
			}
			
			//DATA SAVE
			PlayerPrefs.SetInt("HIGHSCORE", (int) iScore);
		}
		else if (iHighScore != 0)
		{
			m_BestscoreObject.SetActive(true);
			lblBestScore.text = strBestScore + iHighScore;
		}
	}
	
	
	/// <summary>
	/// Parameterless wrapper, so Invoke, which calls by method name, can show a loss after a delay.
	/// </summary>
	public void ShowGameOver()
	{
		GameOver(false);
	}
	
	
	/// <summary>
	/// Central state machine advanced by each press. While bPlayMatch is set it launches the match.
	/// Otherwise it moves from Menu to ChooseTeam to Groups, then handles each stage in two steps.
	/// With bShowResults true it scores the player's match, simulates the rest, and either ends the
	/// run on a loss or advances m_GameState with bShowResults false. With bShowResults false it
	/// builds and shows the round's fixtures and sets bPlayMatch.
	/// </summary>
	public void PlayNext()
	{
		Debug.Log ("PlayNext: " + iMatchIndex);
		
		//SOUND
		if (m_SoundSource)
		{
			m_SoundSource.PlayOneShot(m_ClickSound);
		}
		
		
		if (bEndGame == true) return;
		
		
		// SetView runs while bPlayMatch is still true, so it only hides panels. ShowMatch then
		// brings up the match panel.
		if (bPlayMatch == true)
		{
			HideBanner();
			
			SetView();
			bPlayMatch = false;
			ShowMatch();
		}
		else
		{
			if (m_GameState == GameState.Menu)
			{
				m_GameState = GameState.ChooseTeam;
				SetView();
			}
			else if (m_GameState == GameState.ChooseTeam)
			{
				// SetGroups draws the first fixtures. Setting bPlayMatch makes the next press
				// start the player's first group match.
				m_GameState = GameState.Groups;
				SetView();
				SetGroups();
				bPlayMatch = true;
			}
			else if (m_GameState == GameState.Final)
			{
				// The final has no other match to simulate. A loss shows the final result and ends
				// the run after one second; any other result is a win. A draw counts as a win
				// because the player is team1.
				if (bShowResults == true)
				{
					UILabel lbl_group = GameObject.Find("Label - Group").GetComponent<UILabel>();
					lbl_group.text = strResult;					
					
					SetMatchScore(m_MyMatch);
					
					if (m_MyMatch.team1_goal < m_MyMatch.team2_goal)
					{
						ShowFinal();
						
						bEndGame = true;
						
						Invoke("ShowGameOver", 1.0f);
					}
					else
					{
						GameOver(true);
					}	
				}
				else
				{
					SetFinal();
					
					SetView();
					bPlayMatch = true;
					bShowResults = true;
					
					ShowFinal();
				}
			}
			else if (m_GameState == GameState.Semi)
			{
				if (bShowResults == true)
				{
					UILabel lbl_group = GameObject.Find("Label - Group").GetComponent<UILabel>();
					lbl_group.text = strResults;
					
					SetMatchScore(m_MyMatch);
					PlayOtherTeams2();
					
					// A loss sets bEndGame, so presses during the one-second delay before the loss
					// screen are ignored.
					if (m_MyMatch.team1_goal < m_MyMatch.team2_goal)
					{
						ShowSemi();
						
						bEndGame = true;
						
						Invoke("ShowGameOver", 1.0f);
						return;
					}
					else
					{
						// After a win, the next stage starts with bShowResults false, so the next
						// press builds its fixtures. ShowSemi below still shows this round's
						// results.
						bShowResults = false;
						
						m_GameState = GameState.Final;
					}
				}
				else
				{
					SetSemi();
					
					SetView();
					bPlayMatch = true;
					bShowResults = true;
				}
				
				ShowSemi();
			}
			else if (m_GameState == GameState.Quarter)
			{
				if (bShowResults == true)
				{
					UILabel lbl_group = GameObject.Find("Label - Group").GetComponent<UILabel>();
					lbl_group.text = strResults;
					
					SetMatchScore(m_MyMatch);
					PlayOtherTeams2();
					
					if (m_MyMatch.team1_goal < m_MyMatch.team2_goal)
					{
						ShowQuarter();
						
						bEndGame = true;
						
						Invoke("ShowGameOver", 1.0f);
						return;
					}
					else
					{
						bShowResults = false;
						
						m_GameState = GameState.Semi;
					}
				}
				else
				{
					SetQuarter();
					
					SetView();
					bPlayMatch = true;
					bShowResults = true;
				}
				
				ShowQuarter();
			}
			else if (m_GameState == GameState.Round16)
			{
				if (bShowResults == true)
				{
					UILabel lbl_group = GameObject.Find("Label - Group").GetComponent<UILabel>();
					lbl_group.text = strResults;
					
					SetMatchScore(m_MyMatch);
					PlayOtherTeams2();
					
					if (m_MyMatch.team1_goal < m_MyMatch.team2_goal)
					{
						ShowRound16();
						
						bEndGame = true;
						
						Invoke("ShowGameOver", 1.0f);
						return;
					}
					else
					{
						bShowResults = false;
						
						m_GameState = GameState.Quarter;
					}
				}
				else
				{
					SetRound16();
				
					// Missing the round of 16 is the only way the group stage ends the run.
					if (bPlayoff == true)
					{
						SetView();
						bPlayMatch = true;
						bShowResults = true;
					}
					else
					{
						Debug.Log ("GameOver!");
						
						GameOver(false);
						return;
					}
				}
				
				ShowRound16();
			}
			else if (m_GameState == GameState.Groups)
			{
				if (bShowResults == true)
				{
					// Results step: the player's match is scored, the matchday simulated and the
					// groups sorted. After the third matchday (iMatchIndex 4) the state moves to
					// Round16 with bShowResults false, so the next press builds the knockout
					// bracket.
					lblNext.text = strLastResult;
					
					SetMatchScore(m_MyMatch);
					PlayOtherTeams();
					
					bShowResults = false;
					
					if (iMatchIndex == 4)
					{
						Debug.Log ("END OF GROUP MATCHES");
				
						m_GameState = GameState.Round16;
					}
				}
				else
				{
					lblNext.text = strNextMatches;
					
					// Fixtures step: iMatchIndex moves 0 → 2 → 4 to the next matchday, and the
					// next press plays it.
					iMatchIndex += 2;
					bPlayMatch = true;
					bShowResults = true;
				}
				
				ShowGroups();
			}
		}
	}
	
	
	/// <summary>
	/// Handles store transaction results. On Purchased, HideBanner runs before bPremium is set,
	/// because HideBanner returns at once for premium players. The flag is then persisted with an
	/// explicit PlayerPrefs.Save, and the purchase buttons are hidden. Other states are only
	/// logged.
	/// </summary>
	private void OnTransactionComplete(IOSStoreKitResult result) 
	{ 
		Debug.Log("OnTransactionComplete: " + result.ProductIdentifier);
		Debug.Log("OnTransactionComplete: state: " + result.State.ToString());
		
		
		switch(result.State) 
		{
		case InAppPurchaseState.Purchased:
			
			HideBanner();
			
			bPremium = true;
			PlayerPrefs.SetInt("PREMIUM", 1);
			PlayerPrefs.Save();
			
			btnNoAds.SetActive(false);
			btnRestore.SetActive(false);
			m_RestoreCover.SetActive(false);
			
			break;
		case InAppPurchaseState.Failed:
			Debug.Log("Transaction failed with error, code: " + result.Error.Code);
	        Debug.Log("Transaction failed with error, description: " + result.Error.Message);
	        
	        break;
		case InAppPurchaseState.Deferred:
			Debug.Log("Transaction deferred, waiting for approval");
			
			break;
		case InAppPurchaseState.Restored:
	        
	        break;
		}
	}
	
	
	/// <summary>
	/// Logs the outcome of a restore request. Premium state changes only through
	/// OnTransactionComplete.
	/// </summary>
	private void OnRestoreComplete (IOSStoreKitRestoreResult res) 
	{
	    if(res.IsSucceeded)
		{
	        Debug.Log("Restore Completed");
		}
	    else
		{
			Debug.Log("Restore Error: " + res.Error.Code + " " + res.Error.Message);
		}
	}
	
	
	/// <summary>
	/// Applies stored audio settings. A stored value of 1 turns a channel on, any other stored
	/// value turns it off, and a missing key counts as on. Music on sets volume 0.5 and starts
	/// playback; music off only mutes the source without stopping it. Sound effects are switched
	/// through m_SoundSource's volume, which scales the PlayOneShot calls made on it.
	/// </summary>
	public void CheckSound()
	{
		if (PlayerPrefs.HasKey("MUSIC"))
		{
			if (PlayerPrefs.GetInt("MUSIC", 0) == 1)
			{
				Debug.Log ("MUSIC ON");
				
				bMusic = true;
				
				if (m_MusicSource)
				{
					m_MusicSource.volume = 0.5f;
					m_MusicSource.Play();
				}
			}
			else
			{
				Debug.Log ("MUSIC OFF");
				
				bMusic = false;
				
				if (m_MusicSource)
				{
					m_MusicSource.volume = 0f;
				}
			}
		}
		else
		{
			Debug.Log ("MUSIC NOT EXIST");
			
			bMusic = true;
				
			if (m_MusicSource)
			{
				m_MusicSource.volume = 0.5f;
				m_MusicSource.Play();
			}
		}
		
		
		if (PlayerPrefs.HasKey("SOUND"))
		{
			if (PlayerPrefs.GetInt("SOUND", 0) == 1)
			{
				Debug.Log ("SOUND ON");
				
				bSound = true;
				
				if (m_SoundSource)
				{
					m_SoundSource.volume = 1f;
				}
			}
			else
			{
				Debug.Log ("SOUND OFF");
				
				bSound = false;
				
				if (m_SoundSource)
				{
					m_SoundSource.volume = 0f;
				}
			}
		}
		else
		{
			Debug.Log ("SOUND NOT EXIST");
			
			bSound = true;
				
			if (m_SoundSource)
			{
				m_SoundSource.volume = 1f;
			}
		}
		
		
		Debug.Log ("Check Sound: " + bSound + " " + bMusic);
	}
	
	
	/// <summary>
	/// Hides the banner of the current network, then advances banner_state so the next ShowBanner
	/// uses a different network. Outside Japan it alternates APPLOVIN and ADMOB, and a NEND or
	/// ZUCKS state is left unchanged. In Japan it cycles APPLOVIN → NEND → ZUCKS → ADMOB →
	/// APPLOVIN.
	/// </summary>
	public void HideBanner()
	{
		if (bPremium) return;
		
		
		if (banner_state == BannerState.ADMOB)
		{
			if (m_GoogleMobileAdBanner != null)
			{
				// The AdMob banner is destroyed by id and its reference cleared, so ShowBanner
				// creates a new one next time. The other networks are only hidden.
				GoogleMobileAd.DestroyBanner(m_GoogleMobileAdBanner.id);
				
				m_GoogleMobileAdBanner = null;
			}
		}
		else if (banner_state == BannerState.NEND)
		{
			if (m_NendBanner != null)
			{
				m_NendBanner.Hide();
			}
		}
		else if (banner_state == BannerState.ZUCKS)
		{
			if (m_ZucksAdBanner != null)
			{
				m_ZucksAdBanner.Hide();
			}
		}
		else if (banner_state == BannerState.APPLOVIN)
		{
			AppLovin.HideAd();
		}
		
		
		if (bForJapan == false)
		{			
			if (banner_state == BannerState.APPLOVIN)
			{
				banner_state = BannerState.ADMOB;
			}
			else if (banner_state == BannerState.ADMOB)
			{				
				banner_state = BannerState.APPLOVIN;
			}
		}
		else if (bForJapan == true)
		{
			if (banner_state == BannerState.APPLOVIN)
			{
				banner_state = BannerState.NEND;
			}
			else if (banner_state == BannerState.NEND)
			{
				banner_state = BannerState.ZUCKS;
			}
			else if (banner_state == BannerState.ZUCKS)
			{
				banner_state = BannerState.ADMOB;
			}
			else if (banner_state == BannerState.ADMOB)
			{				
				banner_state = BannerState.APPLOVIN;
			}
		}
	}
	
	
	/// <summary>
	/// Hides or destroys the current rectangle ad and rotates rect_ad_state NEND → ZUCKS → ADMOB →
	/// NEND in every region. The NEND case hides m_NendBanner, which ShowBanner and ShowRectangleAd
	/// both assign, so it is whichever Nend ad was fetched last.
	/// </summary>
	public void HideRectAd()
	{
		if (bPremium) return;
		
		
		if (rect_ad_state == RectAdState.ADMOB)
		{
			if (m_GoogleMobileRectBanner != null)
			{
				GoogleMobileAd.DestroyBanner(m_GoogleMobileRectBanner.id);
				
				m_GoogleMobileRectBanner = null;
			}
		}
		else if (rect_ad_state == RectAdState.NEND)
		{
			if (m_NendBanner != null)
			{
				m_NendBanner.Hide();
			}
		}
		else if (rect_ad_state == RectAdState.ZUCKS)
		{
			if (m_ZucksRectBanner != null)
			{
				m_ZucksRectBanner.Hide();
			}
		}
		
		if (rect_ad_state == RectAdState.NEND)
		{
			rect_ad_state = RectAdState.ZUCKS;
		}
		else if (rect_ad_state == RectAdState.ZUCKS)
		{			
			rect_ad_state = RectAdState.ADMOB;
		}
		else if (rect_ad_state == RectAdState.ADMOB)
		{				
			rect_ad_state = RectAdState.NEND;
		}
	}
	
	
	/// <summary>
	/// Shows a banner on the network named by banner_state. The Nend and Zucks components are
	/// fetched by object name on every call, and a new AdMob banner is created, anchored at the
	/// bottom centre.
	/// </summary>
	public void ShowBanner()
	{
		if (bPremium) return;
		
		
		if (banner_state == BannerState.NEND)
		{
			m_NendBanner = NendUnityPlugin.Common.NendUtils.GetBannerComponent("NendAdBanner");
	        m_NendBanner.Show();
		}
		else if (banner_state == BannerState.ZUCKS)
		{
			m_ZucksAdBanner = GameObject.Find("ZucksAdBanner").GetComponent<ZucksAdNetworkBanner>();
			m_ZucksAdBanner.Show();
		}
		else if (banner_state == BannerState.APPLOVIN)
		{
			AppLovin.ShowAd(-10000, -50000);
		}
		else if (banner_state == BannerState.ADMOB)
		{	
			m_GoogleMobileAdBanner = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.IABBanner);
			m_GoogleMobileAdBanner.Show();
		}
	}
	
	
	/// <summary>
	/// Outside Japan this always uses an AdMob medium rectangle anchored middle-right, whatever
	/// rotation HideRectAd applied. In Japan it follows rect_ad_state.
	/// </summary>
	public void ShowRectangleAd()
	{
		if (bPremium) return;
		
		if (bForJapan == false)
		{
			rect_ad_state = RectAdState.ADMOB;
		}
		
		if (rect_ad_state == RectAdState.ADMOB)
		{
			m_GoogleMobileRectBanner = GoogleMobileAd.CreateAdBanner(TextAnchor.MiddleRight, GADBannerSize.MediumRectangle);
			m_GoogleMobileRectBanner.Show();
		}
		else if (rect_ad_state == RectAdState.NEND)
		{
			m_NendBanner = NendUnityPlugin.Common.NendUtils.GetBannerComponent("NendRectAd");
	        m_NendBanner.Show();
		}
		else if (rect_ad_state == RectAdState.ZUCKS)
		{
			m_ZucksRectBanner = GameObject.Find("ZucksRectBanner").GetComponent<ZucksAdNetworkBanner>();
			m_ZucksRectBanner.Show();
		}
	}
	
	
	/// <summary>
	/// Shows an interstitial on the current network, then switches to the other one, so successive
	/// calls alternate AppLovin and AdMob. The switch happens whether or not an ad was shown; the
	/// log reports whether AppLovin had one preloaded.
	/// </summary>
	public void ShowFullAd()
	{
		Debug.Log ("ShowFullAd");
		
		if (bPremium) return;
		
		
		
		if (full_banner_state == FullBannerState.APPLOVIN)
		{
			Debug.Log ("APPLOVIN: " + AppLovin.HasPreloadedInterstitial());
			AppLovin.ShowInterstitial();
		}
		else if (full_banner_state == FullBannerState.ADMOB)
		{			
			GoogleMobileAd.StartInterstitialAd();
		}
		
		
		if (full_banner_state == FullBannerState.APPLOVIN)
		{
			full_banner_state = FullBannerState.ADMOB;
		}
		else if (full_banner_state == FullBannerState.ADMOB)
		{
			full_banner_state = FullBannerState.APPLOVIN;
		}
	}
	
}
