using UnityEngine;

public class AppMore : AppBase
{
	public GameObject goDebugApp;	// only visible in debug mode
	public UIGrid goGrid;

	public override void OnEnable ()
	{
		base.OnEnable();

		// The debug app is shown or hidden each time this app opens, then the grid is repositioned
		// to close the gap.
		goDebugApp.SetActive(GameVars.Instance.DebugMenu);	// show if our debug apps are turned on
		goGrid.repositionNow = true;
	}
}
