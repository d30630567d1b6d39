using UnityEngine;

/// <summary>
/// The era map. No random event shows while it is open.
/// </summary>
public class MapSystem : MonoBehaviour
{
	public static bool isMapOpen = false;
}
