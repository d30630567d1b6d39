using UnityEngine;

public class FPSCounter_NGUI : MonoBehaviour {
	UILabel fpsLabel;
	public float updateInterval = 0.5F;
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	void Start() {
		// Forces a 60 fps target whenever this counter exists.
		Application.targetFrameRate = 60;
		fpsLabel = GetComponent<UILabel>();
		// Without a UILabel the component disables itself so Update never runs.
		if (!fpsLabel) {
			Debug.Log("FPSCounter_NGUI needs a UILabel component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}

	void Update() {
		timeleft -= Time.deltaTime;
		// Averages instantaneous fps per frame, scaled by timeScale. At timeScale 0 the reading is
		// 0.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		// Every updateInterval seconds (0.5 by default) the average is shown and the accumulators
		// reset.
		if (timeleft <= 0.0) {
			float fps = accum / frames;
			string format = System.String.Format("{0:F1}", fps);
			// DisplayText
			fpsLabel.text = format + " (" + PanelMain.Instance._bundleCode + ")"; //add in the application version code to the title bar

			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}

	void OnClick() {	
		if (GameVars.Instance.DebugMenu) {
			SmartPhone.Instance.OpenExternalApp (BBAppSelection.MoreDebug);
			return;
		}
	}
}
