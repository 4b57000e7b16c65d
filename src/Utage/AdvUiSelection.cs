/*
 * Shows an AdvSelection choice's text in one selection list item.
 */
using UnityEngine;

namespace Utage
{
	/// <summary>
	/// Selectionデータ
	/// </summary>
	[RequireComponent(typeof(LegacyUiListViewItem))]
	[AddComponentMenu("Utage/Legacy/ADV/UiSelection")]
	public class AdvUiSelection : MonoBehaviour
	{
		public TextArea2D text;

		public void Init(AdvSelection data)
		{
			text.text = data.Text;
		}
	}
}
