/*
 * Startup hook for the menu scene: hands the inspector-assigned sounds to the MainManager
 * singleton and, when the game state is past Intro, rebuilds its GUI, view and playback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour {
    private MainManager m_MainManager;
    public AudioClip    ClickSound;
    public AudioClip    EndSound;

    // Use this for initialization
    void Start () {
        Debug.Log("MenuScript Start");

        m_MainManager = MainManager.Instance;
        m_MainManager.m_ClickSound = ClickSound;
        m_MainManager.m_EndSound   = EndSound;

        Debug.Log("STATE: " + m_MainManager.m_GameState);

        // The calls run in a set order: InitGUI, then SetView, then PlayNext.
        if (m_MainManager.m_GameState != MainManager.GameState.Intro)	{ // Exist Main Scene
            m_MainManager.InitGUI();
            m_MainManager.SetView();
            m_MainManager.PlayNext();
        }
	}
}
