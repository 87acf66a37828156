using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Networking;

/// <summary>
/// The free-kick match: five kicks a side, the player's side first. A swipe aims the player's kick;
/// the rival is the computer (offline, or an online rival with id "0") or a player whose kicks come
/// from the server as SendShoot records. A goal crosses the line between the posts, under the bar
/// and out of the keeper's reach.
/// </summary>
public class GameController : MonoBehaviour
{
	public static readonly int KICK_COUNT = 5;
	public static readonly float GOAL_HALF_WIDTH = 3.66f;
	public static readonly float GOAL_HEIGHT = 2.44f;
	public static readonly float KEEPER_REACH = 1.2f;
	public static readonly float KICK_DISTANCE = 20f;
	public static readonly float FLIGHT_TIME = 1f;
	
	public Transform m_Ball;
	public Transform m_Goalkeeper;
	public Renderer m_PlayerRenderer;
	public Renderer m_RivalRenderer;
	
	public UILabel lblName1, lblName2;
	public UILabel lblScore1, lblScore2;
	
	public GameObject m_Result;
	public UILabel lblResult;
	
	public int iMyGoals, iRivalGoals;
	public int iMyKicks, iRivalKicks;
	public float goalkeeper_x;
	
	private MainManager m_MainManager;
	private bool bOnline;
	private bool bComputerRival;
	private bool bEnd;
	
	private bool bTouch;
	private Vector3 m_vTouch;
	
	private bool bFlying;
	private bool bMyKick;
	private Vector3 m_vTarget;
	private float fFlightTime;
	private string strBallRecordPosRot, strBallRecordSpeed;
	private int iBallFrames;
	
