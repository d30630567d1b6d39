// Stand-in for NGUI's NGUIMath and NGUITools helpers the game calls: plain math on the stand-in's
// orthographic cameras and transforms (no rotation).
using UnityEngine;

public static class NGUIMath
{
	/// <summary>A world point seen by worldCam, carried to the same screen spot under uiCam, in
	/// relativeTo's local space.</summary>
	public static Vector3 WorldToLocalPoint(Vector3 worldPos, Camera worldCam, Camera uiCam, Transform relativeTo)
	{
		if (worldCam != null && uiCam != null && worldCam != uiCam)
			worldPos = uiCam.ScreenToWorldPoint(worldCam.WorldToScreenPoint(worldPos));
		if (relativeTo == null) return worldPos;
		Vector3 d = worldPos - relativeTo.position, s = relativeTo.lossyScale;
		return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
	}

	static float Div(float a, float b) => b == 0f ? 0f : a / b;
}

public static class NGUITools
{
	/// <summary>The camera's view corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
	public static Vector3[] GetWorldCorners(Camera cam)
	{
		Vector3 c = cam.transform.position;
		float halfHeight = cam.orthographicSize, halfWidth = cam.orthographicSize * cam.aspect;
		return new[]
		{
			new Vector3(c.x - halfWidth, c.y - halfHeight, c.z),
			new Vector3(c.x - halfWidth, c.y + halfHeight, c.z),
			new Vector3(c.x + halfWidth, c.y + halfHeight, c.z),
			new Vector3(c.x + halfWidth, c.y - halfHeight, c.z),
		};
	}
}
