// Stand-in for NGUI's UIGrid: lists its children in order (the inactive ones only when hideInactive is
// off) and holds its layout settings; children are not moved.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool hideInactive = true;
	/// <summary>Asks for a re-layout; the stand-in lays nothing out, so the flag just holds.</summary>
	public bool repositionNow;

	/// <summary>The grid's child transforms in order; with hideInactive on, only those whose object is active.</summary>
	public List<Transform> GetChildList()
	{
		var list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
		}
		return list;
	}
}
