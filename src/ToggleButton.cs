using UnityEngine;

/// <summary>
/// The settings switch for one setting, MUSIC or SOUND, named in the Inspector. A click flips it,
/// saves it and has MainManager apply it; UpdateButton shows its state on the sprite.
/// </summary>
public class ToggleButton : MonoBehaviour {

	public string strSetting = "MUSIC";
	
	void OnClick () {
		// A missing key counts as on, as in MainManager.CheckSound.
		PlayerPrefs.SetInt(strSetting, IsOn() ? 0 : 1);
		PlayerPrefs.Save();
		Debug.Log("Toggle " + strSetting + ": " + IsOn());
		
		MainManager.Instance.CheckSound();
		UpdateButton();
	}
	
	bool IsOn () {
		return PlayerPrefs.GetInt(strSetting, 1) == 1;
	}
	
	void UpdateButton () {
		GetComponent<UISprite>().spriteName = IsOn() ? "toggle_on" : "toggle_off";
	}
}
