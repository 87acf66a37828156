/*
 * Moves the game flow on by calling MainManager.PlayNext when clicked.
 */
using UnityEngine;

public class PlayClick : MonoBehaviour {
	MainManager m_MainManager;
	
	
	void Start () {
		m_MainManager = MainManager.Instance;
	}
	
	void OnClick () {
		Debug.Log("PlayClick");
		m_MainManager.PlayNext();
	}
	
}
