/*
 * Result screen: dims all three ending images, then brightens the one that matches StoryMgr.score.
 * It shows the lookback button for Happy and the home button otherwise. It then keeps the best
 * score for each waNo in PlayerPrefs under "score" plus waNo.
 */
using UnityEngine;
using Utage;
using UnityEngine.UI;

/// <summary>
/// エンディングシーンの最初の分岐
/// </summary>
public class UtageUguiResultPQ : UguiView
{
    public UtageUguiEndingPQ ending;

    public GameObject gotoHomeButton;

    public GameObject lookbackButton;

    public Image HappyEnd;

    public Image NormalEnd;

    public Image BadEnd;

    public StoryMgr storyMgr;

    public enum endingTypes
    {
        Happy,
        HH,
        Bad
    };

    public endingTypes endType;
    
    private int goodAns;
    
	// Use this for initialization
	void Start () {

        gotoHomeButton.SetActive(false);
        lookbackButton.SetActive(false);

        // Grey at half alpha marks the endings that were not reached.
        HappyEnd.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        NormalEnd.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        BadEnd.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

 	    // Example: a score of 270 lights HappyEnd and the lookback button, and a score of 150
 	    // lights NormalEnd and the home button.
 	    if(storyMgr.score >= 270)
        {
            endType = endingTypes.Happy;
            HappyEnd.color = new Color(1f, 1f, 1f, 1f);
            lookbackButton.SetActive(true);
        }
        else if(storyMgr.score >= 140){
            endType = endingTypes.HH;
            NormalEnd.color = new Color(1f, 1f, 1f, 1f);
            gotoHomeButton.SetActive(true);
        }
        else
        {
            endType = endingTypes.Bad;
            BadEnd.color = new Color(1f, 1f, 1f, 1f);
            gotoHomeButton.SetActive(true);
        }
        //最高得点数の更新
        int oldScore = PlayerPrefs.GetInt("score" + storyMgr.waNo,0);
        // Only a strictly higher score is written; a missing key reads as 0.
        if(storyMgr.score > oldScore)
        {
            PlayerPrefs.SetInt("score" + storyMgr.waNo,storyMgr.score);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
