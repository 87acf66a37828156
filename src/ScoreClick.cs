using UnityEngine;

public class ScoreClick : MonoBehaviour {
	private MainManager m_MainManager;
	
	// Use this for initialization
	void Start () {		
		this.m_MainManager = MainManager.Instance;
	}
	
	private void OnClick() {
		Debug.Log("Score Click");
#if UNITY_IPHONE		
		string strLang = Application.systemLanguage.ToString();
		if (GameCenterManager.IsInitialized && GameCenterManager.IsPlayerAuthenticated) {
			GameCenterManager.ShowLeaderboard("com.selleria.OnlineFreekickChallenge");
		} else {
			if (strLang == "Japanese") new MobileNativeMessage("Game Centerは利用できません", "プレーヤーがサインインしていません");
			else if (strLang == "Turkish") new MobileNativeMessage("Game Center hatası", "Oyuncu giriş yapmadı");
			else new MobileNativeMessage("Game Center Unavailable", "Player is not signed in");
		}
#endif
	}
}
