/*
 * Runs the phone app screen for switching game eras: on enable it highlights the current era, and
 * each era button goes through a confirmation check before any switch. The check refuses travel
 * until the tutorial tasks are complete, when the target is already the current era, or while
 * unclaimed offline earnings remain. A request that passes logs analytics, may complete a pending
 * time-travel task and closes the phone. It then either switches era at once under the debug fast
 * switch or hands the era to a travel sequence object.
 */
using UnityEngine;

public class AppTimeTravel : AppBase
{
	public UIButton btnPrev;
	public UIButton btnNext;
	public UIButton btnGo;
	public UISprite sprEra;
	public UILabel labelEra;
	public UILabel labelBtnGo;
	public GameObject goEraParent;
	public GameObject goGoParent;
	public GameObject goPrevParent;
	public GameObject goNextParent;
	public UISprite sprHB;
	/// <summary>
	/// Highlight sprites indexed by era: 0 Modern, 1 Prehistoric, 2 Futuretopia, 3
	/// DungeonsBitcoins, so OnEnable needs at least four entries.
	/// </summary>
	public UISprite[] sprEraSelect;
	public TimeTravelSequence _timeTravelSequence;
	public static AppTimeTravel Instance;
	
	public override void OnEnable()
	{
		base.OnEnable();
		
		// highlight the current era
		foreach (var spr in sprEraSelect) {
			spr.gameObject.SetActive(false);
		}
		
		// An era not listed here leaves every highlight hidden.
		switch (EraManager.currentEra) {
			case GameEra.Modern: 
				sprEraSelect[0].gameObject.SetActive(true);
				break;
			case GameEra.Prehistoric: 
				sprEraSelect[1].gameObject.SetActive(true);
				break;
			case GameEra.Futuretopia:
				sprEraSelect[2].gameObject.SetActive(true);
				break;
			case GameEra.DungeonsBitcoins:
				sprEraSelect[3].gameObject.SetActive(true);
				break;
		}
	}
	
	public override void Init()
	{
		base.Init();
		Instance = this;
	}

    public void Click_HelpMain()
    {
        string str = "View Time Travel in the Help App?";
        PopupWindow.Instance.Show(PopupWindowStyle.Phone, string.Empty, str, string.Empty, "NAH", string.Empty, "YES!", (id, s) =>
        {
            if (id == 3) {// "YES!"
                SmartPhone.Instance.OpenExternalApp(BBAppSelection.MoreHelp, 6);
            }
        }, string.Empty, string.Empty, string.Empty);
    }
	
	public void Click_Era_Modern()
	{
		ConfirmChangeEra(GameEra.Modern);
	}

	public void Click_Era_Prehistoric()
	{
		ConfirmChangeEra(GameEra.Prehistoric);
	}

	public void Click_Era_Futuretopia()
	{
		ConfirmChangeEra(GameEra.Futuretopia);
	}

	public void Click_Era_DungeonsBitcoins()
	{
		ConfirmChangeEra(GameEra.DungeonsBitcoins);
	}

	private void ConfirmChangeEra(GameEra era)
	{
		// Checks run in order: tutorial, same era, offline earnings; only a request passing all
		// three reaches DoTimeTravel.
		if (!TaskSystem.Instance.isTutorialComplete()) {
			string str = "Please complete the tutorial tasks before attempting to Time Travel!";
			PopupWindow.Instance.Show(PopupWindowStyle.Phone, "TIME TRAVEL", str, "App-Icon-TimeTravelBig", string.Empty, "OK!", string.Empty, (id, s) => { }, string.Empty, string.Empty, string.Empty);
			return;
		}
		string text = string.Empty;
		if (EraManager.currentEra == era) {
			text = "You are already in this era!";
			PopupWindow.Instance.Show(PopupWindowStyle.Phone, "TIME TRAVEL", text, "App-Icon-TimeTravelBig", string.Empty, "OK!", string.Empty, (id, s) => { }, string.Empty, string.Empty, string.Empty);
		} else {
			if (OfflineRewards._biOfflineTotal > 0L) {
				text = "Please CLAIM your offline earnings before leaving this era.";
				PopupWindow.Instance.Show(PopupWindowStyle.Phone, "TIME TRAVEL", text, "ExchangeCoin4", string.Empty, "OK!", string.Empty, (id, s) => { 
                    SmartPhone.Instance.ClosePhone(); 
                    // Schedules the offline rewards spawn 0.3 seconds after the phone closes.
                    OfflineRewards._fSpawnTime = Time.time + 0.3f; 
                }, string.Empty, string.Empty, string.Empty);
			} else {
				DoTimeTravel(era);
			}
		}
	}

	public void DoTimeTravel(GameEra era)
	{
        QuamefenAnalytics.instance.StartTimeTravel(EraManager.currentEra, era);

        // complete time travel task!
        if (TaskSystem._goalType == TaskGoalType.TimeTravel && (int)era == TaskSystem._goalTotal) {
            TaskSystem.Instance.OnCollect();
        }
        // close smartphone
        SmartPhone.Instance.ClosePhone();
        if (GameVars.Instance.DebugFastSwitch) {
            EraManager.Instance.ChangeEra(era, false);
        } else {
            // The era is assigned before activation so the sequence already has its target when
            // its enable callbacks run.
            _timeTravelSequence.era = era;
            _timeTravelSequence.gameObject.SetActive(true);
        }
	}
}
