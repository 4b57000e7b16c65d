/*
 * Builds the results screen from the scores and answer counts that PlayerPrefs holds for five
 * chapters (keys "score11" to "score31" and "goodAns11" to "goodAns31", all defaulting to 0).
 * Start calls refreshResult, which loads every value into fields, then lets each setResult method
 * lay out its own panel and setresultIcon pick an overall icon from the average. Panels and icon
 * share one banding: 270 and above is the happy ending, 140 to 269 the middle ending, below 140
 * the bad ending, and a panel score of 0 means no result.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultMgr : MonoBehaviour {
	/// <summary>
	/// Each panel needs direct children named "end" (with an Image), "Ans", "A", "B", "C" and "D",
	/// looked up by FindChild on every refresh.
	/// </summary>
	public GameObject result11;
	public GameObject result12;
	public GameObject result21;
	public GameObject result22;
	public GameObject result31;
	/// <summary>
	/// Chapter scores, banded at 270 and 140; 0 marks a chapter with no result.
	/// </summary>
	int wa11Score;
	int wa12Score;
	int wa21Score;
	int wa22Score;
	int wa31Score;
	/// <summary>
	/// Answer counts; only 3, 2 and 1 get their own marker, and any other value uses D.
	/// </summary>
	int wa11Ans;
	int wa12Ans;
	int wa21Ans;
	int wa22Ans;
	int wa31Ans;
	/// <summary>
	/// Integer mean of the five scores, set only in setresultIcon.
	/// </summary>
	int avgScore;

	/// <summary>
	/// Ending badges shown on each panel's "end" image, in band order high, middle, low.
	/// </summary>
	public Sprite Hending;
	public Sprite HHending;
	public Sprite Bending;

	public Image resultIcon;

	/// <summary>
	/// Overall icons, one per gender and band.
	/// </summary>
	public Sprite resultIconMaleHappy;
	public Sprite resultIconMaleHH;
	public Sprite resultIconMaleBad;
	public Sprite resultIconFemaleHappy;
	public Sprite resultIconFemaleHH;
	public Sprite resultIconFemaleBad;

	// Use this for initialization
	void Start () {
		refreshResult ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void setresultIcon(){
		// Integer division over all five scores, so chapters at 0 pull the mean down: 300, 300, 0,
		// 0, 0 gives 600 / 5 = 120, the bad icon.
		avgScore = (wa11Score + wa12Score + wa21Score + wa22Score + wa31Score) / 5;
		// An absent key counts as female here.
		int isMale=PlayerPrefs.GetInt("isMale",0);
		if (isMale == 0) {
			// Example: 300, 280, 270, 200, 150 sum to 1200, mean 240, so the middle icon.
			if(avgScore>=270){
				resultIcon.sprite=resultIconFemaleHappy;
			}else if(avgScore>=140){
				resultIcon.sprite=resultIconFemaleHH;
			}else{
				resultIcon.sprite=resultIconFemaleBad;
			}
		} else {
			if(avgScore>=270){
				resultIcon.sprite=resultIconMaleHappy;
			}else if(avgScore>=140){
				resultIcon.sprite=resultIconMaleHH;
			}else{
				resultIcon.sprite=resultIconMaleBad;
			}
		}
	}

	/// <summary>
	/// Can be called again after the prefs change to redraw the whole screen; the values must load
	/// before the setResult calls and setresultIcon, which read the fields.
	/// </summary>
	public void refreshResult(){
		wa11Score = PlayerPrefs.GetInt("score11",0);
		wa12Score = PlayerPrefs.GetInt("score12",0);
		wa21Score = PlayerPrefs.GetInt("score21",0);
		wa22Score = PlayerPrefs.GetInt("score22",0);
		wa31Score = PlayerPrefs.GetInt("score31",0);
		wa11Ans = PlayerPrefs.GetInt("goodAns11",0);
		wa12Ans = PlayerPrefs.GetInt("goodAns12",0);
		wa21Ans = PlayerPrefs.GetInt("goodAns21",0);
		wa22Ans = PlayerPrefs.GetInt("goodAns22",0);
		wa31Ans = PlayerPrefs.GetInt("goodAns31",0);
		setResult11 ();
		setResult12 ();
		setResult21 ();
		setResult22 ();
		setResult31 ();
		setresultIcon ();
	}
	private void setResult11(){
		Debug.Log ("wa11Score = " + wa11Score);
		Debug.Log ("wa11Ans = " + wa11Ans);
		// Score 0 hides both the badge and the answer marker.
		if(wa11Score==0){
			result11.transform.FindChild("end").gameObject.SetActive(false);
			result11.transform.FindChild("Ans").gameObject.SetActive(false);
		}else{
			result11.transform.FindChild("end").gameObject.SetActive(true);
			// Only the top band shows the answer marker.
			if(wa11Score>=270){
				result11.transform.FindChild("end").GetComponent<Image>().sprite=this.Hending;
				result11.transform.FindChild("Ans").gameObject.SetActive(true);
				// "Ans" and the A to D markers are siblings, so copying localPosition lays the
				// marker exactly over A for 3, B for 2, C for 1 and D otherwise; e.g. wa11Ans 2
				// puts it on B.
				if(wa11Ans==3){
					result11.transform.FindChild("Ans").transform.localPosition=result11.transform.FindChild("A").transform.localPosition;
				}else if(wa11Ans==2){
					result11.transform.FindChild("Ans").transform.localPosition=result11.transform.FindChild("B").transform.localPosition;
				}else if(wa11Ans==1){
					result11.transform.FindChild("Ans").transform.localPosition=result11.transform.FindChild("C").transform.localPosition;
				}else{
					result11.transform.FindChild("Ans").transform.localPosition=result11.transform.FindChild("D").transform.localPosition;
				}
			}else if(wa11Score>=140){
				result11.transform.FindChild("end").GetComponent<Image>().sprite=this.HHending;
				result11.transform.FindChild("Ans").gameObject.SetActive(false);
			}else{
				result11.transform.FindChild("end").GetComponent<Image>().sprite=this.Bending;
				result11.transform.FindChild("Ans").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Same layout as setResult11, applied to result12 with wa12Score and wa12Ans.
	/// </summary>
	private void setResult12(){
		Debug.Log ("wa12Score = " + wa12Score);
		Debug.Log ("wa12Ans = " + wa12Ans);
		if(wa12Score==0){
			result12.transform.FindChild("end").gameObject.SetActive(false);
			result12.transform.FindChild("Ans").gameObject.SetActive(false);
		}else{
			result12.transform.FindChild("end").gameObject.SetActive(true);
			if(wa12Score>=270){
				result12.transform.FindChild("end").GetComponent<Image>().sprite=this.Hending;
				result12.transform.FindChild("Ans").gameObject.SetActive(true);
				// E.g. wa12Ans 3 places the marker on A; 0 or 4 fall through to D.
				if(wa12Ans==3){
					result12.transform.FindChild("Ans").transform.localPosition=result12.transform.FindChild("A").transform.localPosition;
				}else if(wa12Ans==2){
					result12.transform.FindChild("Ans").transform.localPosition=result12.transform.FindChild("B").transform.localPosition;
				}else if(wa12Ans==1){
					result12.transform.FindChild("Ans").transform.localPosition=result12.transform.FindChild("C").transform.localPosition;
				}else{
					result12.transform.FindChild("Ans").transform.localPosition=result12.transform.FindChild("D").transform.localPosition;
				}
			}else if(wa12Score>=140){
				result12.transform.FindChild("end").GetComponent<Image>().sprite=this.HHending;
				result12.transform.FindChild("Ans").gameObject.SetActive(false);
			}else{
				result12.transform.FindChild("end").GetComponent<Image>().sprite=this.Bending;
				result12.transform.FindChild("Ans").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Same layout for result21.
	/// </summary>
	private void setResult21(){
		Debug.Log ("wa21Score = " + wa21Score);
		Debug.Log ("wa21Ans = " + wa21Ans);
		if(wa21Score==0){
			result21.transform.FindChild("end").gameObject.SetActive(false);
			result21.transform.FindChild("Ans").gameObject.SetActive(false);
		}else{
			result21.transform.FindChild("end").gameObject.SetActive(true);
			// A score of exactly 270 counts as the top band; 269 goes to the middle one.
			if(wa21Score>=270){
				result21.transform.FindChild("end").GetComponent<Image>().sprite=this.Hending;
				result21.transform.FindChild("Ans").gameObject.SetActive(true);
				if(wa21Ans==3){
					result21.transform.FindChild("Ans").transform.localPosition=result21.transform.FindChild("A").transform.localPosition;
				}else if(wa21Ans==2){
					result21.transform.FindChild("Ans").transform.localPosition=result21.transform.FindChild("B").transform.localPosition;
				}else if(wa21Ans==1){
					result21.transform.FindChild("Ans").transform.localPosition=result21.transform.FindChild("C").transform.localPosition;
				}else{
					result21.transform.FindChild("Ans").transform.localPosition=result21.transform.FindChild("D").transform.localPosition;
				}
			}else if(wa21Score>=140){
				result21.transform.FindChild("end").GetComponent<Image>().sprite=this.HHending;
				result21.transform.FindChild("Ans").gameObject.SetActive(false);
			}else{
				result21.transform.FindChild("end").GetComponent<Image>().sprite=this.Bending;
				result21.transform.FindChild("Ans").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Same layout for result22.
	/// </summary>
	private void setResult22(){
		Debug.Log ("wa22Score = " + wa22Score);
		Debug.Log ("wa22Ans = " + wa22Ans);
		// A chapter never stored reads 0 and stays blank.
		if(wa22Score==0){
			result22.transform.FindChild("end").gameObject.SetActive(false);
			result22.transform.FindChild("Ans").gameObject.SetActive(false);
		}else{
			result22.transform.FindChild("end").gameObject.SetActive(true);
			if(wa22Score>=270){
				result22.transform.FindChild("end").GetComponent<Image>().sprite=this.Hending;
				result22.transform.FindChild("Ans").gameObject.SetActive(true);
				if(wa22Ans==3){
					result22.transform.FindChild("Ans").transform.localPosition=result22.transform.FindChild("A").transform.localPosition;
				}else if(wa22Ans==2){
					result22.transform.FindChild("Ans").transform.localPosition=result22.transform.FindChild("B").transform.localPosition;
				}else if(wa22Ans==1){
					result22.transform.FindChild("Ans").transform.localPosition=result22.transform.FindChild("C").transform.localPosition;
				}else{
					result22.transform.FindChild("Ans").transform.localPosition=result22.transform.FindChild("D").transform.localPosition;
				}
			}else if(wa22Score>=140){
				result22.transform.FindChild("end").GetComponent<Image>().sprite=this.HHending;
				result22.transform.FindChild("Ans").gameObject.SetActive(false);
			}else{
				result22.transform.FindChild("end").GetComponent<Image>().sprite=this.Bending;
				result22.transform.FindChild("Ans").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Last panel, result31; setresultIcon runs right after it.
	/// </summary>
	private void setResult31(){
		Debug.Log ("wa31Score = " + wa31Score);
		Debug.Log ("wa31Ans = " + wa31Ans);
		if(wa31Score==0){
			result31.transform.FindChild("end").gameObject.SetActive(false);
			result31.transform.FindChild("Ans").gameObject.SetActive(false);
		}else{
			result31.transform.FindChild("end").gameObject.SetActive(true);
			if(wa31Score>=270){
				result31.transform.FindChild("end").GetComponent<Image>().sprite=this.Hending;
				result31.transform.FindChild("Ans").gameObject.SetActive(true);
				if(wa31Ans==3){
					result31.transform.FindChild("Ans").transform.localPosition=result31.transform.FindChild("A").transform.localPosition;
				}else if(wa31Ans==2){
					result31.transform.FindChild("Ans").transform.localPosition=result31.transform.FindChild("B").transform.localPosition;
				}else if(wa31Ans==1){
					result31.transform.FindChild("Ans").transform.localPosition=result31.transform.FindChild("C").transform.localPosition;
				}else{
					// Any count outside 1 to 3, e.g. 5, lands on D.
					result31.transform.FindChild("Ans").transform.localPosition=result31.transform.FindChild("D").transform.localPosition;
				}
			}else if(wa31Score>=140){
				result31.transform.FindChild("end").GetComponent<Image>().sprite=this.HHending;
				result31.transform.FindChild("Ans").gameObject.SetActive(false);
			}else{
				result31.transform.FindChild("end").GetComponent<Image>().sprite=this.Bending;
				result31.transform.FindChild("Ans").gameObject.SetActive(false);
			}
		}
	}
}