	private string[] m_ReplayFrames;
	private int iReplayFrame;
	private List<MessageBase_SendShoot> m_RivalShots = new List<MessageBase_SendShoot>();
	
	
	public void DoAwake()
	{
		Debug.Log("GameController DoAwake");
		m_MainManager = MainManager.Instance;
		
		// Find sees active objects only, so objects hidden by an earlier match in this scene are
		// kept rather than looked up again.
		if (!m_MainManager.m_Black) m_MainManager.m_Black = GameObject.Find("black");
		if (!m_MainManager.btnPause) m_MainManager.btnPause = GameObject.Find("btn_pause");
		if (!m_MainManager.btnPlay) m_MainManager.btnPlay = GameObject.Find("btn_resume");
		if (!m_MainManager.m_TutorialPopup) m_MainManager.m_TutorialPopup = GameObject.Find("tutorial_popup");
		
		m_MainManager.m_Black.SetActive(false);
		m_MainManager.btnPlay.SetActive(false);
		m_MainManager.btnPause.SetActive(true);
		m_MainManager.m_TutorialPopup.SetActive(false);
		m_Result.SetActive(false);
		
		iMyGoals = iRivalGoals = iMyKicks = iRivalKicks = 0;
		bEnd = bTouch = bFlying = false;
		m_ReplayFrames = null;
		m_RivalShots.Clear();
		lblScore1.text = "0";
		lblScore2.text = "0";
	}
	
	
	public void DoStart()
	{
		bOnline = m_MainManager.m_OnlineManager.m_OnlineState == OnlineManager.OnlineState.Game;
		Debug.Log("GameController DoStart: " + (bOnline ? "online" : "offline"));
		
		if (bOnline)
		{
			NetworkingManager net = NetworkingManager.Instance;
			lblName1.text = net.strMyName;
			lblName2.text = net.strRivalName;
			SetKit(m_PlayerRenderer, Constants.online_uniforms[int.Parse(net.strMyCharacter)]);
			SetKit(m_RivalRenderer, Constants.online_uniforms[int.Parse(net.strRivalCharacter)]);
			
			bComputerRival = net.strRivalUniqueId == "0";
			if (!bComputerRival)
			{
				net.m_NetworkClient.RegisterHandler(Networking_msgType.SendShoot, OnSendShoot);
			}
			net.DoSendReady();
		}
		else
		{
			// ShowMatch has put the player's team in team1.
			Types.Match match = m_MainManager.m_MyMatch;
			lblName1.text = match.team1.name;
			lblName2.text = match.team2.name;
			SetKit(m_PlayerRenderer, Constants.uniforms[match.team1.idx]);
			SetKit(m_RivalRenderer, Constants.uniforms[match.team2.idx]);
			bComputerRival = true;
		}
		
		m_MainManager.HideRectAd();
		
		// The first match ever opens with the tutorial, with time stopped until HideClick.
		if (PlayerPrefs.GetInt("Tutorial", 0) != 1)
		{
			m_MainManager.m_TutorialPopup.SetActive(true);
			Time.timeScale = 0f;
		}
		
		PlaceKeeper(Random.Range(-GOAL_HALF_WIDTH, GOAL_HALF_WIDTH));
	}
	
	
	void SetKit(Renderer renderer, string kit)
	{
		renderer.materials[0].mainTexture = (Texture2D) Resources.Load(kit);
	}
	
	
	void PlaceKeeper(float x)
	{
		goalkeeper_x = x;
		m_Goalkeeper.position = new Vector3(x, 0f, 0f);
	}
	
	
	void Update()
	{
		if (bEnd) return;
		
		if (bOnline && (NetworkingManager.Instance.bRivalQuitMatch || NetworkingManager.Instance.bServerDown))
		{
			Debug.Log("Match ended early");
			EndMatch();
		}
		else if (bFlying)
		{
			Fly();
		}
		else if (m_ReplayFrames != null)
		{
			Replay();
		}
		else if (iMyKicks == iRivalKicks)
		{
			if (iMyKicks == KICK_COUNT) EndMatch();
			else Aim();
		}
		else if (bComputerRival)
		{
			Launch(false, new Vector3(Random.Range(-5f, 5f), Random.Range(0f, 3f), 0f));
		}
		else
		{
			TakeRivalShot();
		}
	}
	
	
	void Aim()
	{
		if (Time.timeScale == 0f) return;
		
		if (Input.GetMouseButtonDown(0))
		{
			m_vTouch = Input.mousePosition;
			bTouch = true;
		}
		if (Input.GetMouseButtonUp(0) && bTouch)
		{
			bTouch = false;
			
			// A swipe across the whole screen's width aims 12 m sideways, across its height 6 m up;
			// that is where the ball crosses the goal line.
			Vector3 swipe = Input.mousePosition - m_vTouch;
			Launch(true, new Vector3(swipe.x / Screen.width * 12f, swipe.y / Screen.height * 6f, 0f));
		}
	}
	
	
	void Launch(bool mine, Vector3 target)
	{
		bFlying = true;
		bMyKick = mine;
		m_vTarget = target;
		fFlightTime = 0f;
		m_Ball.position = new Vector3(0f, 0f, -KICK_DISTANCE);
		strBallRecordPosRot = strBallRecordSpeed = "";
		iBallFrames = 0;
	}
	
	
	/// <summary>
	/// The ball moves by scaled time, so a pause holds it; each moving frame is recorded.
	/// </summary>
	void Fly()
	{
		if (Time.deltaTime == 0f) return;
		
		fFlightTime += Time.deltaTime;
		float t = fFlightTime >= FLIGHT_TIME ? 1f : fFlightTime / FLIGHT_TIME;
		
		Vector3 spot = new Vector3(0f, 0f, -KICK_DISTANCE);
		Vector3 last = m_Ball.position;
		m_Ball.position = spot + (m_vTarget - spot) * t;
		m_Ball.rotation = Quaternion.AngleAxis(720f * t, new Vector3(1f, 0f, 0f));
		
		Vector3 p = m_Ball.position;
		Quaternion q = m_Ball.rotation;
		string strSeparator = iBallFrames == 0 ? "" : ";";
		strBallRecordPosRot += strSeparator + Record(p.x) + "," + Record(p.y) + "," + Record(p.z) + "," + Record(q.x) + "," + Record(q.y) + "," + Record(q.z) + "," + Record(q.w);
		strBallRecordSpeed += strSeparator + Record((p - last).magnitude / Time.deltaTime);
		iBallFrames++;
		
		if (t < 1f) return;
		
		bFlying = false;
		if (bMyKick && bOnline && !bComputerRival)
		{
			MessageBase_SendShoot msg = new MessageBase_SendShoot();
			msg.rival_unique_id = NetworkingManager.Instance.strRivalUniqueId;
			msg.strBallRecordPosRot = strBallRecordPosRot;
			msg.strBallRecordSpeed = strBallRecordSpeed;
			msg.goalkeeper_x = goalkeeper_x;
			msg.iIndex = iMyKicks;
			msg.iCount = iBallFrames;
			msg.iTotal = KICK_COUNT;
			NetworkingManager.Instance.m_NetworkClient.Send(Networking_msgType.SendShoot, msg);
		}
		Scored(bMyKick, p);
	}
	
	
	static string Record(float value)
	{
		return value.ToString("R", CultureInfo.InvariantCulture);
	}
	
	
	void OnSendShoot(NetworkMessage netmsg)
	{
		MessageBase_SendShoot msg = netmsg.ReadMessage<MessageBase_SendShoot>();
		Debug.Log("OnSendShoot: " + msg.iIndex + " of " + msg.iTotal + ", " + msg.iCount + " frames");
		m_RivalShots.Add(msg);
	}
	
	
	/// <summary>
	/// Waits for the rival's kick of the same number as the player's last one, then replays it with
	/// the keeper where the rival placed it.
	/// </summary>
	void TakeRivalShot()
	{
		MessageBase_SendShoot shot = null;
		for (int i = 0; i < m_RivalShots.Count; i++)
		{
			if (m_RivalShots[i].iIndex == iRivalKicks) shot = m_RivalShots[i];
		}
		if (shot == null) return;
		
		m_RivalShots.Remove(shot);
		PlaceKeeper(shot.goalkeeper_x);
		m_ReplayFrames = shot.strBallRecordPosRot.Split(';');
		iReplayFrame = 0;
	}
	
	
	void Replay()
	{
		if (Time.deltaTime == 0f) return;
		
		string[] parts = m_ReplayFrames[iReplayFrame].Split(',');
		float[] f = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			f[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
		}
		m_Ball.position = new Vector3(f[0], f[1], f[2]);
		m_Ball.rotation = new Quaternion(f[3], f[4], f[5], f[6]);
		
		iReplayFrame++;
		if (iReplayFrame < m_ReplayFrames.Length) return;
		
		m_ReplayFrames = null;
		Scored(false, m_Ball.position);
	}
	
	
	static bool IsGoal(Vector3 ball, float keeper_x)
	{
		return ball.x > -GOAL_HALF_WIDTH && ball.x < GOAL_HALF_WIDTH && ball.y >= 0f && ball.y < GOAL_HEIGHT
			&& (ball.x - keeper_x > KEEPER_REACH || keeper_x - ball.x > KEEPER_REACH);
	}
	
	
	void Scored(bool mine, Vector3 ball)
	{
		bool goal = IsGoal(ball, goalkeeper_x);
		if (mine)
		{
			iMyKicks++;
			if (goal) iMyGoals++;
		}
		else
		{
			iRivalKicks++;
			if (goal) iRivalGoals++;
		}
		
		Debug.Log((mine ? "My kick " + iMyKicks : "Rival kick " + iRivalKicks) + ": " + (goal ? "GOAL" : "no goal") + " at " + ball + ", keeper " + goalkeeper_x);
		lblScore1.text = "" + iMyGoals;
		lblScore2.text = "" + iRivalGoals;
		
		PlaceKeeper(Random.Range(-GOAL_HALF_WIDTH, GOAL_HALF_WIDTH));
	}
	
	
	void EndMatch()
	{
		bEnd = true;
		Debug.Log("Match over: " + iMyGoals + " - " + iRivalGoals);
		
		// The result can't be paused, and time runs again for the Invokes that follow it.
		Time.timeScale = 1f;
		m_MainManager.m_Black.SetActive(false);
		m_MainManager.btnPlay.SetActive(false);
		m_MainManager.btnPause.SetActive(false);
		m_MainManager.m_TutorialPopup.SetActive(false);
		
		if (!bOnline)
		{
			m_MainManager.m_MyMatch.team1_goal = iMyGoals;
			m_MainManager.m_MyMatch.team2_goal = iRivalGoals;
			m_MainManager.ShowFullAd();
			m_MainManager.ShowRectangleAd();
			
			// NextClick on the result goes back to Menu, where MenuScript resumes the cup.
			lblResult.text = iMyGoals + " - " + iRivalGoals;
			m_Result.SetActive(true);
		}
		else
		{
			if (bComputerRival) NetworkingManager.Instance.DoSaveOfflineMatch(iMyGoals, iRivalGoals);
			else NetworkingManager.Instance.DoSaveMatch(iMyGoals, iRivalGoals);
			m_MainManager.ShowFullAd();
			
			// The SaveMatch answer updates the lobby through UpdateLobby. GoGame stopped the music.
			m_MainManager.m_GameScene.SetActive(false);
			m_MainManager.m_OnlineScene.SetActive(true);
			m_MainManager.CheckSound();
			if (NetworkingManager.Instance.bServerDown)
			{
				// ShowServerError holds the panel back while the state is Game.
				m_MainManager.m_OnlineManager.m_OnlineState = OnlineManager.OnlineState.Lobby;
				m_MainManager.m_OnlineManager.ShowServerError();
			}
			else
			{
				m_MainManager.m_OnlineManager.ShowLobby();
			}
		}
	}
}
