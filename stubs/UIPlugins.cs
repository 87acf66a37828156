// Stand-ins for the UI plug-ins: NGUI's UILabel and UISprite (a click is NGUI's "OnClick" message,
// sent by the host), GUI Animator's GAui and GUIAnimSystem (panels shown and hidden at once, with no
// animation), and the UI pack's UIPT_PRO_SoundController, which logs the sound it would play.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color32 color;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
}

public class GAui : MonoBehaviour
{
	public void MoveIn() { gameObject.SetActive(true); }
	public void MoveOut() { gameObject.SetActive(false); }
	public void Reset() { }
}

public class GUIAnimSystem
{
	public static readonly GUIAnimSystem Instance = new GUIAnimSystem();
	public float m_GUISpeed = 1f;
	public bool m_AutoAnimation = true;
}

public class UIPT_PRO_SoundController
{
	public static readonly UIPT_PRO_SoundController Instance = new UIPT_PRO_SoundController();
	public void Play_SoundCombo() { Debug.Log("Sound: combo"); }
	public void Play_SoundBack() { Debug.Log("Sound: back"); }
}
