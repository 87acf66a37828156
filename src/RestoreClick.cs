/*
 * Handles a click by writing a log message and nothing more.
 */
using UnityEngine;

public class RestoreClick : MonoBehaviour
{
	private void OnClick()
	{
		Debug.Log("RestoreClick OnClick");
	}
}
