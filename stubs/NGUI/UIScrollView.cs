// Stand-in for NGUI's UIScrollView: scrolls the UIPanel on its object. A scroll moves the panel's
// transform and its clip offset in opposite directions, so ResetPosition undoes it by moving the panel
// back by its clip offset and zeroing the offset. No dragging.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	/// <summary>Scrolls back to the start: panel position + clip offset, offset zero.</summary>
	public void ResetPosition()
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (panel == null) return;
		Vector2 offset = panel.clipOffset;
		Vector3 p = panel.transform.localPosition;
		panel.transform.localPosition = new Vector3(p.x + offset.x, p.y + offset.y, p.z);
		panel.clipOffset = Vector2.zero;
	}

	/// <summary>Moves the scroll bars to match the content in NGUI; there are none here.</summary>
	public void UpdatePosition() { }
}
