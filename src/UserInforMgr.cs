/*
 * Runs the title and character-creation flow. Awake counts launches with Easy Save (ES2).
 * TouchStart opens character creation or the home screen, depending on whether a player name is
 * stored. confirmCreateUser saves the name and gender and shows the matching opening object. Sound
 * flags are read from PlayerPrefs in Awake and decide whether the click and opening sounds play.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class UserInforMgr : MonoBehaviour
{
	public GameObject btnSkip;
	public GameObject TitleScreen;
	public GameObject HomeScreen;
	public GameObject CharaCreateScreen;
	
	public CreateCharacterMgr CharaMgr;
	
	public AudioClip opBoyclip;	
	public AudioClip opGirlclip;
	public AudioClip onClickclip;
	 
	public GameObject opGirl;
	public GameObject opBoy;
		
	/// <summary>
	/// Easy Save keys; DeleteDefaultFolder removes all three.
	/// </summary>
	public static string PlayedTimeKey = "PlayedTime";
	public static string playerNameKey = "playerName";
	
	public string playerName{ get; set;}
	public static string isMaleKey = "isMale";
	
	public bool isMale{ get; set;}
	
	public Button confirmBtn;
	/// <summary>
	/// Stays true on the very first launch, when no counter exists yet.
	/// </summary>
	public bool isFirstTimePlay = true;
	
	private bool isSeOn = true;
	private bool isBgmOn = true;
	
	//ファイル操作用情報
	void Awake()
	{
	
		int countPlayed;
		if(ES2.Exists(PlayedTimeKey)){
			countPlayed =  ES2.Load<int>(PlayedTimeKey);
			// The counter is saved as 1 on first launch, so a stored count means the game has
			// been played before.
			isFirstTimePlay = countPlayed <= 0;
			// Example: a stored 3 becomes 4 on this launch.
			countPlayed++;
			ES2.Save<int>(countPlayed,PlayedTimeKey);
		}else{
			ES2.Save<int>(1,PlayedTimeKey);
		}
		
		isMale = true;
		// These locals hide the fields of the same names. The fields are set from them below, with
		// 1 meaning on.
		int isSeOn = PlayerPrefs.GetInt("isSeOn",1);
		int isBgmOn = PlayerPrefs.GetInt("isBgmOn",1);
			
			if (isSeOn == 1){
				this.isSeOn = true;
			}else{
				this.isSeOn = false;
			}
			
			if (isBgmOn == 1) {
				this.isBgmOn = true;
			}else {
				this.isBgmOn = false;
			}
		
	}
	// Use this for initialization	
	void Start ()
	{
			
		
	}
	
	public void TouchStart(){
	
	Debug.Log("isFirstTimePlay: " + isFirstTimePlay );
	
		TitleScreen.SetActive(false);
	
		// A stored name marks a returning player. Gender is loaded along with it, stored as 0 or
		// 1.
		if (!ES2.Exists(playerNameKey)){
			CharaCreateScreen.SetActive(true);
		}else{
			HomeScreen.SetActive(true);
			playerName = ES2.Load<string>(playerNameKey);
			isMale =  ES2.Load<int>(isMaleKey) != 0;
		}
	}

	public void confirmCreateUser(){
	
		//save Data
		playerName = CharaMgr.inputedName.text;
		isMale = CharaMgr.isMale;

		ES2.Save<string>(CharaMgr.inputedName.text,playerNameKey);
		ES2.Save<int>(isMale? 1 : 0,isMaleKey);

		// The four checks reduce to two outcomes: show the opening for the chosen gender, and also
		// raise MovieDownloadController.flag when startFlag is set.
		if (isMale &&  !MovieDownloadController.startFlag){
			opBoy.SetActive(true);
		}

		if (!isMale &&  !MovieDownloadController.startFlag){
			opGirl.SetActive(true);
		}
		
		if (isMale && MovieDownloadController.startFlag){
			opBoy.SetActive(true);
			MovieDownloadController.flag = true;
		}
		
		if (!isMale && MovieDownloadController.startFlag){
			opGirl.SetActive(true);
			MovieDownloadController.flag = true;
		}
	}
	

	
	public void CheckInputName(){	
	
		// Rejects names that contain a private-use-area character or an ASCII space, and allows a
		// length of 1 to 9 UTF-16 units. For example, "abc de" fails because of the space.
		string rx = @"[\uE000-\uF8FF]";
		string checkSpace = @" ";
		
	

		if ( !Regex.IsMatch(CharaMgr.inputName.text, rx) 
			&& !Regex.IsMatch(CharaMgr.inputName.text, checkSpace)
			&& CharaMgr.inputName.text.Length > 0
			&& CharaMgr.inputName.text.Length <= 9){
		
			confirmBtn.interactable = true;
		
		}
		else {
			confirmBtn.interactable = false;
		}
	
	}

	/// <summary>
	/// Locks the confirm button for 0.8 seconds after a gender change. If the button is already
	/// off, nothing happens.
	/// </summary>
	public void changingGender(){
		if (!confirmBtn.interactable) return;
		confirmBtn.interactable = false;
		StartCoroutine(waitingForChanging());
		}
		
	IEnumerator waitingForChanging(){
		yield return new WaitForSeconds(0.8f);
		confirmBtn.interactable = true;
	}

	public  void playOpeningBGM(){
		StartCoroutine(PlayOpeningBGMEnum());
	}
	
	IEnumerator PlayOpeningBGMEnum(){
		// Yields once before playing. It uses the gender set by confirmCreateUser or TouchStart.
		yield return new WaitForSeconds(0);
		if(isMale){
				if (isBgmOn)
				audio.PlayOneShot(opBoyclip);
		}else{
				if (isBgmOn)
				audio.PlayOneShot(opGirlclip);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnGUI(){
	}
	
	/// <summary>
	/// Deletes the saved player data.
	/// </summary>
	public void DeleteDefaultFolder(){
		// Clears the Easy Save keys and every PlayerPrefs entry, including the sound settings and
		// the per-chapter saves.
		ES2.Delete(PlayedTimeKey);
		ES2.Delete(playerNameKey);
		ES2.Delete(isMaleKey);
		PlayerPrefs.DeleteAll();
	}

	public bool IsSeOn {
		get {
			return this.isSeOn;
		}
		set {
			isSeOn = value;
		}
	}
	
	/// <summary>
	/// Changes only the in-memory flag; nothing is written to PlayerPrefs.
	/// </summary>
	public void TurnOffSound(){
		this.isSeOn = false;
	}

	public void TurnOnSound(){
		this.isSeOn = true;
	}
	
	public void PlaySoundOnClick(){
	if (isSeOn)
		audio.PlayOneShot(onClickclip);
	}
	
}
