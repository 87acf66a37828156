/*
 * Opens the catalog web page, choosing the Japanese or Turkish version from the system language
 * and the default page for all others.
 */
using UnityEngine;

public class MoreClick : MonoBehaviour {

	
	void Start () {
	
	}
	
	void OnClick () {
        // The SystemLanguage enum is compared by name, so SystemLanguage.Japanese gives
        // "Japanese".
        string lang = Application.systemLanguage.ToString();
        if (lang == "Japanese")
            Application.OpenURL("http://games.example/ja/app_category/catalog/");
        else if (lang == "Turkish")
            Application.OpenURL("http://games.example/tr/app_category/catalog/");
        else
            Application.OpenURL("http://games.example/app_category/catalog/");
    }
}
