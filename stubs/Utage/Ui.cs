// Stand-in for the Utage visual-novel engine (Utage): a plain stand-in for its views, sound
// manager, input helper and legacy 2D UI parts.
using UnityEngine;

namespace Utage
{
	public class UguiView : MonoBehaviour
	{
		/// <summary>The view that opened this one, if any.</summary>
		public UguiView PrevView { get; private set; }
		public void Open() { Open(null); }
		public void Open(UguiView prev) { PrevView = prev; gameObject.SetActive(true); }
		public void Close() { gameObject.SetActive(false); }
	}

	public class UtageUguiSaveLoad : UguiView
	{
		public void OpenLoad(UguiView prev) { Open(prev); }
	}

	public class UtageUguiConfig : UguiView { }
	public class UtageUguiGallery : UguiView { }

	/// <summary>No movie here: it never plays.</summary>
	public class UguiFadeTextureStream : MonoBehaviour
	{
		public void Play() { }
		public bool IsPlaying { get { return false; } }
	}

	public class SoundManager : MonoBehaviour
	{
		public float SeVolume { get; set; }
		public float VoiceVolume { get; set; }
		public float AmbienceVolume { get; set; }
		public float BgmVolume { get; set; }
		public float DefaultVolume { get; set; }
	}

	public static class InputUtil
	{
		public static bool IsMousceRightButtonDown() { return Input.GetMouseButtonDown(1); }
		public static bool IsInputScrollWheelUp() { return Input.GetAxis("Mouse ScrollWheel") > 0; }
		public static bool IsInputScrollWheelDown() { return Input.GetAxis("Mouse ScrollWheel") < 0; }
	}

	public class Node2D : MonoBehaviour { }
	public class LegacyUiListViewItem : MonoBehaviour { }
	public class TouchData2D { }

	public class TextArea2D : MonoBehaviour
	{
		public string text;
	}

	public class LegacyUiButton : MonoBehaviour
	{
		public GameObject Target { get; set; }
		public int Index { get; set; }
	}
}
