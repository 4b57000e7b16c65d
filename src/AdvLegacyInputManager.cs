/*
 * Turns mouse, wheel and touch input into changes of the engine's UI status and page progress.
 * Update polls right-click and the scroll wheel every frame, and OnTouchDown reacts to taps on
 * this object's 2D trigger collider. Both read engine.UiManager.Status and switch it between
 * Default, HideMessageWindow and Backlog, or call Page.InputSendMessage to advance the text.
 * Neither method does anything while the status is Backlog. The engine comes from the serialized
 * field or from InitOnCreate, and both methods dereference it.
 */
using UnityEngine;
using Utage;

/// <summary>
/// 入力を管理
/// </summary>
[AddComponentMenu("Utage/Legacy/ADV/InputManger")]
[RequireComponent(typeof(Node2D))]	// ゲームオブジェクトにアタッチされるコンポーネントを指定する
[RequireComponent(typeof(BoxCollider2D))]	// ゲームオブジェクトにアタッチされるコンポーネントを指定する
public class AdvLegacyInputManager : MonoBehaviour
{
	[SerializeField]
	AdvEngine engine;

	BoxCollider2D boxCollider2D;
	/// <summary>
	/// The BoxCollider2D is looked up on first access and then cached; RequireComponent makes sure
	/// one is attached.
	/// </summary>
	public BoxCollider2D BoxCollider2D { get { return boxCollider2D?? (boxCollider2D = GetComponent<BoxCollider2D>()); } }

	public void InitOnCreate(AdvEngine engine, float width, float height)
	{
		this.engine = engine;
		SetColliderSize(width,height);
	}

	public void SetColliderSize(float width, float height)
	{
		this.BoxCollider2D.size = new Vector2(width, height);
		// As a trigger, the collider catches taps without taking part in physical collisions.
		this.BoxCollider2D.isTrigger = true;
	}

	void Update()
	{
		switch (engine.UiManager.Status)
		{
			case AdvUiManager.UiStatus.Backlog:
				break;
			case AdvUiManager.UiStatus.HideMessageWindow:
				if (InputUtil.IsMousceRightButtonDown())
				{	//右クリックでメッセージウィンドウ表示に戻す
					engine.UiManager.Status = AdvUiManager.UiStatus.Default;
				}
				else if (InputUtil.IsInputScrollWheelUp())
				{
					engine.UiManager.Status = AdvUiManager.UiStatus.Backlog;
				}
				break;
			case AdvUiManager.UiStatus.Default:
				// In Default, right-click and the wheel only act while the page waits for input,
				// so they are ignored during the text animation.
				if (engine.Page.IsWaitPage)
				{
					if (InputUtil.IsMousceRightButtonDown())
					{	//右クリックでメッセージウィンドウ表示を消す
						engine.UiManager.Status = AdvUiManager.UiStatus.HideMessageWindow;
					}
					else if (InputUtil.IsInputScrollWheelUp())
					{
						engine.UiManager.Status = AdvUiManager.UiStatus.Backlog;
					}
					else if (engine.Config.IsMouseWheelSendMessage && InputUtil.IsInputScrollWheelDown())
					{
						// Wheel-down sends the message only when the config allows it; because of
						// the else-if order, right-click and wheel-up are checked first.
						engine.Page.InputSendMessage();
					}
				}
				break;
		}
	}

	/// <summary>
	/// タッチしたとき
	/// </summary>
	/// <param name="touch">タッチデータ</param>
	protected virtual void OnTouchDown(TouchData2D touch)
	{
		//入力で進行状態
		switch (engine.UiManager.Status)
		{
			case AdvUiManager.UiStatus.Backlog:
				break;
			case AdvUiManager.UiStatus.HideMessageWindow:
				//メッセージウィンドウ表示に戻す
				engine.UiManager.Status = AdvUiManager.UiStatus.Default;
				break;
			case AdvUiManager.UiStatus.Default:
				// While skipping, a tap only turns skip off and does not advance the text.
				if (engine.Config.IsSkip)
				{	//スキップ中はタッチで止める
					engine.Config.ToggleSkip();
				}
				else if ((engine.Page.IsShowingText || engine.Page.IsWaitPage) && !engine.Config.IsSkip)
				{	//文字アニメ中（スキップ中以外で）だったら文字をすぐに表示する処理へ
					// A touch during the text animation shows the rest of the text at once.
					// A touch while the page waits goes on to the next page.
					engine.Page.InputSendMessage();
				}
				break;
		}
	}
}
