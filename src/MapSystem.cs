using UnityEngine;

/// <summary>
/// The era map panel. isMapOpen is true while the panel's object is active, and no random event
/// shows while it is open. The panel starts inactive; with no map in the scene it stays false.
/// </summary>
public class MapSystem : MonoBehaviour
{
	public static bool isMapOpen = false;

	void OnEnable()
	{
		isMapOpen = true;
	}

	void OnDisable()
	{
		isMapOpen = false;
	}
}
