// Stand-in for NGUI's UIRoot: the UI's root, listed in UIRoot.list while enabled. The UI is laid out
// for a fixed height (1280 units), so one screen pixel is that height over Screen.height units.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	/// <summary>The enabled roots of the scene, in the order they were enabled.</summary>
	public static List<UIRoot> list
	{
		get
		{
			mList.RemoveAll(x => x == null);	// destroyed ones (a scene unloaded without OnDisable)
			return mList;
		}
	}
	static readonly List<UIRoot> mList = new List<UIRoot>();

	public int manualHeight = 1280;

	/// <summary>UI units per screen pixel.</summary>
	public float pixelSizeAdjustment => Screen.height > 0 ? (float)manualHeight / Screen.height : 1f;

	void OnEnable() { if (!mList.Contains(this)) mList.Add(this); }
	void OnDisable() { mList.Remove(this); }
	void OnDestroy() { mList.Remove(this); }
}
