/*
 * Closes the tutorial popup: it sets normal time scale again, hides the popup and saves Tutorial
 * as 1 in PlayerPrefs.
 */
using UnityEngine;

public class HideClick : MonoBehaviour {

    MainManager m_MainManager;
	
	void Start () {
        m_MainManager = MainManager.Instance;
	}
	
	void OnClick () {
        Debug.Log("HideClick");
        Time.timeScale = 1.0f;
        m_MainManager.m_TutorialPopup.SetActive(false);
        PlayerPrefs.SetInt("Tutorial", 1);
	}
}
