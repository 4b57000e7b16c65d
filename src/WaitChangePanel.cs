/*
 * Counts down a timer text once per second. Separately, a coroutine waits timeRemain seconds,
 * optionally loads a scene, and one second later turns the listed panels off and on. OnEnable
 * resets the counter and the isChanging flag so the sequence can run again after the panel is
 * reactivated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LWF;

public class WaitChangePanel : MonoBehaviour {

	public int timeRemain;

	public GameObject OffPanel;
	public GameObject OnPanel;
	public Text TimerText;

	public GameObject[] OffPanelList;
	public GameObject[] OnPanelList;
	
	public string loadScene;

	private string linkage_name = "character";
	private List<Movie> attached_movies = new List<Movie>();
	private float OneSec;
	private int timeCountDown;
	private bool isChanging;
	// Use this for initialization
	void Start () {
		if(TimerText != null)
		{
			TimerText.text = timeRemain.ToString() + " seconds remaining";
			timeCountDown = timeRemain;
		}
	}

	void OnEnable()
	{
		timeCountDown = timeRemain;
		isChanging = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (TimerText != null) 
		{
			OneSec += Time.deltaTime;
			if(OneSec >= 1)
			{
				// Setting OneSec to zero drops the leftover fraction, so each tick runs slightly
				// longer than a second; for example, 1.02 becomes 0.
				OneSec = 0;
				timeCountDown -= 1;
				TimerText.text = timeCountDown.ToString () + " seconds remaining...";
			}
		}

		// The coroutine starts on the first Update after enabling while the counter is not
		// negative. isChanging stops a second start.
		if (this.gameObject.activeSelf && timeCountDown >= 0 && !isChanging) 
		{
			isChanging = true;
			StartCoroutine (change ());
		}
		else if (timeRemain < 0)
			timeCountDown = timeRemain;
	}
	
	IEnumerator change()
	{
		// This waits the full timeRemain no matter what the displayed counter shows.
		yield return new	WaitForSeconds(timeRemain);

		if (!loadScene.Equals (string.Empty))
		{
			Application.LoadLevel(loadScene);
		}


		yield return new	WaitForSeconds(1);

		if (OffPanel != null)
		{
			OffPanel.SetActive(false);
		}

		if (OnPanel != null)
		{
			OnPanel.SetActive(true);
		}

		// Null or empty arrays skip the loop.
		if (OffPanelList != null && OffPanelList.Length > 0)
		{
			foreach (GameObject target in OffPanelList)
			{
				target.SetActive(false);
			}
		}

		if (OnPanelList != null && OnPanelList.Length > 0)
		{
			foreach (GameObject target in OnPanelList)
			{
				target.SetActive(true);
			}
		}
	}
}
