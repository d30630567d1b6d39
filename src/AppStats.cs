using System;
using UnityEngine;

/// <summary>
/// The phone's Stats app (More > Stats, or the HUD's stats button): PanelMain's play figures, taken
/// when the app opens, and a button that shares them.
/// </summary>
public class AppStats : AppBase
{
	public UILabel _LabelStats;

	public override void OnEnable()
	{
		base.OnEnable();

		PanelMain pm = PanelMain.Instance;
		_LabelStats.text = string.Format(
			"Time Played: {0}\nTime This Era: {1}\nMining Taps: {2:N0}\nBoxes Opened: {3:N0}\nResets: {4:N0}\nReinvests: {5:N0}\nTasks Completed: {6:N0}\nHyperbits Unboxed: {7:N0}",
			QuameFen.TimeSpanString(TimeSpan.FromSeconds(pm._StatTimeOnlinePlayed)),
			QuameFen.TimeSpanString(TimeSpan.FromSeconds(pm._StatTimeOnlineThisEra)),
			pm._StatMiningTapsAllTime, pm._StatBoxesOpen, pm._StatResets, pm._StatReinvests,
			pm._StatTasksCompleted, pm._StatUnboxedHbAllTime);
	}

	public void Click_Share()
	{
		MySocial.Instance.ShareScreen(MySocial.ShareRoomSource.Stats);
	}
}
