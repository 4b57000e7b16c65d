/*
 * Boot screen that picks either a first-run download view or a plain loading view for each scene,
 * using a PlayerPrefs flag keyed by the scene name. Start hides the title and runs CoWaitLoading.
 * That coroutine waits for the engine's boot loading and, on a first run, shows download progress
 * until AssetFileManager reports that all downloads are done. It then stores the flag and calls
 * title.OnTapStart to enter the game directly. CoUpdate holds a separate sequence: opening movie,
 * then boot wait, then the title.
 */
using UnityEngine;
using System.Collections;
using Utage;
using UnityEngine.UI;

[AddComponentMenu("Utage/TemplateUI/Title")]
public class UtageUguiBootPQ : UguiView {
    const string downloadedFlagKey = "downloadedFlag";
    [SerializeField]
    AdvEngine engine;
    /// <summary>
    /// If the field is not assigned, the engine is found in the scene once and cached.
    /// </summary>
    public AdvEngine Engine { get { return engine ?? (engine = GameObject.FindObjectOfType<AdvEngine>()); } }

    public UguiFadeTextureStream fadeTextureStream;
    public UtageUguiTitlePQ title;

    public int count = 0;
    public Image donwloadBar;
    public Text textDownload;
    public GameObject DonwloadGroup;
    public GameObject LoadingGroup;


    bool isWaitLoading = true;
    public bool isWaitDownLoad = true;

    public void Start()
    {
        title.gameObject.SetActive(false);
        StartCoroutine(CoWaitLoading());
    }

    IEnumerator CoUpdate()
    {
        //オープニングムービーを再生
        if (fadeTextureStream)
        {
            fadeTextureStream.gameObject.SetActive(true);
            // The movie is played to its end before the boot wait and title.Open.
            fadeTextureStream.Play();
            while (fadeTextureStream.IsPlaying) yield return 0;
        }

        //エンジンの初期化とかの待機処理
        while (Engine.IsWaitBootLoading) yield return 0;

        //完了したら、タイトル表示
        Close();
        title.Open();
    }

    IEnumerator CoWaitLoading()
    {
        isWaitLoading = true;
        // A stored 1 means this scene has finished its download before. The loading view is shown
        // and the game starts once boot loading ends, without the progress bar or the download wait.
        if ( PlayerPrefs.GetInt(downloadedFlagKey + Application.loadedLevelName) == 1 ) {
            //ローディング
            DonwloadGroup.SetActive(false);
            LoadingGroup.SetActive(true);
            // Clearing isWaitDownLoad sends the code below into the branch that only waits for
            // boot loading.
            isWaitDownLoad = false;
            while (Engine.IsWaitBootLoading) yield return 0;
            title.OnTapStart();
        } 

        else {
            //ダウンロード
            LoadingGroup.SetActive(false);
            DonwloadGroup.SetActive(true);
        }

        //初回起動時にダウンロード
        if (isWaitDownLoad)
        {
            //エンジンの初期化待機
            while (Engine.IsWaitBootLoading) yield return 0;
            
            //全ファイルダウンロード完了するまで待機
            int maxDownLoadCount = 0;
            // Progress is read after each yield, so the bar changes once per frame.
            while (!AssetFileManager.IsDownloadEnd())
            {
                yield return 0;
                count = AssetFileManager.CountDownloading();
                // Progress is measured against the largest pending count seen. Example: with a
                // peak of 40 and 10 left, fillAmount is 0.75 and the text reads "75.0 %".
                maxDownLoadCount = Mathf.Max(maxDownLoadCount, count);
                // The check on maxDownLoadCount keeps the division from running while nothing has
                // been queued.
                if (donwloadBar != null && maxDownLoadCount > 0)
                {
                    donwloadBar.fillAmount = 1 - 1f * count / maxDownLoadCount;
                    textDownload.text = string.Format("{0:0.0}", ( 1-1f * count /maxDownLoadCount ) * 100) + " %  ダウンロード中";
                }
            }

            //ローディング
            LoadingGroup.SetActive(true);
            DonwloadGroup.SetActive(false);

            //この処理が走ったことをフラグで保存
            PlayerPrefs.SetInt(downloadedFlagKey + Application.loadedLevelName,1);

            // The flag was saved before the game starts, so the next launch of this scene takes
            // the loading branch.
            title.OnTapStart();
        }

        //起動ロードだけ待つ
        else
        {
            while(Engine.IsWaitBootLoading)yield return 0;
        }
        // This flag is cleared only after every wait above has ended.
        isWaitLoading = false;
    }
}
