using UnityEngine;

public class ScrollRectFocus : MonoBehaviour {
	/// <summary>
	/// The scrolled list whose children are the items.
	/// </summary>
	public RectTransform content;

	/// <summary>
	/// Scrolls the content so that target, one of its children, sits at the start of the view.
	/// </summary>
	public void SnapTo(RectTransform target) {
		content.anchoredPosition = -target.anchoredPosition;
	}
}
