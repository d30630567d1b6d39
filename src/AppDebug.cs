/*
 * A debug panel that shows a short default set of grid buttons, or every button once the unlock
 * code is entered, and sends each click or typed code to debug actions on other singletons such as
 * PanelMain, GameVars, MySettings and PopupWindow. OnEnable builds the button list once, on the
 * first enable. Input_CodeOnChange stores each typed code in CurrentCode and then either rebuilds
 * the list or runs a one-off action, usually followed by a one-button popup. The ad and video
 * buttons share helpers that run a test and report the callback result in a popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AppDebug : AppBase
{
	/// <summary>
	/// Assigned in Init, so it is null until Init has run, and the instance whose Init ran last is
	/// the one kept.
	/// </summary>
	public static AppDebug Instance = null;
	public GameObject _PanelFPS;
	public UIGrid _ButtonGrid;

	/// <summary>
	/// Compared with CurrentCode in UpdateDebugList and matched as a switch case in
	/// Input_CodeOnChange, so both places agree on what unlocks the full list.
	/// </summary>
	const string _DebugUnlockCode = "903583";

	/// <summary>
	/// Stops OnEnable from rebuilding the button list on later enables.
	/// </summary>
	bool _bFirstTime = true;
	/// <summary>
	/// Holds the latest text of the code input, and UpdateDebugList reads it to choose between the
	/// short and full button lists.
	/// </summary>
	string CurrentCode = string.Empty;
	/// <summary>
	/// Public and static so it can be read without a reference to the panel; only UpdateDebugList
	/// writes it, and it keeps its value until that method runs again.
	/// </summary>
	public static bool isFullUnlocked = false;

	public AppDebug()
	{
	}

	public override void Init()
	{
		base.Init();
		Instance = this;
	}

	public override void OnEnable()
	{
		
		base.OnEnable();
		// In the editor with GameVars.DebugMenu on, CurrentCode is preset to the unlock code, so
		// the first build shows every button without typing anything.
		if (_bFirstTime)
		{
			if (GameVars.Instance.DebugMenu && Application.isEditor)
			{
				D.LogW( "Enabling Full Debug Menu in Editor");
				CurrentCode = _DebugUnlockCode;
			}
			UpdateDebugList();
			_bFirstTime = false;
		}
		
	}

	/// <summary>
	/// Shows every grid child when CurrentCode matches the unlock code. Otherwise it hides them all
	/// and then shows children 0 to 4 and the last one again. The grid needs at least five
	/// children, or the indexing below throws ArgumentOutOfRangeException.
	/// </summary>
	void UpdateDebugList(){
		// With hideInactive off, the grid's child list also includes buttons that an earlier call
		// hid, so they can be shown again.
		_ButtonGrid.hideInactive = false;
		
		List<Transform> lChildNodes = _ButtonGrid.GetChildList();
		foreach (Transform child in lChildNodes) {
			if (CurrentCode != _DebugUnlockCode){
				child.gameObject.SetActive(false);
			}else{
				child.gameObject.SetActive(true);
			}

		}
		// Example: with 12 children in the locked case, indices 0 to 4 and 11 stay visible and
		// indices 5 to 10 are hidden.
		if (CurrentCode != _DebugUnlockCode){
			lChildNodes[0].gameObject.SetActive(true);
			lChildNodes[1].gameObject.SetActive(true);
			lChildNodes[2].gameObject.SetActive(true);
			lChildNodes[3].gameObject.SetActive(true);
			lChildNodes[4].gameObject.SetActive(true);
			
			
			lChildNodes[lChildNodes.Count-1].gameObject.SetActive(true);

			isFullUnlocked = false;
		}else{
			isFullUnlocked = true;

		}
		// Turning hideInactive back on and asking for a reposition makes the grid lay out only the
		// visible buttons, which closes the gaps left by hidden ones.
		_ButtonGrid.hideInactive = true;
		_ButtonGrid.repositionNow = true;
		
	}

	

	#region CLICKS
	public void Click_FreshEra(){
		PanelMain.Instance.Debug_FreshEra();
	}

	public void Click_MaxOffline(){
		PanelMain.Instance.OfflineAward( false , true , "Click_MaxOffline",  86400L );
	}


	public void Click_NextDay(){
		PanelMain.Instance.DebugNextDay( false );
	}

	public void Click_SpawnEmail(){
		SmartPhone.Instance.ClosePhone();
		EmailRewards.Instance.SpawnEmail();
	}

	public void Click_SpawnCards(){
		SmartPhone.Instance.ClosePhone();
		RandomEvent.Instance.Show();
	}

	public void Click_HeyZap()
	{
		// Runs the IronSource SDK's integration validation; no ad is requested.
		IronSource.Agent.validateIntegration();
	}
	public void Click_Vungle(){
		DebugTestVideo( MyVideoProviders.Vungle );
	}
	
	public void Click_AdColony(){
		DebugTestVideo( MyVideoProviders.AdColony );
	}
	
	public void Click_Chartboost(){
		DebugTestVideo( MyVideoProviders.Chartboost  );
	}
	
	public void Click_AppLovin(){
		DebugTestVideo( MyVideoProviders.AppLovin );
	}
	
	public void Click_Ad(){
		DebugTestAd( MyAdProviders.all );
	}
	
	public void Click_VideoAd(){
		DebugTestVideo( MyVideoProviders.all );
	}
	
	public void Click_Banner(){
		DebugTestBannerAd( false );
	}
	/// <summary>
	/// This toggle and the two after it flip a GameVars flag and show its new value in a popup
	/// whose callback does nothing.
	/// </summary>
	public void Click_ToggleFree(){
		GameVars.Instance.DebugAllFree = !GameVars.Instance.DebugAllFree;
		
		string msg = string.Format("All Non-IAP Purchases Free:\n\n{0}" , GameVars.Instance.DebugAllFree);
		PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
	}
	public void Click_ToggleIAPFree(){
		GameVars.Instance.DebugIAPFree = !GameVars.Instance.DebugIAPFree;
		
		string msg = string.Format("IAP Purchases Free:\n\n{0}" , GameVars.Instance.DebugIAPFree);
		PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
	}
	public void Click_ToggleFastUpgrade(){
		GameVars.Instance.DebugFastUpgrade = !GameVars.Instance.DebugFastUpgrade;

		string msg = string.Format("Fast Ugrade Mode:\n\n{0}" , GameVars.Instance.DebugFastUpgrade);
		PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
	}

	/// <summary>
	/// The confirmation popup is shown whatever Debug_Jump246 did, because nothing checks its
	/// outcome.
	/// </summary>
	public void Click_Jump246(){
		PanelMain.Instance.Debug_Jump246();

		string msg = string.Format("You are now BitMiner 24.6");
		PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
	}

	public void Click_ToggleFastTasks(){
		GameVars.Instance.DebugFastTasks = !GameVars.Instance.DebugFastTasks;
		
		string msg = string.Format("Fast Task Mode:\n\n{0}" , GameVars.Instance.DebugFastTasks);
		PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
	}

	public void Click_ToggleFPS(){
		_PanelFPS.gameObject.SetActive( !_PanelFPS.gameObject.activeSelf  );
	}

	/// <summary>
	/// Any rate other than 30 switches to 30, including the default or the 300 set by code 663.
	/// Only a rate of exactly 30 switches to 60.
	/// </summary>
	public void Click_ToggleFramerate(){
		if (Application.targetFrameRate == 30){
			Application.targetFrameRate = 60;
		}else{
			Application.targetFrameRate = 30;
		}
	}

	/// <summary>
	/// TryParse writes straight into the static GameVars.ResetBonusDebug. On text that doesn't
	/// parse, that field is set to 0, but UpdateCoinBonuses is skipped.
	/// </summary>
	public void Input_BonusOnChange( UILabel sender ){
		// Try to parse the number first
		if ( float.TryParse( sender.text , out GameVars.ResetBonusDebug ) )
		{
			D.LogD("Changing Reset Bonus Modifier To: {0}" , GameVars.ResetBonusDebug);
			PanelMain.Instance.UpdateCoinBonuses();
		}
		
	}


	#region General
	
	/// <summary>
	/// Every call replaces CurrentCode, but the grid and isFullUnlocked change only on the unlock
	/// code. Typing another code after unlocking leaves the full button list showing.
	/// </summary>
	public void Input_CodeOnChange( UILabel sender ){
		string msg = string.Empty;
		CurrentCode = sender.text;
		switch(CurrentCode){
			case _DebugUnlockCode:
			UpdateDebugList();
			break;

			case "838":
			AppFreeStuff.Instance.Debug_ResetAllFreeStuff();
			msg = string.Format("All Free Stuff Reset to Unclaimed.");
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "839":
			// The stored flag defaults to false when unset, so the first use disables syncing and
			// the next use enables it again and triggers a manual sync.
			bool newBool = !MySettings.Load(SaveKeys.syncAchievementDisabled , false );
			MySettings.Save(SaveKeys.syncAchievementDisabled , newBool );

			if (!newBool){ // not disabled , means can sync
				MySocial.SyncAchievementsManual();
			}
			
			msg = string.Format("Achievement Syncing:\n{0}" , !newBool);
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "840":
			PanelMain.Instance.DailyCapResets();
			PanelMain.Instance.BuffPassiveDone();

			msg =  "Day and Investment buffs have been reset.";
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "641":
			PanelMain.Instance.OnTutorialComplete(false);

			msg = "OnTutorialComplete() Was Called";
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "642":
			PanelMain.Instance.Debug_TimeMoney();

			// Reads _debugTimeMoney after Debug_TimeMoney has run, so the popup shows the state
			// that call left.
			msg = string.Format("Money Timer Running = {0}\n\nNOTE: Will display every 10 seconds until you disable. Make sure to not tap screen, open boxes, etc, or will invalidate results." , PanelMain.Instance._debugTimeMoney);
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "643":
			AppRater.StartRatingCheck(true);
			break;

			case "644":
			AppNotifications.Instance.Debug_LocalNotificationTestToggle();
			break;

			case "645":
			// Toggles a static flag on VideoMediation, which lasts until toggled again or the app
			// restarts.
			VideoMediation._DebugFailTimeout = !VideoMediation._DebugFailTimeout  ;

			msg = string.Format("VideoMediation Debug Fail Timer Mode = {0}" , VideoMediation._DebugFailTimeout);
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "646":
			PanelMain.Instance.Debug_ResetEventItems( AppStoreEvents.EventID.Valentines2016 );

			msg = string.Format("Valentine Items Re-Locked.\n\nHit Ok To Close App.");
			// The app quits only from the popup callback, so after OK is pressed and not before.
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {
				Application.Quit();
			} );
			break;

			case "647":
			PanelMain.Instance.Debug_ResetEventItems( AppStoreEvents.EventID.Easter2016 );

			msg = string.Format("Easter Items Re-Locked.\n\nHit Ok To Close App.");
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {
				Application.Quit();
			} );
			break;

			case "649":
			// Code 658 calls the same method with true and reports that all pets are locked.
			PanelMain.Instance.Debug_UnlockAllPets( false );
			
			msg = string.Format("All Pets Unlocked!");
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {
				
			} );
			break;

			case "650":
			// The stored flag defaults to false, so the first use turns the offline debug info on.
			bool dOffline = !MySettings.Load(SaveKeys.debugShowOfflineInfo , false );
			MySettings.Save(SaveKeys.debugShowOfflineInfo , dOffline );
			
			msg = string.Format("Show Offline Claim Debug Info:\n{0}" , dOffline);
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "651":
			// Any value other than 15 becomes 15, and only 15 becomes 2. Example: starting at 5,
			// successive uses give 15, then 2, then 15.
			if ( GameVars.TaskTimeTravelFrequencyMins != 15){
				GameVars.TaskTimeTravelFrequencyMins = 15;
			}else{
				GameVars.TaskTimeTravelFrequencyMins = 2;
			}
			msg = string.Format("TaskTimeTravelFrequency:\n{0} Minutes" , GameVars.TaskTimeTravelFrequencyMins);
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;


			case "652":
			MySettings.Save( SaveKeys.hbServerDate , 0L);
			msg = "Server date set to 0";
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;



			case "653":
			MySettings.Delete( SaveKeys.hyperbitGiftGiven);
			msg = "Cleared Hyperbit Gift Flag";
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "654":
			Bugsnag.Notify(new Exception("Debug Code 654-2"), "DebugCode654-2");
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , "BugSnag Test Sent!" , "" , "" , "OK!" , "" , delegate(int btnID, string result) {} );
			break;

			case "655":
			PanelMain.Instance._IAPCardMaster = !PanelMain.Instance._IAPCardMaster;
			
			msg = string.Format("CardMaster IAP:\n{0}" , PanelMain.Instance._IAPCardMaster);
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "656":
			// Codes 656 and 657 pass EventID.None, and their popups report that all event items
			// were unlocked or locked.
			PanelMain.Instance.Debug_UnlockEventItems( AppStoreEvents.EventID.None );
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , "Unlocked All Event Items" , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "657":
			PanelMain.Instance.Debug_ResetEventItems( AppStoreEvents.EventID.None );
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , "Locked All Event Items" , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "658":
			PanelMain.Instance.Debug_UnlockAllPets( true );
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , "Locked All Pets" , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "659":
			// Codes 643, 644, 659, 660, 661 and 664 show no popup here; any feedback comes from
			// the called code.
			AppStoreEvents.Instance.CurrentEvent_RandomUnlock();
			break;

			case "660":
			PanelMain.Instance.Debug_DeleteAllPermIAP(  );
			break;

			case "661":
			MySocial.Debug_ResetAllAchievements();
			break;
			case "662":
			MySettings.Delete( SaveKeys.GDPRAccepted);
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , "GDPR Flag Reset\n\nRestart game" , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "663":
			Application.targetFrameRate = 300; 
			// vSyncCount must be 0 for Unity to honour targetFrameRate. While vSync is on, the
			// target rate is ignored.
			QualitySettings.vSyncCount = 0; 
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , "No VSYNC, 300 FPS" , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			break;

			case "664":
			WelcomeBundleManager.Instance.OnBundlePurchased();
			break;

			// Any other text, including an empty or partly typed code, shows an error popup that
			// echoes CurrentCode.
			default:
			msg = string.Format("Unrecognized debug code: {0}" , CurrentCode);
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "ERROR" , msg , "PhoneBadgeAlert" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
			
			break;
		}
	}



	#endregion


	#endregion

	#region HELPERS

	/// <summary>
	/// While a banner request is in progress, it returns early with a popup even when
	/// bSuppressPopups is true. That flag only hides the final message. After asking for a banner,
	/// it shortens GameVars.BannerAdSeconds to 8.
	/// </summary>
	public void DebugTestBannerAd(bool bSuppressPopups){
		// Do Nothing we are already loading
		if (AdBannerManager.isRequesting){
			PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , "Try again after banner is closed." , "" , "" , "OOPS!" , "" , delegate(int btnID, string result) {	 } );
			return;
		}
		
		AdBannerManager.Instance.ShowBannerAd(false , true);
		GameVars.BannerAdSeconds = 8;
		string msg = "Attempting to load Banner\n\nNOTE: Shortened dismiss timer to 8 seconds";
		if (!bSuppressPopups)
		PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , msg , "" , "" , "OK!" , "" , delegate(int btnID, string result) {	 } );
	}

	/// <summary>
	/// EventEnsureTime runs for every callback result. A result of 1 shows a completed popup in
	/// Main style, 0 shows a not-completed popup in Phone style, and any other value shows nothing.
	/// </summary>
	void DebugTestVideo( MyVideoProviders mvp ){
		D.LogD("Showing Video Ad: " + mvp);
		
		VideoMediation.ShowVideo( MyAdLocation.emailReward , mvp  , delegate(int result) {
			
			PanelMain.Instance.EventEnsureTime();
			if(result==1){
				PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , "Video Completed!" , "" , "" , "OK!" , "" , delegate(int btnID2, string result2) {	 } );
			}else if (result  == 0){
				PopupWindow.Instance.Show( PopupWindowStyle.Phone , "DEBUG" , "Video Reward Did Not Complete!" , "" , "" , "OK" , "" , delegate(int btnID2, string result2) {	 } );
			}
		} );
	}

	/// <summary>
	/// Uses the same result mapping as DebugTestVideo, but goes through VideoMediation.ShowAd with
	/// an ad provider value.
	/// </summary>
	void DebugTestAd( MyAdProviders mvp ){
		D.LogD("Showing Ad: " + mvp);
		
		VideoMediation.ShowAd( MyAdLocation.emailReward , mvp  , delegate(int result) {
			PanelMain.Instance.EventEnsureTime();
			if(result==1){
				PopupWindow.Instance.Show( PopupWindowStyle.Main , "DEBUG" , "Ad Completed!" , "" , "" , "OK!" , "" , delegate(int btnID2, string result2) {	 } );
			}else if (result  == 0){
				PopupWindow.Instance.Show( PopupWindowStyle.Phone , "DEBUG" , "Ad Reward Did Not Complete!" , "" , "" , "OK" , "" , delegate(int btnID2, string result2) {	 } );
			}
		} );
	}


	#endregion
}
