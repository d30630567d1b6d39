/*
 * Holds an Inspector-assigned prefab for button objects, with no behavior.
 */
using UnityEngine;

public class EditorModeButtons : MonoBehaviour
{
	public GameObject goButtonPrefab;
}
