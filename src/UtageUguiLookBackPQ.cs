using UnityEngine;
using Utage;
using UnityEngine.UI;

/// <summary>
/// エンディングシーンでの振返り表示
/// </summary>

public class UtageUguiLookBackPQ : UguiView
{
    public UtageUguiEndingPQ ending;

    public Text feedbackText;

    public ConfirmQuesList confirmText;

    public StoryMgr storyMgr;

	// Use this for initialization
	void Start () {
        confirmText = new ConfirmQuesList();
        // The feedback depends only on waNo, not on the score or the quiz answers.
        feedbackText.text = confirmText.GetFeedBack(storyMgr.waNo);

	}
	
	// Update is called once per frame
	void Update () {

	}
}
