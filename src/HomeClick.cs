/*
 * Closes the end popup and resets the game through MainManager.Init; on click it does the same as
 * RestartClick.
 */
using UnityEngine;

public class HomeClick : MonoBehaviour {

	MainManager m_MainManager;
	
	void Start () {
        m_MainManager = MainManager.Instance;
	}
	
	void OnClick () {
        Debug.Log("Restart Click");
        m_MainManager.m_Endpopup.SetActive(false);
        m_MainManager.Init();
    }
}
