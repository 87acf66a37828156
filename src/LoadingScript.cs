/*
 * Picks loading and title sprites by system language, then loads the Menu scene asynchronously,
 * logging progress each frame until it is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScript : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		Debug.Log("Loading Start");
		
		string lang = Application.systemLanguage.ToString();

		UISprite loading = GameObject.Find("loading").GetComponent<UISprite>();
		loading.spriteName = "loading_" + lang;
		UISprite logo = GameObject.Find("title").GetComponent<UISprite>();
		logo.spriteName = "menu_" + lang;
		AsyncOperation operation = Application.LoadLevelAsync("Menu");

		while (!operation.isDone)
		{
			// Yielding a plain bool only waits one frame, so progress is polled once per frame.
			yield return operation.isDone;
			Debug.Log("Loading progress: " + operation.progress);
		}
		
		Debug.Log("Loading done");
	}
}
