/*
 * Fills one backlog list row from an AdvBacklog entry: the text and speaker name, and the sound
 * button's target and row index, hiding the button for entries without voice.
 */
using UnityEngine;
using Utage;
using UnityEngine.UI;

/// <summary>
/// バックログアイテム
/// </summary>
[RequireComponent(typeof(LegacyUiListViewItem))]
[AddComponentMenu("Utage/Legacy/ADV/UiBacklog")]
public class AdvUiBacklog : MonoBehaviour
{
	public TextArea2D text;
	public TextArea2D characterName;
	public LegacyUiButton soundIcon;

	public void Init(AdvBacklog data, GameObject target,int index)
	{
		text.text = data.Text;
		characterName.text = data.CharacterName;
		soundIcon.Target = target;
		soundIcon.Index = index;
		if (!data.IsVoice)
		{
			soundIcon.gameObject.SetActive(false);
		}
	}
}
