/*
 * Resumes play by setting Time.timeScale back to 1, hiding the black overlay and showing the pause
 * button again in place of play.
 */
using UnityEngine;

public class ResumeClick : MonoBehaviour {

	MainManager m_MainManager;
	
	void Start () {
        m_MainManager = MainManager.Instance;
	}
	
	void OnClick () {
        Debug.Log("Resume Click");
        Time.timeScale = 1.0f;
        // Writes the same Tutorial key that HideClick sets.
        PlayerPrefs.SetInt("Tutorial", 1);
        m_MainManager.m_Black.SetActive(false);
        m_MainManager.btnPlay.SetActive(false);
        m_MainManager.btnPause.SetActive(true);
    }
}
