/*
 * Pauses the game by setting Time.timeScale to 0, showing the black overlay and showing the play
 * button in place of the pause button; ResumeClick undoes each step.
 */
using UnityEngine;

public class PauseClick : MonoBehaviour {

	MainManager m_MainManager;
	
	void Start () {
        m_MainManager = MainManager.Instance;
	}
	
	void OnClick () {
        Debug.Log("Pause Click");
        Time.timeScale = 0.0f;
        m_MainManager.m_Black.SetActive(true);
        m_MainManager.btnPlay.SetActive(true);
        m_MainManager.btnPause.SetActive(false);
        



    }
}
