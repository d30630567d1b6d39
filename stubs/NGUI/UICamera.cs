// Stand-in for NGUI's UICamera: the event camera, listed in UICamera.list while enabled; holds whether
// mouse and touch input are used. There are no touches, so the current touch id stays -1 (the mouse).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>The enabled UI cameras of the scene, in the order they were enabled.</summary>
	public static List<UICamera> list
	{
		get
		{
			mList.RemoveAll(x => x == null);	// destroyed ones (a scene unloaded without OnDisable)
			return mList;
		}
	}
	static readonly List<UICamera> mList = new List<UICamera>();

	/// <summary>The touch being handled: -1 for the mouse's left button, else the finger's id.</summary>
	public static int currentTouchID = -1;

	public bool useMouse = true;
	public bool useTouch = true;

	void OnEnable() { if (!mList.Contains(this)) mList.Add(this); }
	void OnDisable() { mList.Remove(this); }
	void OnDestroy() { mList.Remove(this); }
}
