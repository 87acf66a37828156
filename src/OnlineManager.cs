/*
 * Runs the online menu flow of a Unity game: guest or Facebook login, connecting, character
 * choice, a lobby with rank and leaderboard, and matchmaking with a countdown that falls back to
 * an offline rival before handing control to the game scene. One field, m_OnlineState, records
 * which panel or pending action is current. Show methods set it and slide their panel in, HideUI
 * reads it to slide the matching panel out, and button handlers compare against it to drop
 * repeated taps. Player and rival data is read from and written to NetworkingManager.Instance, and
 * scene switching goes through MainManager.Instance. Many transitions are delayed with Invoke by
 * method name, and Facebook results arrive through SPFacebook events subscribed in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;
using SA.Common.Util;

public class OnlineManager : MonoBehaviour
{
	/// <summary>
	/// Some values name a visible panel (Login, Lobby, MatchSetup). Others (FacebookLogin,
	/// GuestLogin, FacebookConnect, StartMatch, ChangeCharacter, PlayerDone, ButtonBack) are set by
	/// a button handler while its delayed Invoke is pending, so a second tap finds the same value
	/// and is ignored.
	/// </summary>
	public enum OnlineState
	{
		FacebookLogin,
		FacebookConnect,
		GuestLogin,
		Connecting,
		ServerError,
		UpdateError,
		FacebookError,
		Login,
		CharacterSetup,
		ChangeCharacter,
		PlayerDone,
		ButtonBack,
		Loading,
		Lobby,
		StartMatch,
		MatchSetup,
		Starting,
		Game
	};
	
	public GameObject m_UI;
	public Font m_EnglishFont;
	public Font m_JapaneseFont;
	public Font m_TurkishFont;
	
	public GAui m_Login;
	public Text m_GuestLoginText;
	public Text m_FacebookLoginText;
	public Text m_LoginBannerText;
	
	public GAui m_Loading;
	public Text m_LoadingText;
	
	public GAui m_Character;
	public Text m_CharacterText;
	public Text m_CharacterDoneText;
	
	public GAui m_ServerError;
	public Text m_ServerErrorTitleText;
	public Text m_ServerErrorDescText;
	
	public GAui m_FacebookError;
	public Text m_FacebookErrorTitleText;
	public Text m_FacebookErrorDescText;
	
	public GAui m_UpdateError;
	public Text m_UpdateErrorTitleText;
	public Text m_UpdateErrorDescText;
	public Text m_UpdateButtonText;
	
	public GAui m_Button_Back;
	public GameObject m_Button_FacebookConnect;
	
	public GAui m_Player;
	
	public GAui m_ScoreBoard;
	public Text m_StartButtonText;
	public Text m_WinTitleText;
	public Text m_LostTitleText;
	public Text m_DrawTitleText;
	public Text m_AdvTitleText;
	public Text m_FacebookConnectText;
	
	public GAui m_Rank;
	public Text m_TopTitleText;
	public Image m_PanelContent;
	public Scrollbar m_Scrollbar;
	
	public Text m_MyNameText;
	public Text m_MyRankText;
	public Image imgFlag;
	
	public Image imgMyHead;
	public Image imgMyBody;
	public Image imgMyShoes;
	
	public Text m_Player1NameText;
	public Text m_Player1RankText;
	public Image imgPlayer1Flag;
	
	public Image imgPlayer1Head;
	public Image imgPlayer1Body;
	public Image imgPlayer1Shoes;
	public Image imgPlayer1Device;
	
	public GameObject m_RivalPlayer;
	public Text m_Player2NameText;
	public Text m_Player2RankText;
	public Image imgPlayer2Flag;
	
	public Image imgPlayer2Head;
	public Image imgPlayer2Body;
	public Image imgPlayer2Shoes;
	public Image imgPlayer2Device;
	
	public GAui m_Placeholder;
	public Text m_WaitingText;
	public Text m_PointsText;
	
	public Text m_WinText;
	public Text m_LostText;
	public Text m_DrawText;
	public Text m_AdvText;
	
	public GAui m_Waiting;
	public GAui m_Player1;
	public GAui m_Player2;
	public GameObject m_Versus;
	
	/// <summary>
	/// These three arrays run in parallel: index i is leaderboard row i, filled by SetupTopRank.
	/// DoLocalization styles indices 0 to 9, so each array needs at least ten entries.
	/// </summary>
	public Image[] m_TopFlagImage;
	public Text[] m_TopNameText;
	public Text[] m_TopPointText;
	
	public Sprite imgDefault;
	public Sprite imgWaiting;
	
	/// <summary>
	/// Index into Constants.online_uniforms for the kit on the preview model. OnBodyNext and
	/// OnBodyPrevious wrap it, and OnPlayerDone sends it to the server as a decimal string.
	/// </summary>
	private int iBodyIndex;
	/// <summary>
	/// Matchmaking timeout in seconds. ShowMatchSetup adds it to Time.time to get fRemainingTime.
	/// </summary>
	private float fWaitingTime = 10f;
	/// <summary>
	/// An absolute deadline in Time.time seconds, not a duration. Update subtracts the current time
	/// from it each frame.
	/// </summary>
	private float fRemainingTime;
	/// <summary>
	/// Tracks whether the back button is slid in, so Show methods call MoveIn only when it is out
	/// and the slide-in is not replayed.
	/// </summary>
	private bool bBackVisible;
	/// <summary>
	/// True when Facebook login began from the lobby to link the current account
	/// (OnFacebookConnect), and false when it began on the login screen (OnFacebookLogin).
	/// DoFacebook picks its server call by it.
	/// </summary>
	private bool bFacebookConnect;
	
	/// <summary>
	/// Set by OnUserDataLoaded when Facebook data arrives before the network client is connected.
	/// It is public and is not read anywhere in this class.
	/// </summary>
	public bool bDoFacebook;
	public string strLang;
	
	/// <summary>
	/// Localized fragments, English by default and replaced by DoLocalization. Each is joined with
	/// a server value, e.g. strRank plus "5" gives "Rank #5".
	/// </summary>
	private string strRank;
	private string strPoints;
	private string strWin;
	private string strLost;
	private string strDraw;
	private string strAdv;
	private string strFindingOpponent;
	private string strStarting;

	public Renderer player_renderer;
	
	public OnlineState m_OnlineState;
	
	public static OnlineManager _instance;	
    /// <summary>
    /// Resolves the singleton lazily: it searches the scene first, and if nothing is found it
    /// creates a GameObject carrying this component that survives scene loads. An instance created
    /// this way has none of the public references assigned.
    /// </summary>
    public static OnlineManager Instance {
        get {
            if( _instance == null ) {
                _instance = FindObjectOfType<OnlineManager>();
				
				if (_instance == null)
                {
     		        GameObject container = new GameObject( "Online Manager" );
	                _instance = container.AddComponent<OnlineManager>();
                    DontDestroyOnLoad( container );
                }
		 	}
            return _instance;
        }
    }

	void Awake()
	{
		Debug.Log("OnlineManager Awake");
		
		// The animation system is configured only when this component is enabled. With auto
		// animation off, the panels here are driven by explicit Reset, MoveIn and MoveOut calls.
		if (enabled)
		{
			GUIAnimSystem.Instance.m_GUISpeed = 4f;
			GUIAnimSystem.Instance.m_AutoAnimation = false;
		}
		
		// The handlers are attached before Init, so a callback raised during Init already reaches
		// OnInit.
		SPFacebook.OnInitCompleteAction += OnInit;
		SPFacebook.OnFocusChangedAction += OnFocusChanged;
		SPFacebook.OnAuthCompleteAction += OnAuth;
		SPFacebook.OnUserDataRequestCompleteAction += OnUserDataLoaded;
		
		Singleton<SPFacebook>.instance.Init();
		
		// strRank and the other fragments are assigned here. Every method that builds lobby or
		// match text from them depends on Awake having run first.
		DoLocalization();
	}
	
	// Each load of Menu makes a new OnlineManager, so the old one's handlers go with it.
	void OnDestroy()
	{
		SPFacebook.OnInitCompleteAction -= OnInit;
		SPFacebook.OnFocusChangedAction -= OnFocusChanged;
		SPFacebook.OnAuthCompleteAction -= OnAuth;
		SPFacebook.OnUserDataRequestCompleteAction -= OnUserDataLoaded;
	}
	
	private void OnInit() {
		if(Singleton<SPFacebook>.instance.IsLoggedIn) {
			Debug.Log("Facebook already login");
		} else {
			Debug.Log("Facebook not logined!");
		}
	}
  
	private void OnFocusChanged(bool focus) {
		Debug.Log("FB OnFocusChanged: " + focus);
	}
	
	/// <summary>
	/// Receives the result of SPFacebook Login started in CallDoFacebookLogin. It tests IsLoggedIn
	/// rather than the result object. On success it requests the profile, which arrives in
	/// OnUserDataLoaded; otherwise it shows the Facebook error panel.
	/// </summary>
	private void OnAuth(FB_Result result) {
		if(Singleton<SPFacebook>.instance.IsLoggedIn) {
			Debug.Log("Facebook login ok!");
			
			Singleton<SPFacebook>.instance.LoadUserData();
		} else {
			Debug.Log("Failed to log in");
			ShowFacebookError();
		}
	}
    
	private void OnUserDataLoaded(FB_Result result) {
  	
		if(result.IsSucceeded) {
  			Debug.Log("User data loaded" );
			Debug.Log("Id: " + Singleton<SPFacebook>.instance.userInfo.Id);
			
			Debug.Log("Birthday: " + Singleton<SPFacebook>.instance.userInfo.Birthday);
			Debug.Log("Name: " + Singleton<SPFacebook>.instance.userInfo.Name);
			Debug.Log("FirstName: " + Singleton<SPFacebook>.instance.userInfo.FirstName);
			Debug.Log("LastName: " + Singleton<SPFacebook>.instance.userInfo.LastName);
			Debug.Log("UserName: " + Singleton<SPFacebook>.instance.userInfo.UserName);
			Debug.Log("ProfileUrl: " + Singleton<SPFacebook>.instance.userInfo.ProfileUrl);
			Debug.Log("Email: " + Singleton<SPFacebook>.instance.userInfo.Email);
			Debug.Log("Locale: " + Singleton<SPFacebook>.instance.userInfo.Locale);
			Debug.Log("Location: " + Singleton<SPFacebook>.instance.userInfo.Location);
			Debug.Log("Gender: " + Singleton<SPFacebook>.instance.userInfo.Gender);
			Debug.Log("AgeRange: " + Singleton<SPFacebook>.instance.userInfo.AgeRange);
			Debug.Log("PictureUrl: " + Singleton<SPFacebook>.instance.userInfo.PictureUrl);
			
			// With a live client, the profile goes to the server at once. Otherwise the client is
			// started first and bDoFacebook is set before connecting.
			if (NetworkingManager.Instance.m_NetworkClient != null
			&& NetworkingManager.Instance.m_NetworkClient.isConnected)
			{
				DoFacebook();
			}		
			else
			{
				bDoFacebook = true;
			 	// ShowConnecting does not call HideUI, so a visible server error panel has to be
			 	// removed here by hand.
			 	if (m_OnlineState == OnlineState.ServerError)
				{
					HideServerError();
				}
				
			 	ShowConnecting();
			 	NetworkingManager.Instance.StartClient();
			}
		} else {
	   		Debug.Log("Opps, user data load failed, something was wrong");
			
			ShowFacebookError();
		}
	}
	
	/// <summary>
	/// Sends the loaded Facebook profile to NetworkingManager. It does a fresh login when the flow
	/// began on the login screen, or links the current account when it began from the lobby's
	/// connect button.
	/// </summary>
	public void DoFacebook()
	{
		if (!bFacebookConnect)
		{
			NetworkingManager.Instance.DoFacebookLogin(Singleton<SPFacebook>.instance.userInfo);
		}
		else
		{
			NetworkingManager.Instance.DoConnectFacebook(Singleton<SPFacebook>.instance.userInfo);	
		}
	}
	
	/// <summary>
	/// Entry point of the online flow; the state becomes Connecting at once. A non-empty strMyName
	/// means this session is already logged in, so the lobby opens directly. Otherwise it previews
	/// the current kit, shows the loading panel with a back button and starts the client.
	/// </summary>
	public void DoStart()
	{
		Debug.Log("OnlineManager Start");
		m_OnlineState = OnlineState.Connecting;
	   	if (!string.IsNullOrEmpty(NetworkingManager.Instance.strMyName))
		{
			ShowLobby();
		}
		else
		{
			SetupPlayer();
			
			ShowConnecting();
			NetworkingManager.Instance.StartClient();
		}
	}
	
	public void DoLocalization()
	{
		// This is the name of Unity's SystemLanguage value. Only "Japanese" and "Turkish" get
		// their own branch; every other language keeps the English text.
		strLang = Application.systemLanguage.ToString();
		
		strRank = "Rank #";
		strPoints = "Points: ";
		strWin = "W";
		strLost = "L";
		strDraw = "D";
		strAdv = "A";
		strFindingOpponent = "Finding Opponent";
		strStarting = "Starting...";
		
		// Name fonts and sizes are set for every language before the branches. The loop touches
		// indices 0 to 9 of both top-list text arrays.
		for (int i = 0; i < 10; i++)
		{
			m_TopNameText[i].font = m_TurkishFont;
			m_TopNameText[i].fontStyle = FontStyle.Bold;
			m_TopNameText[i].fontSize = 40;
			
			m_TopPointText[i].fontSize = 36;
		}
		
		m_MyNameText.font = m_TurkishFont;
		m_MyNameText.fontStyle = FontStyle.Bold;
		
		m_Player1NameText.font = m_TurkishFont;
		m_Player1NameText.fontStyle = FontStyle.Bold;
		
		m_Player2NameText.font = m_TurkishFont;
		m_Player2NameText.fontStyle = FontStyle.Bold;
		
		m_CharacterText.font = m_TurkishFont;
		m_CharacterText.fontStyle = FontStyle.Bold;
		
		// The Japanese branch swaps fonts and texts. strWin, strLost, strDraw and strAdv keep the
		// English letters, and the scoreboard column titles are left as they are.
		if (strLang == "Japanese")
		{
			strRank     = "ランク #";
			strPoints   = "ポイント: ";
			strFindingOpponent = "対戦相手を探しています";
			strStarting = "試合を開始...";
			
			m_LoginBannerText.font = m_JapaneseFont;
			m_LoginBannerText.text = "ログイン";
			
			m_FacebookLoginText.font = m_JapaneseFont;
			m_FacebookLoginText.fontSize = 36;
			m_FacebookLoginText.lineSpacing = 0.8f;
			m_FacebookLoginText.verticalOverflow = VerticalWrapMode.Overflow;
			m_FacebookLoginText.text = "Facebook\nからログイン";
			
			m_GuestLoginText.font = m_JapaneseFont;
			m_GuestLoginText.text = "ゲストとしてプレイする";
			m_GuestLoginText.fontSize = 36;
			
			m_LoadingText.font = m_JapaneseFont;
			m_LoadingText.text = "接続中...";
			
			m_ServerErrorTitleText.font = m_JapaneseFont;
			m_ServerErrorTitleText.text = "接続エラー";
			m_ServerErrorTitleText.fontSize = 50;
			
			m_ServerErrorDescText.font = m_JapaneseFont;
			m_ServerErrorDescText.text = "インターネツト通信をご確認いただき、再度ログインしてください。";
			m_ServerErrorDescText.fontSize = 46;
			
			m_FacebookErrorTitleText.font = m_JapaneseFont;
			m_FacebookErrorTitleText.fontSize = 40;
			m_FacebookErrorTitleText.text = "Facebook ログイン エラー";
			
			m_FacebookErrorDescText.font = m_JapaneseFont;
			m_FacebookErrorDescText.fontSize = 32;
			m_FacebookErrorDescText.text = "Facebookパーミッションを取得する際にエラーが発生しました。Facebookの設定をご確認いただき、アクセスを許可してください。";
			
			m_CharacterDoneText.font = m_JapaneseFont;
			m_CharacterDoneText.fontSize = 44;
			m_CharacterDoneText.text = "OK";
			
			m_UpdateErrorTitleText.font = m_JapaneseFont;
			m_UpdateErrorTitleText.fontSize = 40;
			m_UpdateErrorTitleText.text = "新しいバージョン";
			
			m_UpdateErrorDescText.font = m_JapaneseFont;
			m_UpdateErrorDescText.fontSize = 40;
			m_UpdateErrorDescText.text = "最新バージョンにゲームをアップデートしてください！";
			
			m_UpdateButtonText.font = m_JapaneseFont;
			m_UpdateButtonText.fontSize = 32;
			m_UpdateButtonText.text = "今すぐアップデート";
			
			m_MyRankText.font = m_JapaneseFont;
			
			m_Player1RankText.font = m_JapaneseFont;
			m_Player2RankText.font = m_JapaneseFont;
			
			m_WaitingText.font = m_JapaneseFont;
			
			m_PointsText.font = m_JapaneseFont;
			
			m_StartButtonText.font = m_JapaneseFont;
			m_StartButtonText.text = "試合を開始する";
			
			m_FacebookConnectText.font = m_JapaneseFont;
			m_FacebookConnectText.text = "Facebookに接続";
			
			for (int i = 0; i < 10; i++)
			{
				m_TopPointText[i].font = m_JapaneseFont;
				m_TopPointText[i].fontSize = 30;
			}
		}
		else if (strLang == "Turkish")
		{
			strRank     = "Sıra #";
			strPoints   = "Puan: ";
			strWin = "G";
			strLost = "M";
			strDraw = "B";
			strAdv = "A";
			strFindingOpponent = "Rakip Aranıyor";
			strStarting = "Maç Başlıyor...";
			
			// Only the Turkish branch writes the scoreboard column titles, using the letters
			// assigned just above.
			m_WinTitleText.text = strWin;
			m_LostTitleText.text = strLost;
			m_DrawTitleText.text = strDraw;
			m_AdvTitleText.text = strAdv;
			
			m_LoginBannerText.font = m_TurkishFont;
			m_LoginBannerText.fontStyle = FontStyle.Bold;
			m_LoginBannerText.text = "GİRİŞ";
			
			m_FacebookLoginText.font = m_TurkishFont;
			m_FacebookLoginText.fontStyle = FontStyle.Bold;
			m_FacebookLoginText.fontSize = 32;
			m_FacebookLoginText.text = "Facebook ile Giriş";
			
			m_GuestLoginText.font = m_TurkishFont;
			m_GuestLoginText.fontStyle = FontStyle.Bold;
			m_GuestLoginText.text = "Misafir Girişi";
			
			m_LoadingText.font = m_TurkishFont;
			m_LoadingText.fontStyle = FontStyle.Bold;
			m_LoadingText.text = "Bağlanıyor...";
			
			m_ServerErrorTitleText.font = m_TurkishFont;
			m_ServerErrorTitleText.fontStyle = FontStyle.Bold;
			m_ServerErrorTitleText.text = "BAĞLANTI HATASI";
			
			m_ServerErrorDescText.font = m_TurkishFont;
			m_ServerErrorDescText.fontStyle = FontStyle.Bold;
			m_ServerErrorDescText.text = "Lütfen internet bağlantınızı kontrol edin ve tekrar deneyin.";
			
			m_FacebookErrorTitleText.font = m_TurkishFont;
			m_FacebookErrorTitleText.fontStyle = FontStyle.Bold;
			m_FacebookErrorTitleText.text = "FACEBOOK HATASI";
			
			m_FacebookErrorDescText.font = m_TurkishFont;
			m_FacebookErrorDescText.fontStyle = FontStyle.Bold;
			m_FacebookErrorDescText.text = "Facebook hesabınız ile bağlantı kurulamadı. Lütfen ayarlarınızı kontrol edin ve tekrar deneyin.";
			
			m_CharacterDoneText.font = m_TurkishFont;
			m_CharacterDoneText.fontStyle = FontStyle.Bold;
			m_CharacterDoneText.text = "TAMAM";
			
			m_UpdateErrorTitleText.font = m_TurkishFont;
			m_UpdateErrorTitleText.fontStyle = FontStyle.Bold;
			m_UpdateErrorTitleText.text = "YENİ VERSİYON";
			
			m_UpdateErrorDescText.font = m_TurkishFont;
			m_UpdateErrorDescText.fontStyle = FontStyle.Bold;
			m_UpdateErrorDescText.text = "Lütfen oyunu en son sürüme güncelleyin!";
			
			m_UpdateButtonText.font = m_TurkishFont;
			m_UpdateButtonText.fontStyle = FontStyle.Bold;
			m_UpdateButtonText.text = "GÜNCELLE";
			
			m_MyRankText.font = m_TurkishFont;
			m_MyRankText.fontStyle = FontStyle.Bold;

			m_Player1RankText.font = m_TurkishFont;
			m_Player2RankText.font = m_TurkishFont;
			m_Player1RankText.fontStyle = FontStyle.Bold;
			m_Player2RankText.fontStyle = FontStyle.Bold;
			
			m_WaitingText.font = m_TurkishFont;
			m_WaitingText.fontStyle = FontStyle.Bold;
			
			m_PointsText.font = m_TurkishFont;
			m_PointsText.fontStyle = FontStyle.Bold;

			m_StartButtonText.font = m_TurkishFont;
			m_StartButtonText.fontStyle = FontStyle.Bold;
			m_StartButtonText.text = "MAÇA BAŞLA";
			
			m_FacebookConnectText.font = m_TurkishFont;
			m_FacebookConnectText.fontStyle = FontStyle.Bold;
			m_FacebookConnectText.fontSize = 30;
			m_FacebookConnectText.text = "Facebook ile Bağlan";
			
			for (int i = 0; i < 10; i++)
			{
				m_TopPointText[i].font = m_TurkishFont;
				m_TopPointText[i].fontStyle = FontStyle.Bold;
				m_TopPointText[i].fontSize = 36;
			}
		}
	}
	
	/// <summary>
	/// Uses the same panel as ShowLoading but in Connecting state and with the back button, so the
	/// player can abandon the attempt. HideUI maps this state to HideConnecting.
	/// </summary>
	public void ShowConnecting()
	{
		m_OnlineState = OnlineState.Connecting;
		m_Loading.gameObject.SetActive(true);
		m_Loading.Reset();
		m_Loading.MoveIn();
		m_Button_Back.MoveIn();
		bBackVisible = true;
	}
	
	public void HideConnecting()
	{
		m_Loading.MoveOut();
		m_Loading.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Removes the loading panel before the login panel slides in.
	/// </summary>
	public void ShowLogin()
	{
		HideConnecting();
		m_OnlineState = OnlineState.Login;
		m_Login.gameObject.SetActive(true);
		m_Login.Reset();
		m_Login.MoveIn();
	}
	
	public void HideLogin()
	{
		m_Login.MoveOut();
	}
	
	/// <summary>
	/// Does nothing once the match is running (Game state). HideUI runs before the state is
	/// overwritten, because it chooses which panel to hide from the current state.
	/// </summary>
	public void ShowServerError()
	{
		if (m_OnlineState == OnlineState.Game)
			return;
	
		Debug.Log("ShowServerError");
	
		HideUI();
		m_OnlineState = OnlineState.ServerError;
		m_ServerError.gameObject.SetActive(true);
		m_ServerError.Reset();
		m_ServerError.MoveIn();
		
		if (!bBackVisible)
		{
			m_Button_Back.MoveIn();
			bBackVisible = true;
		}
	}

	/// <summary>
	/// Always slides the back button out and clears bBackVisible, whichever method showed the
	/// button.
	/// </summary>
	public void HideServerError()
	{
		m_ServerError.MoveOut();
		m_Button_Back.MoveOut();
		bBackVisible = false;
	}
	
	/// <summary>
	/// Opens a fixed store page URL through Application.OpenURL.
	/// </summary>
	public void DoUpdate()
	{
		string url_link = "https://play.google.com/store/apps/details?id=com.selleria.OnlineFreekickChallenge";
		
		Application.OpenURL(url_link);
	}
	
	public void ShowUpdateError()
	{
		if (m_OnlineState == OnlineState.Game)
			return;
	
		Debug.Log("ShowUpdateError");
	
		HideUI();
		m_OnlineState = OnlineState.UpdateError;
		m_UpdateError.gameObject.SetActive(true);
		m_UpdateError.Reset();
		m_UpdateError.MoveIn();
		
		if (!bBackVisible)
		{
			m_Button_Back.MoveIn();
			bBackVisible = true;
		}
	}

	public void HideUpdateError()
	{
		m_UpdateError.MoveOut();
		m_Button_Back.MoveOut();
		bBackVisible = false;
	}
	
	/// <summary>
	/// Unlike the server and update error panels, this one has no Game-state check.
	/// </summary>
	public void ShowFacebookError()
	{
		Debug.Log("ShowFacebookError");
		HideUI();
		m_OnlineState = OnlineState.FacebookError;
		m_FacebookError.gameObject.SetActive(true);
		m_FacebookError.Reset();
		m_FacebookError.MoveIn();
		
		if (!bBackVisible)
		{
			m_Button_Back.MoveIn();
			bBackVisible = true;
		}
	}

	public void HideFacebookError()
	{
		m_FacebookError.MoveOut();
		m_Button_Back.MoveOut();
		bBackVisible = false;
	}
	
	/// <summary>
	/// Login-screen Facebook button. The state check drops repeat taps while the one-second Invoke
	/// is pending. Clearing bFacebookConnect marks this as a fresh login rather than an account
	/// link.
	/// </summary>
	public void OnFacebookLogin()
	{
		if (m_OnlineState != OnlineState.FacebookLogin)
		{
			m_OnlineState = OnlineState.FacebookLogin;
			Debug.Log("OnFacebookLogin");
			HideLogin();
			
			bFacebookConnect = false;
			
			// Invoke looks the method up by its string name, so renaming CallDoFacebookLogin
			// breaks this call without any compile error.
			Invoke("CallDoFacebookLogin", 1f);
		}
	}
	
	public void OnGuestLogin()
	{
		if (m_OnlineState != OnlineState.GuestLogin)
		{
			m_OnlineState = OnlineState.GuestLogin;
			Debug.Log("OnGuestLogin");
			HideLogin();
			
			// After one second, CallDoLogin shows the loading panel and asks NetworkingManager for
			// a guest login.
			Invoke("CallDoLogin", 1f);
		}
	}
	
	public void CallDoLogin()
	{
		ShowLoading();
		NetworkingManager.Instance.DoLogin();
	}
	
	/// <summary>
	/// Shared by the login-screen and lobby Facebook flows. The outcome returns through OnAuth.
	/// </summary>
	public void CallDoFacebookLogin()
	{
		ShowLoading();
		
		Singleton<SPFacebook>.instance.Login();
	}
	
	/// <summary>
	/// Same panel as ShowConnecting, but in Loading state and without touching the back button.
	/// </summary>
	public void ShowLoading()
	{
		m_OnlineState = OnlineState.Loading;
		m_Loading.gameObject.SetActive(true);
		m_Loading.Reset();
		m_Loading.MoveIn();
	}
	
	public void HideLoading()
	{
		m_Loading.MoveOut();
		m_Loading.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The kit index comes from the saved server value when one exists. Otherwise it is the
	/// position of the player's country in Constants.online_codes, where the last match wins, or 0
	/// when nothing matches. For example, with no saved value and online_codes[3] equal to
	/// strMyCountry, the index is 3. SetupPlayer uses it to index Constants.online_uniforms, so it
	/// must be below that array's length.
	/// </summary>
	public void ShowCharacterSetup()
	{
		m_OnlineState = OnlineState.CharacterSetup;
		
		string strBodyIndex = NetworkingManager.Instance.strMyCharacter;
		
		if (!string.IsNullOrEmpty(strBodyIndex))
		{
			// int.Parse expects a plain decimal string, the same form OnPlayerDone writes.
			iBodyIndex = int.Parse(strBodyIndex);
		}
		else
		{
			iBodyIndex = 0;
			for (int i = 0; i < Constants.online_codes.Length; i++)
			{
				if (Constants.online_codes[i].Equals(NetworkingManager.Instance.strMyCountry))
				{
					iBodyIndex = i;	
				}
			}
		}

		SetupPlayer();
		
		m_Character.gameObject.SetActive(true);
		m_CharacterText.text = LimitString(NetworkingManager.Instance.strMyName);
		m_Character.Reset();
		m_Character.MoveIn();
		
	}
		
	public void HideCharacterSetup()
	{
		m_Character.MoveOut();
	}
	
	/// <summary>
	/// Entries are split on '|' and fields on '*': field 1 is the name, field 2 the flag resource
	/// name and field 3 the points; field 0 is not read. For example, an entry "a*Ann*fl*120" sets
	/// row text "Ann", flag "flags/fl" and "Points: " followed by 120.
	/// </summary>
	public void SetupTopRank()
	{
		string toplist = NetworkingManager.Instance.strTopList;
		// The list must contain a '|' after its first character. Otherwise nothing changes and
		// every row keeps its previous content.
		if (!string.IsNullOrEmpty(toplist) && toplist.IndexOf("|") > 0)
		{
			string[] tops = toplist.Split('|');
			
			for (int i = 0; i < tops.Length; i++)
			{
				// An entry whose first '*' is missing or at position 0 is skipped. Entry i always
				// writes row i, so a skipped entry leaves that row untouched.
				if (tops[i].IndexOf("*") > 0)
				{
					string[] values = tops[i].Split('*');
					// Names go through LimitString. The number of entries must not exceed the
					// length of the three row arrays.
					m_TopNameText[i].text = LimitString(values[1]);
					m_TopPointText[i].text = strPoints + values[3];
					
					// Flag
					m_TopFlagImage[i].sprite = Resources.Load("flags/" + values[2], typeof(Sprite)) as Sprite;
				}
			}
		}
	}
	
	/// <summary>
	/// Rewrites only the rank, points, record and leaderboard texts. It neither animates panels nor
	/// changes the state.
	/// </summary>
	public void UpdateLobby()
	{
		Debug.Log("UpdateLobby: " + m_OnlineState);
		
		m_MyRankText.text = strRank + NetworkingManager.Instance.strMyRank;
		m_PointsText.text = strPoints + NetworkingManager.Instance.strPoints;
		
		m_WinText.text = NetworkingManager.Instance.strWin;
		m_LostText.text = NetworkingManager.Instance.strLost;
		m_DrawText.text = NetworkingManager.Instance.strDraw;
		m_AdvText.text = NetworkingManager.Instance.strAdv;
		
		SetupTopRank();
	}
	
	/// <summary>
	/// With a Facebook id, it requests the 100×100 Graph API profile picture and finishes in
	/// OnSquareImageLoaded. Without one, both the lobby and match cards show imgDefault.
	/// </summary>
	public void SetupFacebookImage()
	{
		if (NetworkingManager.Instance.strMyFacebookId != null 
			&& NetworkingManager.Instance.strMyFacebookId.Length > 0)
		{
     		string imageUrl = "https://graph.facebook.com/" + NetworkingManager.Instance.strMyFacebookId + "/picture?width=100&height=100";
			
			Loader.LoadWebTexture( imageUrl, OnSquareImageLoaded );	
		}
		else
		{
			imgMyBody.sprite = imgDefault;
			imgPlayer1Body.sprite = imgMyBody.sprite;
		}
	}
	
	/// <summary>
	/// Unity's overloaded == is true once this component has been destroyed, so a download
	/// finishing after that does nothing. The sprite uses pivot (1,1), 100 pixels per unit, and is
	/// stored in NetworkingManager. The player-1 card always mirrors the lobby image, loaded or
	/// default.
	/// </summary>
	private void OnSquareImageLoaded(Texture2D image) {
		if (this == null)
			return;
	
		if (image != null)
		{
			Rect r = new Rect( 0, 0, image.width, image.height );
			NetworkingManager.Instance.m_MyFacebookImage = Sprite.Create( image, r, new Vector2( 1, 1 ), 100.0f );
			imgMyBody.sprite = NetworkingManager.Instance.m_MyFacebookImage;
		}
		else
		{
			imgMyBody.sprite = imgDefault;
		}
		
		imgPlayer1Body.sprite = imgMyBody.sprite;
	}
	
	/// <summary>
	/// Builds every lobby text from NetworkingManager, then slides in the rank, player and
	/// scoreboard panels and the back button if it is hidden. The state becomes Lobby only after
	/// the texts are filled.
	/// </summary>
	public void ShowLobby()
	{
		Debug.Log("ShowLobby");
		
		if (m_OnlineState == OnlineState.ServerError)
		{
			HideServerError();
		}
		
		SetupTopRank();

		m_Button_FacebookConnect.SetActive(true);
		
		// The Facebook connect button stays visible only for names containing "Guest_"; any other
		// name hides it. strMyName must be non-null here.
		if (NetworkingManager.Instance.strMyName.IndexOf("Guest_") == -1)
		{
			m_Button_FacebookConnect.SetActive(false);
		}
		
		m_MyNameText.text = LimitString(NetworkingManager.Instance.strMyName);
		m_MyRankText.text = strRank + NetworkingManager.Instance.strMyRank;
					
		// The match-setup card for player 1 reuses the shortened name and rank shown in the lobby.
		m_Player1NameText.text = m_MyNameText.text;
		m_Player1RankText.text = m_MyRankText.text;
		
		m_PointsText.text = strPoints + NetworkingManager.Instance.strPoints;
		
		m_WinText.text = NetworkingManager.Instance.strWin;
		m_LostText.text = NetworkingManager.Instance.strLost;
		m_DrawText.text = NetworkingManager.Instance.strDraw;
		m_AdvText.text = NetworkingManager.Instance.strAdv;
		
		// Flag
		imgFlag.sprite = Resources.Load("flags/" + NetworkingManager.Instance.strMyCountry, typeof(Sprite)) as Sprite;
		// Sprites load from Resources paths "flags/<country>" and "devices/device<type>". A
		// missing resource gives a null sprite.
		imgPlayer1Flag.sprite = imgFlag.sprite;
		
		// Device
		imgPlayer1Device.sprite = Resources.Load("devices/device" + NetworkingManager.Instance.strMyDeviceType, typeof(Sprite)) as Sprite;
		
		m_OnlineState = OnlineState.Lobby;
		m_Rank.gameObject.SetActive(true);
		m_Rank.Reset();
		m_Rank.MoveIn();
		
		m_Player.gameObject.SetActive(true);
		m_Player.Reset();
		m_Player.MoveIn();
		
		m_ScoreBoard.gameObject.SetActive(true);
		m_ScoreBoard.Reset();
		m_ScoreBoard.MoveIn();
		
		if (!bBackVisible)
		{
			m_Button_Back.MoveIn();
			bBackVisible = true;
		}
	}
		
	public void HideLobby()
	{
		m_Rank.MoveOut();
		m_Player.MoveOut();
		m_ScoreBoard.MoveOut();
	}
	
	/// <summary>
	/// The countdown truncates toward zero: with a deadline of 110 and a time of 103.4 it shows
	/// "(6)". It reaches 0 once less than one second remains, so the offline fallback fires about 9
	/// seconds after ShowMatchSetup. ShowOfflinePlayer then changes the state, so this block fires
	/// only once.
	/// </summary>
	void Update()
	{
		if (m_OnlineState == OnlineState.MatchSetup)
		{
			int iTime = (int)(fRemainingTime - Time.time);
			
			if (iTime <= 0)
			{
				Debug.Log("Start Offline Game!");
				ShowOfflinePlayer();
				
				NetworkingManager.Instance.DoCancelMatch();
				
				fRemainingTime = 0f;
			}
			else
			{
				m_WaitingText.text = strFindingOpponent+" (" + iTime + ")";
			}
		}
	}
	
	/// <summary>
	/// Clears the server-down and rival-quit flags in NetworkingManager, sets the deadline and
	/// shows the rival slot as a waiting placeholder. DoStartMatch comes last, after the timer and
	/// UI are ready.
	/// </summary>
	public void ShowMatchSetup()
	{
		m_OnlineState = OnlineState.MatchSetup;
		
		NetworkingManager.Instance.bServerDown = false;
		NetworkingManager.Instance.bRivalQuitMatch = false;
		
		fRemainingTime = Time.time + fWaitingTime;
		
		//Set my rank
		m_Player1RankText.text = strRank + NetworkingManager.Instance.strMyRank;
		
		//Reset rival
		m_Placeholder.gameObject.SetActive(true);
		// The rival card is blanked: empty texts, the waiting sprite, and hidden flag and device
		// images until a rival is known.
		m_Player2NameText.text = string.Empty;
		m_Player2RankText.text = string.Empty;
		
		imgPlayer2Body.sprite = imgWaiting;
		imgPlayer2Flag.gameObject.SetActive(false);
		imgPlayer2Device.gameObject.SetActive(false);
		
		m_Versus.SetActive(true);
		m_Waiting.gameObject.SetActive(true);
		m_WaitingText.text = strFindingOpponent;
		m_Waiting.Reset();
		m_Waiting.MoveIn();
		
		m_Player1.gameObject.SetActive(true);
		m_Player1.Reset();
		m_Player1.MoveIn();
		
		m_Player2.gameObject.SetActive(true);
		m_Player2.Reset();
		m_Player2.MoveIn();
		
		if (!bBackVisible)
		{
			m_Button_Back.MoveIn();
			bBackVisible = true;
		}
		
		NetworkingManager.Instance.DoStartMatch();
	}
	
	public void HideMatchSetup()
	{
		m_Versus.SetActive(false);
		m_Waiting.MoveOut();
		m_Waiting.gameObject.SetActive(false);
		
		m_Player1.MoveOut();
		m_Player2.MoveOut();
	}
	
	/// <summary>
	/// The int overload of Random.Range excludes its maximum, so any index of Constants.Names can
	/// be picked. The fake rival copies the player's country and device, with rank "99" and
	/// character "0".
	/// </summary>
	public void SetupOfflinePlayer()
	{
		int iNameIndex = UnityEngine.Random.Range(0, Constants.Names.Length);
		NetworkingManager.Instance.strRivalName = Constants.Names[iNameIndex];
		NetworkingManager.Instance.strRivalUniqueId = "0";
		NetworkingManager.Instance.strRivalCharacter = "0";
		NetworkingManager.Instance.strRivalCountry = NetworkingManager.Instance.strMyCountry;
		NetworkingManager.Instance.strRivalRank = "99";
		NetworkingManager.Instance.strRivalDeviceType = NetworkingManager.Instance.strMyDeviceType;
		
		Debug.Log("Offline Rival: " + NetworkingManager.Instance.strRivalName + " " + NetworkingManager.Instance.strRivalCharacter);
	}
	
	/// <summary>
	/// Timeout fallback. The Starting state blocks the back button and ends the Update countdown.
	/// The rival card uses imgDefault, and GoGame runs two seconds later.
	/// </summary>
	public void ShowOfflinePlayer()
	{
		SetupOfflinePlayer();
		
		m_OnlineState = OnlineState.Starting;
		
		UIPT_PRO_SoundController.Instance.Play_SoundCombo();
		
		m_Button_Back.MoveOut();
		bBackVisible = false;
		
		m_Placeholder.gameObject.SetActive(false);
		m_Player2NameText.text = LimitString(NetworkingManager.Instance.strRivalName);
		m_Player2RankText.text = strRank + NetworkingManager.Instance.strRivalRank;
		
		imgPlayer2Body.sprite = imgDefault;
		
		imgPlayer2Flag.gameObject.SetActive(true);
		imgPlayer2Flag.sprite = Resources.Load("flags/" + NetworkingManager.Instance.strRivalCountry, typeof(Sprite)) as Sprite;
		
		imgPlayer2Device.gameObject.SetActive(true);
		imgPlayer2Device.sprite = Resources.Load("devices/device" + NetworkingManager.Instance.strRivalDeviceType, typeof(Sprite)) as Sprite;
		
		m_WaitingText.text = strStarting;
		
		Invoke("GoGame", 2f);
	}
  
	/// <summary>
	/// Same pattern as SetupFacebookImage, but for the rival card only. Without an id, imgDefault
	/// is shown at once.
	/// </summary>
	public void SetupRivalFacebookImage()
	{
		if (NetworkingManager.Instance.strRivalFacebookId != null 
			&& NetworkingManager.Instance.strRivalFacebookId.Length > 0)
		{
     		string imageUrl = "https://graph.facebook.com/" + NetworkingManager.Instance.strRivalFacebookId + "/picture?width=100&height=100";
			
			Loader.LoadWebTexture( imageUrl, OnRivalSquareImageLoaded );	
		}
		else
		{
			imgPlayer2Body.sprite = imgDefault;
		}
	}
	
	/// <summary>
	/// The destroyed-component check works as in OnSquareImageLoaded. The rival sprite is kept in
	/// NetworkingManager.
	/// </summary>
	private void OnRivalSquareImageLoaded(Texture2D image) {
		if (this == null)
			return;
	
		if (image != null)
		{
			Rect r = new Rect( 0, 0, image.width, image.height );
			NetworkingManager.Instance.m_RivalFacebookImage = Sprite.Create( image, r, new Vector2( 1, 1 ), 100.0f );
			imgPlayer2Body.sprite = NetworkingManager.Instance.m_RivalFacebookImage;
		}
		else
		{
			imgPlayer2Body.sprite = imgDefault;
		}
	}
	
	/// <summary>
	/// Called once a real rival is found. It matches ShowOfflinePlayer except that the rival
	/// picture loads asynchronously, so it can appear after the texts.
	/// </summary>
	public void ShowRivalPlayer()
	{
		m_OnlineState = OnlineState.Starting;
		
		SetupRivalFacebookImage();
		
		UIPT_PRO_SoundController.Instance.Play_SoundCombo();
		
		m_Button_Back.MoveOut();
		bBackVisible = false;
		
		m_Placeholder.gameObject.SetActive(false);
		m_Player2NameText.text = LimitString(NetworkingManager.Instance.strRivalName);
		m_Player2RankText.text = strRank + NetworkingManager.Instance.strRivalRank;
		
		imgPlayer2Flag.gameObject.SetActive(true);
		imgPlayer2Flag.sprite = Resources.Load("flags/" + NetworkingManager.Instance.strRivalCountry, typeof(Sprite)) as Sprite;
		
		imgPlayer2Device.gameObject.SetActive(true);
		imgPlayer2Device.sprite = Resources.Load("devices/device" + NetworkingManager.Instance.strRivalDeviceType, typeof(Sprite)) as Sprite;
		
		m_WaitingText.text = strStarting;
		
		Invoke("GoGame", 2f);
	}
	
	/// <summary>
	/// Game state turns ShowServerError and ShowUpdateError into no-ops. The online scene is
	/// swapped for the game scene, and the game controller receives DoAwake before DoStart.
	/// </summary>
	public void GoGame()
	{
		m_OnlineState = OnlineState.Game;
		
		HideMatchSetup();
		MainManager.Instance.m_MusicSource.Stop();
		
		MainManager.Instance.m_OnlineScene.SetActive(false);
		MainManager.Instance.m_GameScene.SetActive(true);
		
		MainManager.Instance.m_GameController.DoAwake();
		MainManager.Instance.m_GameController.DoStart();
	}
	
	/// <summary>
	/// Only the states listed below hide a panel. Starting, Game, ButtonBack and the pending button
	/// states hide nothing.
	/// </summary>
	public void HideUI()
	{
		Debug.Log("HideUI: " + m_OnlineState);
		
		if (m_OnlineState == OnlineState.Connecting)
		{
			HideConnecting();
		}
		else if (m_OnlineState == OnlineState.ServerError)
		{
			HideServerError();
		}
		else if (m_OnlineState == OnlineState.UpdateError)
		{
			HideUpdateError();
		}
		else if (m_OnlineState == OnlineState.FacebookError)
		{
			HideFacebookError();
		}
		else if (m_OnlineState == OnlineState.Login)
		{
			HideLogin();
		}
		else if (m_OnlineState == OnlineState.CharacterSetup)
		{
			HideCharacterSetup();
		}
		else if (m_OnlineState == OnlineState.Loading)
		{
			HideLoading();
		}
		else if (m_OnlineState == OnlineState.Lobby)
		{
			HideLobby();
		}
		else if (m_OnlineState == OnlineState.MatchSetup)
		{
			HideMatchSetup();
		}
	}
	
	/// <summary>
	/// Ignored while a match is starting, and repeat taps are dropped by the ButtonBack check.
	/// </summary>
	public void OnButtonBack()
	{
		if (m_OnlineState == OnlineState.Starting)
			return;
	
		if (m_OnlineState != OnlineState.ButtonBack)
		{
			Debug.Log("OnButtonBack: " + m_OnlineState);
			
			m_Button_Back.MoveOut();
			bBackVisible = false;
			
			UIPT_PRO_SoundController.Instance.Play_SoundBack();
				
			HideUI();
			
			// m_OnlineState still holds the pre-tap state here. Backing out of matchmaking cancels
			// the match and returns to the lobby after 0.5 s; from any other state it disconnects
			// and loads the menu after one second.
			if (m_OnlineState == OnlineState.MatchSetup)
			{
				NetworkingManager.Instance.DoCancelMatch();
				
				Invoke("ShowLobby", 0.5f);
			}
			else
			{
				NetworkingManager.Instance.DoDisconnect();
				
				Invoke("LoadMenu", 1f);
			}

			
			// Set last so the checks above see the earlier state. A pending ShowLobby later
			// replaces it with Lobby.
			m_OnlineState = OnlineState.ButtonBack;
		}
	}
	
	/// <summary>
	/// Shows the banner and switches from the online scene object to the menu scene object.
	/// </summary>
	public void LoadMenu()
	{
		MainManager.Instance.ShowBanner();

		MainManager.Instance.m_OnlineScene.SetActive(false);
		MainManager.Instance.m_MenuScene.SetActive(true);
	}
	
	// Character
	public void SetupPlayer()
	{
		// Loads the Resources texture named by online_uniforms[iBodyIndex] onto the first material
		// of player_renderer. The cast requires that resource to be a Texture2D.
		string bodyTexture = Constants.online_uniforms[iBodyIndex];
		
		Material bodyMaterial = player_renderer.materials[0];
		bodyMaterial.mainTexture = (Texture2D) Resources.Load(bodyTexture);
	}
	
	/// <summary>
	/// Wraps forward: with 5 uniforms, index 4 becomes 5 and then 0.
	/// </summary>
	public void OnBodyNext()
	{
		Debug.Log("OnBodyNext");
		
		iBodyIndex++;
		if (iBodyIndex >= Constants.online_uniforms.Length)
		{
			iBodyIndex = 0;
		}
		
		SetupPlayer();
	}
	
	/// <summary>
	/// Wraps backward: with 5 uniforms, index 0 becomes -1 and then 4.
	/// </summary>
	public void OnBodyPrevious()
	{
		Debug.Log("OnBodyPrevious");
		
		iBodyIndex--;
		if (iBodyIndex < 0)
		{
			iBodyIndex = Constants.online_uniforms.Length - 1;
		}
		
		SetupPlayer();
	}
	
	/// <summary>
	/// Stores the chosen index locally and on the server, hides character setup and opens the lobby
	/// after 0.5 s. The PlayerDone state drops repeat taps in between.
	/// </summary>
	public void OnPlayerDone()
	{
		if (m_OnlineState != OnlineState.PlayerDone)
		{
			m_OnlineState = OnlineState.PlayerDone;
			string characterIndex = string.Empty + iBodyIndex;
			NetworkingManager.Instance.strMyCharacter = characterIndex;
			NetworkingManager.Instance.DoSaveCharacter(characterIndex);
				
			HideCharacterSetup();
			
			Invoke("ShowLobby", 0.5f);
		}
	}
	
	/// <summary>
	/// Hides the back button and the lobby, then opens character setup after 0.5 s.
	/// ShowCharacterSetup re-reads strMyCharacter to choose the index it starts from.
	/// </summary>
	public void OnChangeCharacter()
	{
		if (m_OnlineState != OnlineState.ChangeCharacter)
		{
			m_OnlineState = OnlineState.ChangeCharacter;
		
			m_Button_Back.MoveOut();
			bBackVisible = false;
		
			Debug.Log("OnChangeCharacter");	
			HideLobby();
		
			Invoke("ShowCharacterSetup", 0.5f);
		}
	}
	
	/// <summary>
	/// Hides the lobby and starts matchmaking after 0.5 s. The StartMatch state blocks repeat taps.
	/// </summary>
	public void OnStartMatch()
	{
		if (m_OnlineState != OnlineState.StartMatch)
		{
			m_OnlineState = OnlineState.StartMatch;
		
			Debug.Log("OnStartMatch");	
			HideLobby();
							
			Invoke("ShowMatchSetup", 0.5f);
		}
	}
	
	/// <summary>
	/// Lobby connect button. bFacebookConnect makes DoFacebook link the current account instead of
	/// logging in fresh.
	/// </summary>
	public void OnFacebookConnect()
	{
		if (m_OnlineState != OnlineState.FacebookConnect)
		{
			m_OnlineState = OnlineState.FacebookConnect;
		
			Debug.Log("OnFacebookConnect");	
			HideLobby();
			
			bFacebookConnect = true;
							
			Invoke("CallDoFacebookLogin", 0.5f);
		}		
	}
	
	/// <summary>
	/// Maps the scrollbar value to the content offset: a value of 0.5 places the content at y =
	/// 500, with x fixed at -25. The z component is dropped by anchoredPosition.
	/// </summary>
	public void Scrollbar_ValueChanged()
	{
		RectTransform rect = m_PanelContent.transform.GetComponent<RectTransform>();
		if (rect != null)
		{
			rect.anchoredPosition =new Vector3(-25, m_Scrollbar.value * 1000, 0);
		}
	}
	
	/// <summary>
	/// Names longer than 13 characters keep their first 12 characters and gain a '.', so a
	/// 14-character name becomes 13 characters while a 13-character name is unchanged. The value
	/// must be non-null.
	/// </summary>
	public string LimitString(string value)
	{
		if (value.Length > 13)
		{
			value = value.Substring(0, 12) + ".";
		}
		
		return value;
	}
	
}
