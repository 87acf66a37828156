/*
 * Runs one persistent game client: StartClient asks an HTTP endpoint which server and version to
 * use, SelectServer parses that reply and calls DoConnect, and DoConnect configures the transport,
 * connects, and registers handlers for connection events and server replies. Once connected,
 * OnConnect either hands off to the online manager's Facebook flow, sends a login with the stored
 * unique id, or makes a new id and shows the login screen. The On* handlers copy server replies
 * into the public string fields and then tell OnlineManager which screen to show. The Do* methods
 * build request messages from those same fields, so ids such as strMyUniqueId and strMatchUniqueId
 * must be filled by earlier replies before the requests that carry them are sent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.Networking.NetworkSystem;

/// <summary>
/// Player and rival stats are stored as strings already formatted for display, so any value derived
/// from two numbers, such as the goal difference in strAdv, is computed before conversion.
/// </summary>
public class NetworkingManager : MonoBehaviour
{
    // Library variables
    public static readonly int GAME_ID=5;
    /// <summary>
    /// StartClient copies this into strServer before the lookup, and it stays there if the lookup
    /// reply is rejected.
    /// </summary>
    public static readonly string IP_ADDRESS="gameserver.play-host.example";
    public static readonly int PORT=443;

    public static readonly int COMMAND_KICK=1;
    public static readonly int COMMAND_JUMP;
    /// <summary>
    /// The six smiley codes run consecutively from 10 to 15, so smiley n (1 to 6) has code 9 + n.
    /// </summary>
    public static readonly int COMMAND_SMILEY_1=10;
    public static readonly int COMMAND_SMILEY_2=11;
    public static readonly int COMMAND_SMILEY_3=12;
    public static readonly int COMMAND_SMILEY_4=13;
    public static readonly int COMMAND_SMILEY_5=14;
    public static readonly int COMMAND_SMILEY_6=15;

    // Client Network variables
    public NetworkConnection m_NetworkConnection;
    /// <summary>
    /// Created in DoConnect and null until then; every Do* send method except DoDisconnect
    /// dereferences it without a check, so DoConnect must have run first.
    /// </summary>
    public NetworkClient m_NetworkClient;
    public int iConnectionId;

    /// <summary>
    /// Filled in OnConnect from PlayerPrefs or a fresh Guid, possibly replaced by the server in
    /// OnLogin, and sent with almost every request.
    /// </summary>
    public string strMyUniqueId=string.Empty;
    public string strMyFacebookId=string.Empty;
    public Sprite m_MyFacebookImage;
    public string strMyName=string.Empty;
    public string strMyCharacter=string.Empty;
    public string strMyCountry=string.Empty;
    public string strMyRank=string.Empty;
    public string strMyDeviceType=string.Empty;
    
    public string strPoints=string.Empty;
    public string strWin=string.Empty;
    public string strLost=string.Empty;
    public string strDraw=string.Empty;
    public string strAdv=string.Empty;
    
    public string strTopList=string.Empty;

    /// <summary>
    /// Rival fields are all written by OnStartMatch when the server pairs this player with someone.
    /// </summary>
    public string strRivalUniqueId=string.Empty;
    public string strRivalFacebookId=string.Empty;
    public Sprite m_RivalFacebookImage;
    public string strRivalName=string.Empty;
    public string strRivalCharacter=string.Empty;
    public string strRivalCountry=string.Empty;
    public string strRivalRank=string.Empty;
    public string strRivalDeviceType=string.Empty;
    
    /// <summary>
    /// Set by OnStartMatch and sent back by DoSendReady, DoSaveMatch and DoQuitMatch to identify
    /// the match.
    /// </summary>
    public string strMatchUniqueId=string.Empty;
    /// <summary>
    /// Becomes true in OnQuitMatch; within this class only Start sets it back to false.
    /// </summary>
    public bool bRivalQuitMatch=false;
    public bool bServerDown=false;
    
    /// <summary>
    /// Version text from the server-select reply; OnDisconnect compares it with the running app
    /// version.
    /// </summary>
    public string strVersion=string.Empty;
    public string strServer=string.Empty;

    /// <summary>
    /// Assigned in StartClient; the handlers call it without a null check, which works when
    /// DoConnect is reached through StartClient.
    /// </summary>
    OnlineManager m_OnlineManager;

    // NetworkingManager Singleton
    public static NetworkingManager _instance;
    
    /// <summary>
    /// Lazy singleton: reuses the cached instance, else finds one in the scene, else creates a new
    /// GameObject to host it.
    /// </summary>
    public static NetworkingManager Instance
    {
        get
        {
            if (_instance == null) 
            {
                _instance = FindObjectOfType<NetworkingManager>();
                if (_instance == null) 
                {
                    GameObject container = new GameObject("Networking Manager");
                    _instance = container.AddComponent<NetworkingManager>();
                    // Only a container created here is kept across scene loads; an instance found
                    // by FindObjectOfType is not marked by this getter.
                    DontDestroyOnLoad(container);
                }
            }
            return _instance;
        }
    }

    // NetworkingManager Start Event
    void Start() 
    {
        Debug.Log("NetworkingManager Start");
        // Clears both status flags at startup so a fresh session starts with no stale disconnect
        // or rival-quit state.
        bServerDown=false;
        bRivalQuitMatch=false;
    }

    // NetworkingManager StartClient
    public void StartClient() 
    {
        Debug.Log("StartClient");
        m_OnlineManager=OnlineManager.Instance;
        
        strServer=IP_ADDRESS;
        StartCoroutine(SelectServer());
    }

    IEnumerator SelectServer()
    {
        string url="http://api.play-host.example/select_server.php?game_id="+GAME_ID;
        Debug.Log("URL: "+url);

        WWW www=new WWW(url);

        // Suspends the coroutine until the download finishes or fails; the checks below then treat
        // an empty body the same as a failed request.
        yield return www;

        if (www!=null && www.isDone && www.bytesDownloaded>0 && www.text!=null && www.text.Length>0)
        {
            string response=www.text;
            Debug.Log("Response: "+www.text);
            // IndexOf must be greater than zero, so a reply that begins with '|' is rejected as an
            // error.
            if (response.IndexOf('|')>0)
            {
                string[] parts=response.Split('|');
                // Exactly two parts are required: "v|s" gives version "v" and host "s" plus a
                // fixed domain suffix, while "v|s|x" has three parts and shows the server error.
                if (parts.Length==2) 
                {
                    strVersion=parts[0];
                    strServer=parts[1]+".play-host.example";
                    Debug.Log("Version: "+strVersion);
                    Debug.Log("Server: "+strServer);
                    // The connection is only attempted after a valid reply, so strVersion is set
                    // before any disconnect can compare it.
                    DoConnect();
                }
                else 
                {
                    m_OnlineManager.ShowServerError();
                }
            }
            else 
            {
                m_OnlineManager.ShowServerError();
            }
        }
        else 
        {
            m_OnlineManager.ShowServerError();
        }
    }

    // NetworkingManager DoConnect
    public void DoConnect()
    {
        Debug.Log("DoConnect: "+strServer);
       
        //ConnectionConfig
        ConnectionConfig config=new ConnectionConfig();
        // Channels get ids 0, 1 and 2 in the order they are added here, so reordering these lines
        // changes which channel a given id refers to.
        config.AddChannel(QosType.Reliable);
        config.AddChannel(QosType.UnreliableSequenced);
        config.AddChannel(QosType.ReliableFragmented);

        // Both drop thresholds are percentages of the send queue.
        config.NetworkDropThreshold=90;
        config.OverflowDropThreshold=90;
        // The timeouts are in milliseconds: 2 s for ping and resend, 10 s to connect, 20 s before
        // a silent peer is dropped.
        config.PingTimeout=2000;
        config.ResendTimeout=2000;
        config.MinUpdateTimeout=20;
        config.ConnectTimeout=10000;
        config.DisconnectTimeout=20000;
        
        config.MaxSentMessageQueueSize=1024;

        //NetworkClient
        m_NetworkClient=new NetworkClient();
        // The second argument caps the client at a single connection.
        m_NetworkClient.Configure(config,1);
        // Connect returns at once; the outcome arrives later through the Connect, Disconnect or
        // Error handlers.
        m_NetworkClient.Connect(strServer,PORT);

        //RegisterHandler
        m_NetworkClient.RegisterHandler(MsgType.Connect,OnConnect);
        m_NetworkClient.RegisterHandler(MsgType.Disconnect,OnDisconnect);
        m_NetworkClient.RegisterHandler(MsgType.Error,OnError);
        m_NetworkClient.RegisterHandler(Networking_msgType.Login,OnLogin);
        m_NetworkClient.RegisterHandler(Networking_msgType.StartMatch,OnStartMatch);
        m_NetworkClient.RegisterHandler(Networking_msgType.SaveMatch,OnSaveMatch);
        m_NetworkClient.RegisterHandler(Networking_msgType.QuitMatch,OnQuitMatch);
        m_NetworkClient.RegisterHandler(Networking_msgType.CancelMatch,OnCancelMatch);
        m_NetworkClient.RegisterHandler(Networking_msgType.ConnectFacebook,OnConnectFacebook);
    }

    // NetworkingManager OnConnect
    void OnConnect(NetworkMessage netmsg)
	{
        Debug.Log("Connect: "+netmsg.conn);
        m_NetworkConnection=netmsg.conn;
        iConnectionId=netmsg.conn.connectionId;
        Debug.Log("Connection ID: "+iConnectionId);
        // The Facebook flag is cleared before use, so the Facebook path runs once per connection
        // request.
        if (m_OnlineManager.bDoFacebook) 
        {
            m_OnlineManager.bDoFacebook=false;
            m_OnlineManager.DoFacebook();
        }
        else 
        {
            if (!PlayerPrefs.HasKey("UNIQUE_ID")) 
            {
                // A new id is not persisted here; it reaches PlayerPrefs only when OnLogin stores
                // the id the server confirms.
                strMyUniqueId=System.Guid.NewGuid().ToString();
                m_OnlineManager.ShowLogin();
            }
            else 
            {
                strMyUniqueId=PlayerPrefs.GetString("UNIQUE_ID");
                DoLogin();
            }
        }
    }

    // NetworkingManager OnDisconnect
    void OnDisconnect(NetworkMessage netmsg)
	{
        Debug.Log("Disconnect: "+netmsg.conn);
        bServerDown=true;
        
        Debug.Log("Version: "+strVersion+" "+Application.version);
        // If the server reports the same version as the app, the drop is shown as a server fault;
        // any mismatch suggests an app update instead.
        if (string.Equals(strVersion,Application.version)) 
        {
            m_OnlineManager.ShowServerError();
        }
        else 
        {
            m_OnlineManager.ShowUpdateError();
        }
    }

    // NetworkingManager OnError
    void OnError(NetworkMessage netmsg)
	{
        Debug.Log("OnError: "+netmsg.ReadMessage<ErrorMessage>());
    }

    // NetworkingManager OnLogin
    void OnLogin(NetworkMessage netmsg)
	{
        Debug.Log("OnLogin");
        MessageBase_Login msg=netmsg.ReadMessage<MessageBase_Login>();
        long iUserId=msg.user_id;
        string strUserName=msg.name;
        string strUserChar=msg.char_data;
        string strUserCountry=msg.country;
        int iWin=msg.win;
        int iLost=msg.lost;
        int iDraw=msg.draw;
        int iCurrentPoint=msg.current_point;
        int iGoalsFor=msg.goals_for;
        int iGoalsAgainst=msg.goals_against;
        int iRank=msg.rank;
        string strTopList=msg.top_list;
        string strResponseUniqueId=msg.response_unique_id;

        // Names may carry a Facebook id after '|': "Ann|123" gives name "Ann" and id "123"; parts
        // after a second '|' are ignored.
        if (strUserName.IndexOf("|")>0) 
        {
            string[] strUserNameParts=strUserName.Split('|');
            strUserName=strUserNameParts[0];
            strMyFacebookId=strUserNameParts[1];
        }

        // The id the server returns takes precedence and is what gets persisted, so the next
        // launch logs in with it.
        if (!strResponseUniqueId.Equals(strMyUniqueId)) 
        {
            Debug.Log("Unique id changed: "+strMyUniqueId+" "+strResponseUniqueId);
            strMyUniqueId=strResponseUniqueId;
        }
        PlayerPrefs.SetString("UNIQUE_ID",strMyUniqueId);

        strMyName=strUserName;
        strMyCharacter=strUserChar;
        strMyCountry=strUserCountry;
        strMyRank=string.Empty+iRank;

        strPoints=string.Empty+iCurrentPoint;
        strWin=string.Empty+iWin;
        strLost=string.Empty+iLost;
        strDraw=string.Empty+iDraw;
        // Goal difference, for example 12 goals for and 7 against gives "5".
        strAdv=string.Empty+(iGoalsFor-iGoalsAgainst);
        
        this.strTopList=strTopList;
        Debug.Log("User: "+iUserId+" "+strUserName+" "+strUserChar);
        m_OnlineManager.HideLoading();
        // An empty character string means the account has no character yet, so setup is shown
        // instead of the lobby.
        if (strUserChar==string.Empty) 
        {
            m_OnlineManager.ShowCharacterSetup();
        }
        else 
        {
            m_OnlineManager.SetupFacebookImage();
            m_OnlineManager.ShowLobby();
        }
    }

    // NetworkingManager OnConnectFacebook
    void OnConnectFacebook(NetworkMessage netmsg)
	{
        Debug.Log("OnConnectFacebook");
        MessageBase_ConnectFacebook msg=netmsg.ReadMessage<MessageBase_ConnectFacebook>();
        strMyName=msg.response;

        // The name reply uses the same "name|facebookId" split as OnLogin.
        if (strMyName.IndexOf("|")>0) 
        {
            string[] strMyNameParts=strMyName.Split('|');
            strMyName=strMyNameParts[0];
            strMyFacebookId=strMyNameParts[1];
        }

        m_OnlineManager.HideLoading();
        m_OnlineManager.SetupFacebookImage();
        m_OnlineManager.ShowLobby();
    }

    // NetworkingManager OnStartMatch
    void OnStartMatch(NetworkMessage netmsg)
	{
        MessageBase_StartMatch msg=netmsg.ReadMessage<MessageBase_StartMatch>();
        // These locals shadow the fields of the same name, which is why the assignments below use
        // this.
        string strRivalName=msg.rival_name;
        string strRivalUniqueId=msg.rival_unique_id;
        string strRivalChar=msg.rival_char_data;
        string strRivalCountry=msg.rival_country;
        int iRank=msg.rival_rank;
        bool bHost=msg.is_host;
        string strMatchUniqueId=msg.match_unique_id;

        if (strRivalName.IndexOf("|")>0) 
        {
            string[] strRivalNameParts=strRivalName.Split('|');
            strRivalName=strRivalNameParts[0];
            strRivalFacebookId=strRivalNameParts[1];
        }

        this.strRivalName=strRivalName;
        this.strRivalUniqueId=strRivalUniqueId;
        this.strRivalCharacter=strRivalChar;
        this.strRivalCountry=strRivalCountry;
        this.strRivalRank=string.Empty+iRank;
        // The rival device type comes from the host flag, not from anything the rival reported.
        if (bHost) 
        {
            strRivalDeviceType="1";
        }
        else 
        {
            strRivalDeviceType="2";
        }
        
        this.strMatchUniqueId=strMatchUniqueId;
        Debug.Log("OnStartMatch: "+strRivalName+" "+strRivalUniqueId+" "+bHost+" "+strMatchUniqueId);
        m_OnlineManager.ShowRivalPlayer();
    }

    // NetworkingManager OnSaveMatch
    void OnSaveMatch(NetworkMessage netmsg)
	{
        MessageBase_SaveMatch msg=netmsg.ReadMessage<MessageBase_SaveMatch>();
        string strResponse=msg.response;
        Debug.Log("OnSaveMatch: "+strResponse);

        // The reply is '~'-separated and needs at least nine fields; int.Parse throws on a
        // non-numeric field and too few fields throw an index exception, so the lobby is not
        // updated in either case.
        if (strResponse.IndexOf("~")>0)
        {
            string[] strResponseParts=strResponse.Split('~');
            // Fields are read by position: 0 win, 1 lost, 2 draw, 3 points, 5 goals for, 6 goals
            // against, 7 rank, 8 top list.
            int iWin=int.Parse(strResponseParts[0]);
            int iLost=int.Parse(strResponseParts[1]);
            int iDraw=int.Parse(strResponseParts[2]);
            int iPoints=int.Parse(strResponseParts[3]);
            int iGoalsFor=int.Parse(strResponseParts[5]);
            int iGoalsAgainst=int.Parse(strResponseParts[6]);
            int iCurrentPoint=int.Parse(strResponseParts[4]);
            int iRank=int.Parse(strResponseParts[7]);
            strTopList=strResponseParts[8];

            strMyRank=string.Empty+iRank;

            strPoints=string.Empty+iPoints;
            strWin=string.Empty+iWin;
            strLost=string.Empty+iLost;
            strDraw=string.Empty+iDraw;
            strAdv=string.Empty+(iGoalsFor-iGoalsAgainst);

            m_OnlineManager.UpdateLobby();
        }
    }

    // NetworkingManager OnQuitMatch
    void OnQuitMatch(NetworkMessage netmsg)
	{
        MessageBase_QuitMatch msg=netmsg.ReadMessage<MessageBase_QuitMatch>();
        string strResponse=msg.response;
        Debug.Log("OnQuitMatch: "+strResponse);
        // Only this flag records the quit; the response text is just logged.
        bRivalQuitMatch=true;
    }

    // NetworkingManager OnCancelMatch
    void OnCancelMatch(NetworkMessage netmsg)
	{
        MessageBase_CancelMatch msg=netmsg.ReadMessage<MessageBase_CancelMatch>();
        string strResponse=msg.response;
        Debug.Log("OnCancelMatch: "+strResponse);
    }

    // NetworkingManager DoDisconnect
    public void DoDisconnect() 
    {
        Debug.Log("DoDisconnect");
        // Clears this player's profile and stats but keeps the unique id and the rival and match
        // fields.
        strMyName=string.Empty;
        strMyCharacter=string.Empty;
        strMyCountry=string.Empty;
        strMyRank=string.Empty;

        strPoints=string.Empty;
        strWin=string.Empty;
        strLost=string.Empty;
        strDraw=string.Empty;
        strAdv=string.Empty;

        strTopList=string.Empty;
        // The null check allows a call before DoConnect has ever created a client.
        if (m_NetworkClient!=null) m_NetworkClient.Disconnect();
    }

    // NetworkingManager DoLogin
    public void DoLogin() 
    {
        Debug.Log("DoLogin");

        // The device type is always Constants.ANDROID on this path, whatever the actual platform.
        int deviceType=Constants.ANDROID;
        Debug.Log("Device Type: "+deviceType);
        strMyDeviceType=string.Empty+deviceType;

        MessageBase_Login msg=new MessageBase_Login();
        msg.device_type=deviceType;
        msg.game_id=GAME_ID;
        msg.unique_id=strMyUniqueId;
        msg.app_version=Application.version;
        // The server's answer arrives through OnLogin, registered in DoConnect.
        m_NetworkClient.Send(Networking_msgType.Login,msg);
    }

    // NetworkingManager DoFacebookLogin
    public void DoFacebookLogin(FB_UserInfo userInfo) 
    {
        Debug.Log("DoFacebookLogin");

        int deviceType=Constants.ANDROID;
        Debug.Log("Device Type: "+deviceType);
        strMyDeviceType=string.Empty+deviceType;

        MessageBase_Login msg=new MessageBase_Login();
        msg.device_type=deviceType;
        msg.game_id=GAME_ID;
        msg.unique_id=strMyUniqueId;
        msg.app_version=Application.version;
        msg.facebook_id=userInfo.Id;
        msg.facebook_name=userInfo.Name;
        msg.facebook_fname=userInfo.FirstName;
        msg.facebook_lname=userInfo.LastName;
        msg.facebook_uname=userInfo.UserName;
        msg.facebook_profile=userInfo.ProfileUrl;
        msg.facebook_email=userInfo.Email;
        msg.facebook_locale=userInfo.Locale;
        msg.facebook_location=userInfo.Location;
        msg.facebook_gender=userInfo.Gender.ToString();
        // H is a 24-hour hour without a leading zero, so the time part reads like "9:05:00" or
        // "21:05:00".
        msg.facebook_bdate=userInfo.Birthday.ToString("yyyy-MM-dd H:mm:ss");
        msg.facebook_age=userInfo.AgeRange;
        msg.facebook_picture=userInfo.PictureUrl;
        m_NetworkClient.Send(Networking_msgType.Login,msg);
    }

    // NetworkingManager DoConnectFacebook
    public void DoConnectFacebook(FB_UserInfo userInfo) 
    {
        Debug.Log("DoConnectFacebook");

        MessageBase_ConnectFacebook msg=new MessageBase_ConnectFacebook();
        msg.user_unique_id=strMyUniqueId;
        msg.facebook_id=userInfo.Id;
        msg.facebook_name=userInfo.Name;
        msg.facebook_fname=userInfo.FirstName;
        msg.facebook_lname=userInfo.LastName;
        msg.facebook_uname=userInfo.UserName;
        msg.facebook_profile=userInfo.ProfileUrl;
        msg.facebook_email=userInfo.Email;
        msg.facebook_locale=userInfo.Locale;
        msg.facebook_location=userInfo.Location;
        msg.facebook_gender=userInfo.Gender.ToString();
        msg.facebook_bdate=userInfo.Birthday.ToString("yyyy-MM-dd H:mm:ss");
        msg.facebook_age=userInfo.AgeRange;
        msg.facebook_picture=userInfo.PictureUrl;
        // The answer arrives through OnConnectFacebook, which updates only the name and Facebook
        // id.
        m_NetworkClient.Send(Networking_msgType.ConnectFacebook,msg);
    }

    // NetworkingManager DoSaveCharacter
    public void DoSaveCharacter(string char_data) 
    {
        Debug.Log("DoSaveCharacter");
        MessageBase_SaveCharacter msg=new MessageBase_SaveCharacter();
        msg.unique_id=strMyUniqueId;
        msg.char_data=char_data;
        m_NetworkClient.Send(Networking_msgType.SaveCharacter,msg);
    }

    // NetworkingManager DoStartMatch
    public void DoStartMatch() 
    {
        Debug.Log("DoStartMatch");
        MessageBase_StartMatch msg=new MessageBase_StartMatch();
        msg.unique_id=strMyUniqueId;
        msg.room_id=1;
        m_NetworkClient.Send(Networking_msgType.StartMatch,msg);
    }

    // NetworkingManager DoSendReady
    public void DoSendReady() 
    {
        Debug.Log("DoSendReady");
        MessageBase_SendReady msg=new MessageBase_SendReady();
        msg.user_unique_id=strMyUniqueId;
        // Needs strMatchUniqueId from OnStartMatch; if sent before any match starts, it sends an
        // empty string.
        msg.match_unique_id=strMatchUniqueId;
        m_NetworkClient.Send(Networking_msgType.SendReady,msg);
    }

    /// <summary>
    /// Offline results carry no match id, only this player's id and the two scores.
    /// </summary>
    public void DoSaveOfflineMatch(int my_score, int rival_score) 
    {
        Debug.Log("DoSaveOfflineMatch: "+my_score+" "+rival_score);
        MessageBase_SaveOfflineMatch msg=new MessageBase_SaveOfflineMatch();
        msg.user_unique_id=strMyUniqueId;
        msg.my_score=my_score;
        msg.rival_score=rival_score;
        m_NetworkClient.Send(Networking_msgType.SaveOfflineMatch,msg);
    }

    // NetworkingManager DoSaveMatch
    public void DoSaveMatch(int my_score, int rival_score) 
    {
        Debug.Log("DoSaveMatch: "+my_score+" "+rival_score);
        MessageBase_SaveMatch msg=new MessageBase_SaveMatch();
        msg.user_unique_id=strMyUniqueId;
        msg.match_unique_id=strMatchUniqueId;
        msg.my_score=my_score;
        msg.rival_score=rival_score;
        // The server's answer comes back through OnSaveMatch, which refreshes the stats and the
        // lobby.
        m_NetworkClient.Send(Networking_msgType.SaveMatch,msg);
    }

    // NetworkingManager DoQuitMatch
    public void DoQuitMatch() 
    {
        Debug.Log("DoQuitMatch");
        MessageBase_QuitMatch msg=new MessageBase_QuitMatch();
        msg.user_unique_id=strMyUniqueId;
        // The rival id comes from the most recent OnStartMatch.
        msg.rival_unique_id=strRivalUniqueId;
        msg.match_unique_id=strMatchUniqueId;
        m_NetworkClient.Send(Networking_msgType.QuitMatch,msg);
    }

    // NetworkingManager DoCancelMatch
    public void DoCancelMatch() 
    {
        Debug.Log("DoCancelMatch");
        MessageBase_CancelMatch msg=new MessageBase_CancelMatch();
        msg.user_unique_id=strMyUniqueId;
        // Only the player id is sent, so the server must work out which pending request to cancel
        // from that id.
        m_NetworkClient.Send(Networking_msgType.CancelMatch,msg);
    }
}
