using System;
using UnityEngine;

/// <summary>
/// Added by the tutorial to the object its hand points at. A tap on that object (NGUI sends
/// OnClick to the tapped object's components) raises DoneEvent once; the owner then removes this
/// component.
/// </summary>
public class TutorialClick : MonoBehaviour
{
	public Action DoneEvent;

	bool _done;

	void OnClick()
	{
		if (_done)
			return;
		_done = true;

		Action done = DoneEvent;
		if (done != null)
			done();
	}
}
