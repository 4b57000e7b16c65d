/*
 * Handles the quiz part of an adventure scene driven by the Utage engine. The engine's SendMessage
 * commands come in through OnDoCommand, which shows and hides the question panel. It also runs a
 * once-per-second countdown that draws digit sprites and starts a red border alert at five
 * seconds. At the end of a question, EndCountTime adds points and clears isCountdown, which ends
 * the countdown loop. Score and question number are saved to PlayerPrefs under keys ending in
 * waNo. Start applies the stored sound settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utage;
using UnityEngine.UI;

/// <summary>
/// イベント全体をコントロールする。
/// 
/// 主なイベント処理は
/// ・UI表示
/// ・セーブ・ロード
/// </summary>
public class StoryMgr : MonoBehaviour
{
	public AdvEngine advEngine;
	
	public UtageUguiMainGamePQ mainGame;
	public GameObject saveLoadItemGrid;
	public GameObject TimeGroup;
	public GameObject QuestionGroup;
	public Text TextTimer;
	public Text TextQuestion;
	
	/// <summary>
	/// Seconds left in the current countdown. StartAlert polls this value, and HideQuestion resets
	/// it.
	/// </summary>
	private float timer;
	/// <summary>
	/// Counter for the alert fade. It starts from timer and drops by 0.1 each step.
	/// </summary>
	private float timerDec;
	private float rotSpeed;

	public Image queryChan;
	public Sprite imageBoy;
	public Sprite imageGirl;

	public GameObject timeOut;
	public Sprite timeoutSho;
	public Sprite timeoutTaku;
	public Sprite timeoutKarin;
	
	public AudioClip selectionHappen;
	public AudioClip selectionTouch;
	public AudioClip selectionConfirm;
	
	public SoundManager soundControl;
	
	private bool isInit;
	/// <summary>
	/// Set by StartCountTime and cleared by EndCountTime, which makes the countdown loop exit
	/// early.
	/// </summary>
	private bool isCountdown; 
	
	public Transform ContentSelection; 
	
	[SerializeField]
	private AdvEngine engine;

	private AdvSelectionManager SelectionManager { get { return engine.SelectionManager; } }

	public GameObject LoadingGroup;
	
	public UtageUguiSaveLoad UtageSaveLoad;
	
	public GameObject ContinueGroup;
	
	/// <summary>
	/// Position tweens on QuestionGroup, collected in Start. ShowQuestion puts the panel back at
	/// the first tween's start position.
	/// </summary>
	private uTools.uTweenPosition[] QuestionTweens;
	
	/// <summary>
	/// Read from PlayerPrefs in Start. Only the value 1 counts as on.
	/// </summary>
	private int isSeOn;
	private int isBgmOn;
	
	public void replay(){
	Application.LoadLevel(Application.loadedLevel);
	}
	
	public void nextChapter(string wa){
	Application.LoadLevel(wa);
	}
	

	
	/// <summary>
	/// Reuses a scene object named LoadScreen if there is one; otherwise it creates one with a
	/// LoadScreenMgr. Either way it loads screenName while LoadingGroup is showing.
	/// </summary>
	public void changeScreen(string screenName){
	LoadingGroup.SetActive(true);
		 GameObject loadScreen = GameObject.Find("LoadScreen");
		 
		 if (loadScreen != null){
		 
		 	Debug.Log("load");

		loadScreen.GetComponent<LoadScreenMgr>().LoadSceen(screenName);
		
		}else{
			loadScreen = new GameObject("LoadScreen");
			loadScreen.AddComponent<LoadScreenMgr>();
			loadScreen.GetComponent<LoadScreenMgr>().LoadSceen(screenName);
		}
	}
	
	
	/// <summary>
	/// Dispatches engine commands by name. StartCountTime runs as a coroutine so the countdown can
	/// span frames, and unknown names are only logged.
	/// </summary>
	void OnDoCommand(AdvCommandSendMessage command)
	{
		switch (command.Name)
		{
		case "ShowQuestion":
			ShowQuestion(command);break;
		case "HideQuestion":
			HideQuestion(command);break;
		case "StartCountTime":
			StartCoroutine(StartCountTime(command));
			break;
		case "EndCountTime":
			EndCountTime(command);
			break;
		case "LoadAutoSave":
			LoadAutoSave();
			break;
		case "ShowLoadButton":
			ShowLoadButton();
			break;
		case "DeleteData":
			DeleteQSave();
			break;
		default:
			Debug.Log ("Unknown Message:" + command.Name);
			break;
		}
	}
	
	/// <summary>
	/// Releases every command at once, so the engine never waits on this object.
	/// </summary>
	void OnWait(AdvCommandSendMessage command) {
		switch (command.Name) {
				default:
				command.IsWait = false;
				break;
		}
	}


	void ShowQuestion(AdvCommandSendMessage command)
	{
		QuestionGroup.GetComponent<RectTransform>().localPosition = QuestionTweens[0].from;
		QuestionGroup.SetActive(true);
		
		if(isSeOn==1)
			audio.PlayOneShot(selectionHappen);
	}

	/// <summary>
	/// Ends a question by clearing both timers and the alert and hiding both panels. It then asks
	/// the main game to quick-save and stores the score, for example under savedScore11 when waNo
	/// is 11.
	/// </summary>
	void HideQuestion(AdvCommandSendMessage command)
	{
		timer = 0;
		timerDec = 0;
		
		turnOffAlert();
		
		QuestionGroup.SetActive(false);
		TimeGroup.SetActive(false);
		mainGame.OnTapQSave();
		
		PlayerPrefs.SetInt("savedScore" + waNo,score);
		
		Debug.Log ("Hide Question:");
	}
	
	private bool isAlert = false;
	
	void turnOffAlert(){
		isAlert = false;
		AlertBorder.SetActive(false);
	}
	

	public void ShowLoadButton(){
		Debug.Log("show L");
		ContinueGroup.SetActive(true);
		LoadingGroup.SetActive(false);
	}
	
	/// <summary>
	/// Removes the quick-save and both keys for this chapter, so a later LoadAutoSave falls back to
	/// question 1 and score 0.
	/// </summary>
	public void DeleteQSave(){
		Debug.Log("delete saved data");
		mainGame.OnTapDeleteSavedData();

		Debug.Log(waNo);
		PlayerPrefs.DeleteKey("savedScore" + waNo);
		PlayerPrefs.DeleteKey("nowQuesNo" + waNo);
	}
	
	/// <summary>
	/// Restores quesNo and score before asking the main game to quick-load. Missing keys give
	/// question 1 and score 0.
	/// </summary>
	public void LoadAutoSave(){
	
		ContinueGroup.SetActive(false);
	
		quesNo = PlayerPrefs.GetInt("nowQuesNo" + waNo,1);
		score = PlayerPrefs.GetInt("savedScore" + waNo,0);
		
		mainGame.OnTapQLoad();

				Debug.Log("Load autoSave");
			
	}

	void OnGUI()
	{
	}
	
	
	
/// <summary>
/// Suffix for the saved keys and the selector for the time-out picture.
/// </summary>
public  int waNo = 11;

	// Use this for initialization
	void Start ()
	{
		QuestionTweens = QuestionGroup.GetComponents<uTools.uTweenPosition>();
		// A stored 0 (female) shows imageGirl and anything else shows imageBoy.
		int isMale = PlayerPrefs.GetInt("isMale",0);
		

		if (isMale == 0 ) {
			queryChan.sprite = imageGirl;
		}else {
			queryChan.sprite = imageBoy;
		}
		
		quesNo = 1;
		
		// The SE setting also controls voice and ambience volume.
		isSeOn = PlayerPrefs.GetInt("isSeOn",1);
		isBgmOn = PlayerPrefs.GetInt("isBgmOn",1);
		
			if (isSeOn == 1  ) {
				soundControl.SeVolume = 1f;
				soundControl.VoiceVolume = 1f;
				soundControl.AmbienceVolume = 1f;
			} else {
				soundControl.SeVolume = 0;
				soundControl.VoiceVolume = 0;
				soundControl.AmbienceVolume = 0;
			}
			
			if (isBgmOn == 1) {
				soundControl.BgmVolume = 1f;
			}else {
				soundControl.BgmVolume = 0f;
			}
			
			// DefaultVolume is 0 only when both settings are off.
			if (isSeOn == 0 && isBgmOn == 0){
			
				soundControl.DefaultVolume = 0;
			
			}else {
				soundControl.DefaultVolume = 1;
			}
	}

	
	 public void PlaySoundTouchAns(){
	 	if(isSeOn==1)
			audio.PlayOneShot(selectionTouch);
	 }
	 
	 public void PlaySoundConfirmAns(){
	 	if(isSeOn==1)
			audio.PlayOneShot(selectionConfirm);
	 }
	 
	 public Sprite[] S;
	 
	 public Image M0;
	 public Image M1;
	 
	 public Image S0;
	 public Image S1;
	 
	 /// <summary>
	 /// Takes the start time from Arg2, or 10 seconds if Arg2 cannot be parsed. It then ticks once
	 /// per second until timer drops below 0 or isCountdown is cleared.
	 /// </summary>
	 IEnumerator StartCountTime(AdvCommandSendMessage command)
	 {
		isCountdown = true;
		TimeGroup.SetActive(true);
	 
		 try
		 {
		 	timer = float.Parse (command.Arg2);
		 }
		 catch (Exception)
		 {
		 	timer = 10;
		 	Debug.LogError("argument wrong fomat, default 10s");
		 }
		 
		if (TextTimer != null)
		{

		 	while (timer >= 0 && isCountdown)
		 	{
		 		// At zero the score is reset, both panels are hidden and the time-out picture for
		 		// this chapter is shown. A waNo that is not listed keeps the current picture. One
		 		// more tick then draws 00:00 and the loop ends at -1.
		 		if (timer == 0) {
		 			Debug.Log ("go to bad ending");
		 			score = 0;		 			
		 			QuestionGroup.SetActive(false);
					TimeGroup.SetActive(false);
		 			timeOut.SetActive(true);		 			
		 			switch(waNo){
		 			case 11:
		 				timeOut.GetComponent<Image>().sprite = timeoutSho;
		 				break;
		 			case 12:
		 				timeOut.GetComponent<Image>().sprite = timeoutSho;
		 				break;
		 			case 21:
		 				timeOut.GetComponent<Image>().sprite = timeoutKarin;
		 				break;
		 			case 22:
		 				timeOut.GetComponent<Image>().sprite = timeoutTaku;
		 				break;
		 			case 31:
		 				timeOut.GetComponent<Image>().sprite = timeoutSho;
		 				break;	 				
		 			}
		 		}
		 		// Sixty is drawn as one minute and zero seconds. Every other value is drawn as
		 		// 00:ss.
		 		if (timer == 60) {
		 			
		 			TextTimer.text = "01:00";
		 			M0.sprite = S[0];
		 			M1.sprite = S[1];	
		 			S0.sprite = S[0];
		 			S1.sprite = S[0];
		 			
		 			yield return new WaitForSeconds(1f);
		 			timer -= 1;		 			
		 		}else {
	 			
		 			TextTimer.text = timer < 10  ?  "00:0" + timer.ToString()  : "00:" + timer.ToString();
		 			// The value is round-tripped through a string, so it must still be whole.
		 			// Example: timer 37 gives S0 = S[3] and S1 = S[7], while timer 4 gives S[0]
		 			// and S[4].
		 			int timerInt = int.Parse(timer.ToString());
		 			M0.sprite = S[0];
		 			M1.sprite = S[0];	
		 			S0.sprite = timer < 10 ? S[0] :  S[timerInt / 10];
		 			S1.sprite = timer < 10 ? S[timerInt] : S[timerInt % 10];
		 			
		 			yield return new WaitForSeconds(1f);
		 			timer -= 1;
		 		}

		 		// When the count reaches 5, the alert starts once. Any value above 5 clears the
		 		// flag and stops a running alert.
		 		if (timer == 5 && !isAlert && isCountdown){
		 			isAlert = true;
		 			alertCoroutine = StartAlert();
		 			StartCoroutine(alertCoroutine);
		 		}else if (timer > 5){
		 			isAlert = false;
		 			if(alertCoroutine!=null)
		 				StopCoroutine(alertCoroutine);
		 		}
		 	}
		 }

	}
	 IEnumerator alertCoroutine;
	 
	 public GameObject AlertBorder;
	 
	 /// <summary>
	 /// Waits until timer is 5 or less, then fades the four border images in red for about four
	 /// seconds. Opacity is |cos((timerDec + 0.5)π)| / 2, so it pulses once per unit of timerDec.
	 /// For example, timerDec 4.5 gives |cos 5π| / 2 = 0.5, while whole values give 0.
	 /// </summary>
	 IEnumerator StartAlert(){
	 
	 	while (5f < timer){
			yield return new WaitForSeconds(0.2f);
		}
	 	AlertBorder.SetActive(true);
	 	timerDec = timer;
	 	
	 	while (1 < timerDec){
	 		timerDec -= 0.1f;
	 		float opacity = Mathf.Cos( (timerDec + 0.5f) * Mathf.PI) * 0.5f;
	 		opacity = opacity < 0? -opacity : opacity;
	 		
	 		GameObject.Find("ImageLeft").GetComponent<Image>().color 	= new Color(1,0,0,opacity);
	 		GameObject.Find("ImageRight").GetComponent<Image>().color 	= new Color(1,0,0,opacity);
	 		GameObject.Find("ImageTop").GetComponent<Image>().color 	= new Color(1,0,0,opacity);
	 		GameObject.Find("ImageBottom").GetComponent<Image>().color 	= new Color(1,0,0,opacity);
	 		
	 		yield return new WaitForSeconds(0.1f);
	 	}
	 	AlertBorder.SetActive(false);
	 }
	 
	 public int score; 
	 
	 /// <summary>
	 /// Stops the countdown and adds Arg2 as points. If Arg2 cannot be parsed, the fallback of 10
	 /// is added; if Arg2 is null, nothing is added. A total of 0 resets the saved question number
	 /// to 1.
	 /// </summary>
	 void EndCountTime(AdvCommandSendMessage command)
	 {
		 isCountdown = false;
		 int point;
		try
		{
			point = int.Parse(command.Arg2);
		}
		catch (Exception)
		{
		 	point = 10;
		 	Debug.LogError("argument wrong fomat");
		}
		
		if (command.Arg2 != null ) 
		{
			score += point;
		}
		
		if ( score == 0) {
				quesNo = 1;
				PlayerPrefs.SetInt("nowQuesNo" + waNo, quesNo);
			}
		Debug.Log("EndCountTime Score: " + score);
	 }
	 
	 /// <summary>
	 /// Static, so the value survives the scene loads done by replay and nextChapter.
	 /// </summary>
	 public static int quesNo = 1;
	 private static Dictionary<string, int> scDic;
	 		  
	 private static Dictionary<string,int> busyDic;

	// Update is called once per frame
	void Update() {
		
	}
}
