/*
 * Loads the scene named Menu when clicked, with the legacy Application.LoadLevel call.
 */
using UnityEngine;

public class NextClick : MonoBehaviour {

	MainManager m_MainManager;
	
	void Start () {
        m_MainManager = MainManager.Instance;
	}
	
	void OnClick () {
        Debug.Log("NextClick");
        Application.LoadLevel("Menu");
        

    }
}
