/*
 * Controls which episode entries show in the chapter menu. In Start, CheckVersion marks which of
 * the waSize episodes the build's version string unlocks; chapter buttons 4 and 5 are disabled in
 * 1.0, and the endWa button starts off. ShowWa then shows each chapter's two entries only if they
 * are marked.
 */
using UnityEngine;

public class WaController : MonoBehaviour {
	
	public GameObject endWa;
	public Transform ChaptersObj; 


	public GameObject[] waList = new GameObject[waSize];
	public bool[] activeWa = new bool[waSize];
	
	public static int waSize = 10;
	
	public string version = "1.0";
	
	// Use this for initialization
	void Start () {
		
		CheckVersion();
		endWa.GetComponent<UnityEngine.UI.Button>().interactable = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ShowWa(int chapterNo){
		
		for (int i=0; i < waSize; i++){
			// Entries 2c and 2c+1 belong to chapter c. For example, chapterNo 2 shows entries 4
			// and 5 if they are active.
			if (chapterNo == i / 2  && activeWa[i]){
				waList[i].SetActive(true);
			}else{
				waList[i].SetActive(false);
				}
		}
	}
	
	
	
	/// <summary>
	/// A version string that is not listed leaves activeWa unchanged.
	/// </summary>
	void CheckVersion(){
		if (version.Equals("1.0")){
			ChaptersObj.FindChild("Button_Chapter4").GetComponent<UnityEngine.UI.Button>().interactable = false;
			ChaptersObj.FindChild("Button_Chapter5").GetComponent<UnityEngine.UI.Button>().interactable = false;
			for (int i = 0; i < waSize; i ++){
				switch (i){
					case 0:
					case 1:
					case 2:
					case 3:
					case 4:
						activeWa[i] = true;
						break;
					default:
						activeWa[i] = false;
						break;
					}
			}
			Debug.Log("version " + version);
		}else if (version.Equals("1.1")){
			for (int i = 0; i < waSize; i ++){
				switch (i){
					case 0:
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
					// Version 1.1 enables entries 0 to 6 and 8, which is all of chapters 0 to 2
					// plus the first entry of chapters 3 and 4.
					case 8:
						activeWa[i] = true;
						break;
					default:
						activeWa[i] = false;
						break;
					}
			}
			Debug.Log("version " + version);
		}else if (version.Equals("1.2")){
			for (int i = 0; i < waSize; i ++){
					activeWa[i] = true;
					}
			
			Debug.Log("version " + version);
		}
	}
	
}
