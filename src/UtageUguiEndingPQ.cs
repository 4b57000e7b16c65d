/*
 * Ending scene: StoryMgr.score picks an ending type. Happy asks three yes/no confirmation
 * questions from ConfirmQuesList for storyMgr.waNo, and the other types open the lookback view at
 * once. Each answer plays a good or bad sound and is counted. After the third answer, the best
 * count is kept in PlayerPrefs under "goodAns" plus waNo, and the lookback view opens. The
 * ansButtonActive flag blocks answers for one second after each tap while the buttons are dimmed.
 */
using UnityEngine;
using System;
using System.Collections;
using Utage;
using UnityEngine.UI;

public class UtageUguiEndingPQ : UguiView
{
    public UtageUguiLookBackPQ lookback;
    public GameObject confirmQuestion;
    public StoryMgr storyMgr;
    public GameObject loadingGroup;
    public AudioClip badAnswer;
    public AudioClip goodAnswer;
    private AudioSource audioSource;
    private int quesNo;
    public enum endingTypes
    {
        Happy,
        HH,
        Bad
    };
    public endingTypes endType;

    public Text quesText;

    public ConfirmQuesList confirmText;

    private int goodAns;

    private bool ansButtonActive = true;

	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();
        // Question numbers start at 1 and go up to 3.
        quesNo = 1;
        goodAns = 0;
        confirmText = new ConfirmQuesList();
        // The loading overlay is hidden again by showLoading after one second, while the setup
        // below runs.
        loadingGroup.SetActive(true);
        StartCoroutine(showLoading());
        // Example: a score of 300 gives Happy, 200 gives HH and 139 gives Bad. UtageUguiResultPQ
        // uses the same thresholds.
        if(storyMgr.score >= 270)
        {
            endType = endingTypes.Happy;
        }
        else if(storyMgr.score >= 140){
            endType = endingTypes.HH;
        }
        else
        {
            endType = endingTypes.Bad;
        }
        onTapEnding();
 	}

    IEnumerator showLoading()
    {
        yield return new WaitForSeconds(1);
        loadingGroup.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void onTapEnding()
    {
        switch (endType)
        {
            case endingTypes.Happy:
                confirmQuestion.SetActive(true);
                showQues(quesNo);
                
            break;
            
            case endingTypes.Bad:
                lookback.Open();
            break;
                
            case endingTypes.HH:
                lookback.Open();
            break;
                
            default:
            break;
        }
    }

    IEnumerator ansButtonReactivate()
    {
        // Both answer buttons are found by their full hierarchy path on every answer.
        Button buttonYes = GameObject.Find("Ending/ConfirmQuestion/Ans1").GetComponent<Button>();
        Button buttonNo = GameObject.Find("Ending/ConfirmQuestion/Ans2").GetComponent<Button>();
        ColorBlock colors = buttonYes.colors;
        // Alpha 0.5 dims the buttons during the lockout; after one second, full alpha is restored
        // and answers are accepted again.
        colors.normalColor = new Color(1f, 1f, 1f, 0.5f);
        colors.highlightedColor = new Color(1f, 1f, 1f, 0.5f);
        colors.pressedColor = new Color(0.8f, 0.8f, 0.8f, 0.5f);
        colors.disabledColor = new Color(0.8f, 0.8f, 0.8f, 0.5f);
        buttonYes.colors = colors;
        buttonNo.colors = colors;
        yield return new WaitForSeconds(1);
        colors.normalColor = new Color(1f, 1f, 1f, 1f);
        colors.highlightedColor = new Color(1f, 1f, 1f, 1f);
        colors.pressedColor = new Color(0.8f, 0.8f, 0.8f, 1f);
        colors.disabledColor = new Color(0.8f, 0.8f, 0.8f, 1f);
        buttonYes.colors = colors;
        buttonNo.colors = colors;
        ansButtonActive = true;
    }
    
    public void onTapAns(Boolean ans)
    {
        // Taps during the one-second lockout are dropped, so one question cannot be answered
        // twice.
        if (!ansButtonActive)
        {
            return;
        }

        ansButtonActive = false;

        // The expected answer for this story number and question is compared with the bool of the
        // tapped button.
        if( confirmText.GetAns(storyMgr.waNo, quesNo) == ans)
        {
            goodAns++;
            audioSource.clip = goodAnswer;
            audioSource.Play();
        }
        else
        {
            audioSource.clip = badAnswer;
            audioSource.Play();
        }
        // Example: 2 correct answers with a stored best of 1 saves 2; a missing key counts as 0.
        if (quesNo == 3)
        {
            //最高得点数の更新
            int oldScore = PlayerPrefs.GetInt("goodAns" + storyMgr.waNo, 0);
            if (goodAns > oldScore)
            {
                PlayerPrefs.SetInt("goodAns" + storyMgr.waNo, goodAns);
            }

            lookback.Open();
        }
        else
        {
            quesNo++;
            showQues(quesNo);
        }
        // The lockout also starts after the third answer.
        StartCoroutine(ansButtonReactivate());
    }

    private void showQues(int qNo)
    {
        quesText.text = confirmText.GetQues(storyMgr.waNo, qNo);
    }

}
