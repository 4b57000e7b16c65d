/*
 * Runs the character-creation screen. The gender buttons call setGender, which records the choice
 * and starts a card flip of CharaImageSelecting; Update plays the flip frame by frame and swaps
 * the sprite while the card is edge-on. setInputedCharaInfor then copies the typed name, the
 * gender icons and the chosen sprite onto the confirmation view. It also stores the gender in
 * PlayerPrefs under "isMale" (1 male, 0 female), which other scenes read.
 */
using UnityEngine;
using UnityEngine.UI;
public class CreateCharacterMgr : MonoBehaviour {

	public Sprite male;
	public Sprite female;
	public Sprite maledefault;
	public Sprite femaledefault;
	public Sprite maleChara;
	public Sprite femaleChara;
	public InputField inputName;
	public Text inputedName;
	public Transform genderIcon;
	public Image CharaImageSelecting;
	public Image CharaImageSelected;
	public GameObject oplwfboy;
	public GameObject oplwfgirl;
	public Button buttonMale;
	public Button buttonFemale;
	/// <summary>
	/// Starts true, matching Start's highlight of the male button.
	/// </summary>
	public bool isMale = true;
	/// <summary>
	/// Set by setGender and cleared by Update when the flip finishes; both gender buttons stay
	/// disabled for the whole flip.
	/// </summary>
	private bool isChangeGender = false;
	void Start () {
		buttonMale.image.color = new Color(1,1,1);
		buttonFemale.image.color = new Color(0.5f,0.5f,0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if (isChangeGender) {
			buttonMale.interactable=false;
			buttonFemale.interactable=false;
			// Flip trace: from 0 the image turns 5 degrees per frame (0, 5, ... 90). At 90 the
			// else branch jumps to 270 and swaps the sprite, then 3 degrees per frame carry it
			// past 350 (e.g. 351), where it snaps back to 0.
			if(CharaImageSelecting.transform.eulerAngles.y < 90){
				CharaImageSelecting.transform.Rotate(-Vector3.down * 5.0f);
			}else if(CharaImageSelecting.transform.eulerAngles.y >= 270){
				CharaImageSelecting.transform.Rotate(-Vector3.down * 3.0f);
				if(CharaImageSelecting.transform.eulerAngles.y >= 350){
					CharaImageSelecting.transform.eulerAngles = new Vector3(0,0,0);
					isChangeGender = false;
					buttonMale.interactable=true;
					buttonFemale.interactable=true;
				}
			}else{
				CharaImageSelecting.transform.eulerAngles = new Vector3(0,270,0);
				CharaImageSelecting.sprite = isMale? maleChara:femaleChara;
			}
		}
	}
	public void setGender(bool gender){
		// Only a real change starts a flip; the button tint below is applied on every call.
		if (gender!=isMale) {
			isMale = gender;
			isChangeGender=true;

		}
		if (gender) {
			buttonMale.image.color = new Color(1,1,1);
			buttonFemale.image.color = new Color(0.5f,0.5f,0.5f);
		} else {
			buttonMale.image.color = new Color(0.5f,0.5f,0.5f);
			buttonFemale.image.color = new Color(1,1,1);
		}
	}

	public void setInputedCharaInfor(){

		// A null text becomes an empty string.
		inputedName.text = (inputName.text == null||string.Empty.Equals(inputName.text))? string.Empty:inputName.text;
		if (isMale) {
			genderIcon.FindChild("Image_Man").gameObject.GetComponent<Image>().sprite=male;
			genderIcon.FindChild("Image_Lady").gameObject.GetComponent<Image>().sprite=femaledefault;
			genderIcon.FindChild("Image_Man").gameObject.GetComponent<Image>().color = new Color(1,1,1);
			genderIcon.FindChild("Image_Lady").gameObject.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f);
		} else {
			genderIcon.FindChild("Image_Lady").gameObject.GetComponent<Image>().sprite=female;
			genderIcon.FindChild("Image_Man").gameObject.GetComponent<Image>().sprite=maledefault;
			genderIcon.FindChild("Image_Lady").gameObject.GetComponent<Image>().color = new Color(1,1,1);
			genderIcon.FindChild("Image_Man").gameObject.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f);
		}
		// Copies whatever sprite the flip last set, so this should run after the flip has passed
		// its swap point.
		CharaImageSelected.sprite=CharaImageSelecting.sprite;
		// GameMgr.LoadLevel and ResultMgr read this key.
		if(isMale){
			PlayerPrefs.SetInt("isMale",1);
		}else{
			PlayerPrefs.SetInt("isMale",0);
		}
	}

	public void confirmCharaInfo(){
	}
}
