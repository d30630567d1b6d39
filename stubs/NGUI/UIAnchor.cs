// Stand-in for NGUI's UIAnchor: holds the side of its container it sticks to and its pixel offset;
// objects are not moved.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { Center, BottomLeft, Left, TopLeft, BottomRight, Right, TopRight }

	public GameObject container;
	public Side side = Side.Center;
	public Vector2 pixelOffset;
}
