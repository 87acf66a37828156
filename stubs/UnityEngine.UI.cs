// Stand-in for Unity's uGUI components (UnityEngine.UI): the texts, images and scrollbar that
// OnlineManager fills. Nothing is drawn; the host's "look" prints what they hold.
using System;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
		public Font font;
		public FontStyle fontStyle;
		public int fontSize;
		public float lineSpacing = 1f;
		public VerticalWrapMode verticalOverflow;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Scrollbar : MonoBehaviour
	{
		float fValue;

		// On Value Changed, as the scene wires it: setting the value calls it, as a drag does.
		public event Action<float> onValueChanged;
		public float value { get { return fValue; } set { fValue = value; onValueChanged?.Invoke(value); } }
	}
}
