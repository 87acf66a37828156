/*
 * Closes the settings panel on click, restoring the title and the menu buttons that SettingsClick
 * hid.
 */
using UnityEngine;

public class SettingsCloseClick : MonoBehaviour {
	private MainManager m_MainManager;
	
	// Use this for initialization
	void Start () {		
		this.m_MainManager = MainManager.Instance;
	}
	
	private void OnClick() {
		Debug.Log("Settings Close Click");
		
		this.m_MainManager.m_Settings.SetActive(false);
		this.m_MainManager.m_Title.SetActive(true);
		this.m_MainManager.btnStart.SetActive(true);
		this.m_MainManager.btnOnline.SetActive(true);
		this.m_MainManager.btnMore.SetActive(true);
		this.m_MainManager.btnSettings.SetActive(true);

		// The no-ads button stays hidden for premium players, so it reappears only when bPremium
		// is false.
		if (!this.m_MainManager.bPremium) this.m_MainManager.btnNoAds.SetActive(true);
	}
}
