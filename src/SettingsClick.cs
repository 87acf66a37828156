/*
 * Shows the settings panel on click, hiding the title and all menu buttons held by MainManager,
 * then has each assigned toggle refresh its button.
 */
using UnityEngine;

public class SettingsClick : MonoBehaviour {
	private MainManager m_MainManager;

	// Use this for initialization
	void Start () {		
		this.m_MainManager = MainManager.Instance;
	}
	
	private void OnClick() {
		Debug.Log("Settings Click");
		
		this.m_MainManager.m_Settings.SetActive(true);
		this.m_MainManager.m_Title.SetActive(false);
		this.m_MainManager.btnStart.SetActive(false);
		this.m_MainManager.btnOnline.SetActive(false);
		this.m_MainManager.btnMore.SetActive(false);
		this.m_MainManager.btnSettings.SetActive(false);
		this.m_MainManager.btnNoAds.SetActive(false);

		// Each toggle is messaged only if assigned; UpdateButton runs on the components of that
		// object.
		if (this.m_MainManager.m_Toggle) this.m_MainManager.m_Toggle.SendMessage("UpdateButton");
		if (this.m_MainManager.m_Toggle2) this.m_MainManager.m_Toggle2.SendMessage("UpdateButton");
	}
}
