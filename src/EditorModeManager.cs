/*
 * Holds Inspector references for editor-mode UI and defines serializable layout records: one
 * parent position and a list of named child positions.
 */
using UnityEngine;

public class EditorModeManager : MonoBehaviour
{
	public GameObject goEditorButtons;
	public UILabel _LabelTop;
	public GameObject goEditorUI;
	public UILabel _LabelKeys;
	public GameObject goSideBars;

	[System.Serializable]
	public class SaveVars
	{
		public SaveVarsParentItem parent;
		public SaveVarsChildItem[] children;
	}
	[System.Serializable]
	public class SaveVarsParentItem
	{
		public float xPos;
		public float yPos;
	}
	[System.Serializable]
	public class SaveVarsChildItem
	{
		public string name;
		public float xPos;
		public float yPos;
	}
}
