/*
 * Keeps one persistent object across scene loads and, through the static defaultScreen, picks
 * which canvas child is shown when the "Story" scene starts. LoadSceen sets that name and reloads
 * the scene.
 */
using UnityEngine;

public class LoadScreenMgr : MonoBehaviour {

	public static string defaultScreen = string.Empty;
	public Transform canvas;
	public GameObject introScr;
	public GameObject StoryGEAScr;
	void Awake(){
		DontDestroyOnLoad (this);
	}
	// Use this for initialization
	void Start () {
		GameObject go = GameObject.Find (this.name);
		// GameObject.Find returns the first object with this name; if that is another copy, it is
		// destroyed.
		if (go != null && go != this.gameObject) {
			Destroy (go);
		}
		Debug.Log ("defaultScreen: " + LoadScreenMgr.defaultScreen);

		if (LoadScreenMgr.defaultScreen.Equals("introScr")) {
			introScr.SetActive (true);
			StoryGEAScr.SetActive (false);
		} else if (LoadScreenMgr.defaultScreen != string.Empty){
			Transform childScr=null;
			if(canvas!=null)childScr=canvas.FindChild (LoadScreenMgr.defaultScreen);
			if (childScr != null) {
				for (int i = 0; i < canvas.childCount; i++) {
					canvas.GetChild (i).gameObject.SetActive(false);
				}
			
				canvas.FindChild (LoadScreenMgr.defaultScreen).gameObject.SetActive (true);
			}
		}
	}
	public void LoadSceen(string screenName){
		Debug.Log ("sc name" + screenName);
		LoadScreenMgr.defaultScreen = screenName;
		Application.LoadLevel ("Story");
	}
	public void setDeaultScreen(string screenName){
		LoadScreenMgr.defaultScreen = screenName;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
