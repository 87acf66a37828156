/*
 * Hides the end-of-game popup, then resets through MainManager.Init; Start must have run first, or
 * the cached manager is null.
 */
using UnityEngine;

public class RestartClick : MonoBehaviour {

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
