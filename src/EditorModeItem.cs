/*
 * Component holding an Inspector-assigned UpgradeEntry reference, with no behavior.
 */
using UnityEngine;

public class EditorModeItem : MonoBehaviour
{
	public UpgradeEntry _ue;
}
