using System.Collections.Generic;
using UnityEngine;
using Utage;

/// <summary>
/// The host's part of the engine's legacy 2D UI: while the engine's status is Backlog, one item
/// per page shown so far; emptied when the status leaves Backlog.
/// </summary>
public class BacklogList : MonoBehaviour
{
	public AdvEngine engine;

	void Update()
	{
		if (engine.UiManager.Status != AdvUiManager.UiStatus.Backlog) LegacyUi.Clear(transform);
		else if (transform.childCount == 0)
			for (int i = 0; i < engine.Backlogs.Count; i++)
			{
				AdvUiBacklog item = LegacyUi.Item<AdvUiBacklog>("Item" + i, transform);
				item.text = LegacyUi.Child<TextArea2D>("Text", item);
				item.characterName = LegacyUi.Child<TextArea2D>("CharacterName", item);
				item.soundIcon = LegacyUi.Child<LegacyUiButton>("SoundIcon", item);
				item.Init(engine.Backlogs[i], gameObject, i);
			}
	}

	// the backlog's close button
	void OnTouchDown(TouchData2D touch)
	{
		engine.UiManager.Status = AdvUiManager.UiStatus.Default;
	}
}

/// <summary>
/// The host's part of the engine's legacy 2D UI: one item per choice that the scenario offers.
/// </summary>
public class SelectionList : MonoBehaviour
{
	public AdvEngine engine;
	List<AdvSelection> listed;

	void Update()
	{
		if (listed == engine.SelectionManager.Selections) return;
		listed = engine.SelectionManager.Selections;
		LegacyUi.Clear(transform);
		for (int i = 0; i < listed.Count; i++)
		{
			AdvUiSelection item = LegacyUi.Item<AdvUiSelection>("Choice" + i, transform);
			item.text = LegacyUi.Child<TextArea2D>("Text", item);
			item.Init(listed[i]);
		}
	}
}

static class LegacyUi
{
	public static T Item<T>(string name, Transform parent) where T : Component
	{
		T item = Child<T>(name, parent);
		item.gameObject.AddComponent<LegacyUiListViewItem>();
		return item;
	}

	public static T Child<T>(string name, Component parent) where T : Component
	{
		return UtageToolKit.AddChildGameObjectComponent<T>(parent.transform, name);
	}

	public static void Clear(Transform t)
	{
		for (int i = t.childCount - 1; i >= 0; i--) Object.Destroy(t.GetChild(i).gameObject);
	}
}
