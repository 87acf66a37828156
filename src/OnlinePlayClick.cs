/*
 * Moves from the menu to online play: it hides the ad banner, deactivates the menu scene root,
 * activates the online one, then calls DoStart on the online manager.
 */
using UnityEngine;

public class OnlinePlayClick : MonoBehaviour {

    MainManager m_MainManager;
	
	void Start () {
        m_MainManager = MainManager.Instance;

	}
	
	
	void OnClick () {
        Debug.Log("OnlinePlayClick");
        MainManager.Instance.HideBanner();
        m_MainManager.m_MenuScene.SetActive(false);
        m_MainManager.m_OnlineScene.SetActive(true);
        m_MainManager.m_OnlineManager.DoStart();

    }
}
