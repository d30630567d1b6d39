// Stand-in for NGUI's UIRect: the base of widgets and panels, with their alpha. Anchors are not
// simulated, so resetting them changes nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// <summary>Re-reads the anchor targets in NGUI; the stand-in has no anchors to follow.</summary>
	public void ResetAndUpdateAnchors() { }
}
