/*
 * Inspector-set references for a button group, plus a move-mode flag.
 */
using UnityEngine;

public class EditorModeGroup : MonoBehaviour
{
	public GameObject goButtonsParent;
	public GameObject goButtonPrefab;
	public bool isMoveMode = false;

	public UpgradeEntry _ue;
}
