// Stand-in for Unity's UI (UnityEngine.UI): a plain stand-in holding what the views show.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public float fillAmount = 1;
	}

	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ColorBlock colors;
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;
	}
}
