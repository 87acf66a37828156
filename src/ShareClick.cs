using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShareClick : MonoBehaviour {
	private MainManager m_MainManager;
	
	// Use this for initialization
	void Start () {		
		this.m_MainManager = MainManager.Instance;
	}
	
	private void OnClick() {
		Debug.Log("Share Click");
#if UNITY_IPHONE		
		StartCoroutine(PostScreenshot());	
#endif
	}

#if UNITY_IPHONE		
	IEnumerator PostScreenshot()
	{
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width;
		int height = Screen.height;
		
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		string share = this.m_MainManager.strShare.Replace("[POINT]", "" + this.m_MainManager.iScore);
		share = share.Replace ("[LINK]", "https://itunes.apple.com/app/id" + "YOUR_APP_STORE_ID");
		
		UM_ShareUtility.ShareMedia("Online Freekick Challenge", share, tex);
		
		Destroy(tex);
	}
#endif
}
