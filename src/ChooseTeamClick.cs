/*
 * Records the team picked on a menu button in the shared MainManager, by index and by name, and
 * then moves the game on through PlayNext.
 */
using UnityEngine;

public class ChooseTeamClick : MonoBehaviour {

	MainManager m_MainManager;

    public int index = 0;

	
	void Start () {
        m_MainManager = MainManager.Instance;
	}
	
	void OnClick () {
        if (m_MainManager != null)
        {
            m_MainManager.iSelectedTeam = index;
            // index must be a valid position in Teams, or this lookup throws before PlayNext runs.
            m_MainManager.strSelectedTeam = m_MainManager.Teams[m_MainManager.iSelectedTeam].name;
            Debug.Log("Choose Team: " + m_MainManager.iSelectedTeam + " " + m_MainManager.strSelectedTeam);
            m_MainManager.PlayNext();
        }        
	}
}
