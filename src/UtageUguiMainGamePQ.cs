/*
 * The main game view: opening it starts the engine's game, and its tap handlers pass quick save,
 * quick load and deletion of the quick save to the engine, which is looked up on first use if none
 * is assigned.
 */
using UnityEngine;
using Utage;

/// <summary>
/// メインゲーム画面
/// </summary>
[AddComponentMenu("Utage/TemplateUI/MainGame")]
public class UtageUguiMainGamePQ : UguiView
{
    [SerializeField]
    AdvEngine engine;
    public AdvEngine Engine { get { return engine ?? (engine = GameObject.FindObjectOfType<AdvEngine>()); } }

    /// <summary>
    /// 画面を開いてゲームを開始
    /// </summary>
    public void OpenStartGame()
    {
        Open();
        Engine.StartGame();
    }

    //クイックセーブ
    public void OnTapQSave()
    {
        Engine.QuickSave();
    }

    //クイックロード
    public void OnTapQLoad()
    {
        Engine.QuickLoad();
    }

    //クイックセーブの削除
    public void OnTapDeleteSavedData()
    {
        Engine.DeleteQuickSave();
    }
}
