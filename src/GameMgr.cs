/*
 * Restores the sound-effect and music toggle states from PlayerPrefs ("isSeOn", "isBgmOn", default
 * 1 meaning on) and flips them on click. It also loads story scenes, choosing the female variant
 * from the stored "isMale" flag.
 */
using UnityEngine;
using System.Collections;

public class GameMgr : MonoBehaviour {

	int ChapterNum;
	public GameObject seOn;
	public GameObject seOff;
	public GameObject bgmOn;
	public GameObject bgmOff;
	public int isSeOn;
	public int isBgmOn;
	public GameObject black;
	public GameObject LoadingGroup;

	// Use this for initialization
	void Start () {
		black.SetActive (true);
		isSeOn = PlayerPrefs.GetInt ("isSeOn", 1);
		isBgmOn = PlayerPrefs.GetInt ("isBgmOn", 1);
		if (isSeOn == 1) {
			seOn.SetActive(true);
			seOff.SetActive(false);
		} else {
			seOn.SetActive(false);
			seOff.SetActive(true);
		}
		if (isBgmOn == 1) {
			bgmOn.SetActive(true);
			bgmOff.SetActive(false);
			
		} else {
			bgmOn.SetActive(false);
			bgmOff.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void LoadLevel(string name) 
	{
		// An absent key counts as male; for female the scene name gains " f", e.g. "Chapter1"
		// becomes "Chapter1 f".
		int isMale=PlayerPrefs.GetInt("isMale",1);
		if (isMale == 0) {
			name+=" f";
		}
		Debug.Log(name);
		LoadingGroup.SetActive (true);
		StartCoroutine (loadStoryGEA(name));
	}

	IEnumerator loadStoryGEA(string name){
		// The short wait lets the LoadingGroup just activated show before the scene load begins.
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel(name);
	}

	public void OnClickSE(){
		// Only the stored value and this field flip; the on/off objects set in Start are not
		// switched here.
		if (isSeOn == 1) {
			PlayerPrefs.SetInt("isSeOn",0);
			isSeOn = 0;
		} else {
			PlayerPrefs.SetInt("isSeOn",1);
			isSeOn = 1;
		}
	}
	
	public void OnClickBGM(){
		if (isBgmOn == 1) {
			PlayerPrefs.SetInt("isBgmOn",0);
			isBgmOn = 0;
		} else {
			PlayerPrefs.SetInt("isBgmOn",1);
			isBgmOn = 1;
		}
	}
}
