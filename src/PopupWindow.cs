using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class PopupWindow : MonoBehaviour
{
	// Window entry class 
	// Contains all the content for a window popup
	public class WindowEntry
	{
		public PopupWindowStyle style;
		public string title;
		public string content;
		public string icon;
		public string btn1;
		public string btn2;
		public string btn3;
		public System.Action<int, string> action;
		public string param1;
		public string param2;
		public string param3;
	}

	// Instance
	public static PopupWindow Instance;

	// Active flag
	[System.NonSerialized]
	public bool isVisible = false;

	// Backlock and window graphic
	public UIPanel Panel;
	public GameObject WindowFG;

	// Labels for all the buttons
	public UILabel LabelButton1;
	public UILabel LabelButton2;
	public UILabel LabelButton3;
	public UILabel LabelButtonX; 
	public UILabel LabelButtonPrev;
	public UILabel LabelButtonNext;
	public UILabel LabelButtonWide;

	// Buttons
	public UIButton Button1;
	public UIButton Button2;
	public UIButton Button3;
	public UIButton ButtonX;
	public UIButton ButtonPrev;
	public UIButton ButtonNext;
	public UIButton ButtonWide;

	// Window labels
	public UILabel LabelTitle;
	public UILabel LabelContent;
	public UILabel LabelStats;
	public UILabel LabelOffline;
	public UILabel LabelOfflineDouble;

	// Window icon and window graphic
	public UISprite Icon;
	public UISprite WindowBG;
	public UISprite SprCoin;
	public UISprite SprCoinDouble;

	// main legend that shows currency symbols and such
	public GameObject Legend;
	public GameObject LegendMetric;
	public GameObject LegendStandard;

	// Back-blocker and parent for all the objects in the window graphic
	// Remember that this object may be receieving button press events forwarded by other game objects
	public GameObject BGTint;
	public GameObject BundleParent;
	public GameObject OfflineDailyDoubleParent;
	public GameObject MainButtonsParent;
	public GameObject _EmailRewards;

	// Currently active window entry (used to determine some graphical stuff, and is re-inserted into the queue if the 
	// popup is on and suddenly has to close for something else
	private WindowEntry currentEntry;

	// List of all window entries that still have to show up in the queue
	private List<WindowEntry> lEntries = new List<WindowEntry>();

	// Function to call when the window closes
	private System.Action<int, string> aDone;

	// A window position, used by some of the setup stuff
	private Vector3 _WindowPosition = Vector3.zero;

	// Offline earn
	private Vector3 offlineCoinInitialPosition;

	// Start up
	// Set instance, make visibility false
	void Awake()
	{
		Instance = this;
		Panel.gameObject.SetActive(false);
	}

	// Short-form routines for a few common outco
	public void ShowMsg(PopupWindowStyle style, string title, string content, System.Action<int, string> action = null)
	{
		Show(style, title, content, string.Empty, string.Empty, "OK!", string.Empty, action);
	}

	public void ShowIAPWait( string msg )
	{
		if(string.IsNullOrEmpty(msg)) { msg = "Contacting Store..."; }
		Show (PopupWindowStyle.IAPWaiting, string.Empty, msg, string.Empty, string.Empty, string.Empty, string.Empty, null);
	}

	public void ShowIAPDisabled()
	{
		Instance.ShowMsg(PopupWindowStyle.Phone, "DEBUG", "Sorry, we can't take your money!\n\nIAP is disabled in this build.");
	}

	public void ShowDebugNotImplemented()
	{
		Instance.ShowMsg(PopupWindowStyle.Phone, "DEBUG", "Sorry, this is not yet implemented.");
	}

	// Full form command for showing a window popup
	public void Show(PopupWindowStyle style, string title, string content, string icon, string btn1, string btn2, string btn3 = "", System.Action<int, string> action = null, string param1 = "", string param2 = "", string param3 = "")
	{
		// If the random event is active, and it's not a reward.. queue it up but not at the end
		// (usually the random event has triggered an event that gives a reward, and the reward still has to show 
		// after the main RE via very specific script handling elsewhere). The Reward-type stuff is being taken 
		// care of after the random event actually closes.

		// Create the entry
		WindowEntry newEntry = new WindowEntry();
		newEntry.style = style;
		newEntry.title = title;
		newEntry.content = content;
		newEntry.icon = icon;
		newEntry.btn1 = btn1;
		newEntry.btn2 = btn2;
		newEntry.btn3 = btn3;
		newEntry.action = action;
		newEntry.param1 = param1;
		newEntry.param2 = param2;
		newEntry.param3 = param3;

		// Add to entry list
		if(RandomEvent.Instance.isVisible && style != PopupWindowStyle.Reward) { lEntries.Insert(0, newEntry); }
		else { lEntries.Add(newEntry); }

		// If the random event is up, and it's a reward, hold off, since the random event will open it when it closes
		if(RandomEvent.Instance.isVisible && style == PopupWindowStyle.Reward) { return; }

		// If Auto-tap is active, leave it alone until the user can see it
		if(PanelMain.Instance._currentTapBuff != BuffTapType.none) { return; }

		// Queue it up and show it
		ShowNext();
	}

	// Showing a popup right away, or now ... for whenever popups are dismissed

	public void ShowNext()
	{
		// Set before the coroutine starts so CloseWindowWaitQueue waits for the window to finish
		// appearing instead of closing nothing.
		_isQueueing = true;
		StartCoroutine(ShowNextCR());
	}

	private bool _isQueueing = false;

	/// <summary>
	/// Waits five frames, then shows at most one entry; a second call during those frames finds
	/// isVisible set and returns without taking another.
	/// </summary>
	private IEnumerator ShowNextCR()
	{
		// Give a few frames to button animations, etc, to settle in
		for(int i = 0; i < 5; i++) { yield return new WaitForEndOfFrame(); }

		// Don't show if we're visible already, or don't have anything to show
		if(isVisible || lEntries.Count == 0) { _isQueueing = false; yield break; }

		// Set before ShowNextActual so a concurrent ShowNextCR cannot dequeue a second entry.
		isVisible = true;

		// show it
		ShowNextActual();

		yield break;
	}

	// Main show routine that takes items off the queue
	public void ShowNextActual()
	{
		// Grab the first item from the list
		WindowEntry newEntry = lEntries[0];
		// Precondition: the queue is non-empty; callers other than ShowNextCR must check Count
		// first or indexing throws.
		lEntries.Remove(newEntry);
		// Kept so a bSave close can put this entry back at the front of the queue.
		currentEntry = newEntry;

		// Close bundle
		OfflineDailyDoubleParent.gameObject.SetActive(false);
		MainButtonsParent.gameObject.SetActive(true);

		// X button detection ... show X button if title starts with [X]
		if(newEntry.title.StartsWith("[X]")) 
		{
			// The "[X]" marker is removed from the stored entry, so a re-queued entry no longer
			// opens with the X button.
			newEntry.title = newEntry.title.Replace("[X]", string.Empty);
			ButtonX.gameObject.SetActive(true); 
		}
		else { ButtonX.gameObject.SetActive(false); }

		// Default content settings
		LabelTitle.text = newEntry.title;
		// Shared defaults are reset on every show because the window objects are reused and the
		// previous style may have changed them.
		LabelContent.transform.localPosition = new Vector3(0, -50, 0);
		LabelContent.alignment = NGUIText.Alignment.Automatic;
		LabelStats.gameObject.SetActive(false);
		Legend.SetActive(false);
		_EmailRewards.SetActive(false);
		SprCoin.gameObject.SetActive(false);
		LabelContent.fontSize = 28;
		LabelStats.fontSize = 28;
		ButtonPrev.gameObject.SetActive(false);
		ButtonNext.gameObject.SetActive(false);
		Icon.GetComponent<UIAnchor>().pixelOffset = new Vector2(0, -19);
		ButtonWide.isEnabled = true;
		// The wide button is hidden by default; only the gift reward turns it on, and button 2
		// setup depends on this state.
		ButtonWide.gameObject.SetActive(false);

		// Default button color theme
		string btnTheme1 = "Button-Red";
		string btnTheme2 = "Button-Green";
		string btnTheme3 = "Button-Green";
		PanelMain.Instance.EventEnsureTime(5.0f);

		float tX = 0.0f;
		float tY = 0.0f;

		// Setup per style
		switch(newEntry.style)
		{
			// Custom bundle
			case PopupWindowStyle.BundleOffer:
				WindowBG.SetDimensions(120, 134);
				WindowBG.spriteName = "Container-PopupDk" + EraManager.spriteSuffix;
				LabelContent.gameObject.SetActive(true);
				// The leading newlines push the text below the bundle graphics that share this
				// area.
				LabelContent.text = string.Format("\n\n\n\n\n\n\n\nBundle message not yet defined");
				LabelContent.SetDimensions(442, 245);
				BundleParent.SetActive(true);
				break;

			// News events - Lt theme, large content area
			case PopupWindowStyle.News:
				WindowBG.SetDimensions(120, 134);
				WindowBG.spriteName = "Container-PopupLt" + EraManager.spriteSuffix;
				LabelContent.gameObject.SetActive(true);
				LabelContent.transform.localPosition = new Vector3(0, -15, 0);
				LabelContent.SetDimensions(430, 400);
				LabelContent.text = newEntry.content;
				ButtonPrev.gameObject.SetActive(true);
				ButtonNext.gameObject.SetActive(true);
				// News always shows X, whatever the title says.
				ButtonX.gameObject.SetActive(true);
				SetNewsContent(newEntry.content);
				btnTheme2 = "Button-Pink";
				break;

			// Rewards emails
			case PopupWindowStyle.Email:
				WindowBG.SetDimensions(130, 140);
				WindowBG.spriteName = "Container-PopupLt" + EraManager.spriteSuffix;
				LabelContent.gameObject.SetActive(false);
				_EmailRewards.SetActive(true);
				break;

			// Legend
			case PopupWindowStyle.MoneyLegend:
				WindowBG.SetDimensions(112, 120);
				WindowBG.spriteName = "Container-PopupLt" + EraManager.spriteSuffix;
				LabelContent.gameObject.SetActive(false);
				Legend.SetActive(true);
				btnTheme1 = "Button-Blue";
				LegendMetric.gameObject.SetActive(true);
				LegendStandard.gameObject.SetActive(false);
				break;

			// Debug settings
			case PopupWindowStyle.Debug:
				WindowBG.SetDimensions(130, 134);
				WindowBG.spriteName = "Container-PopupDk" + EraManager.spriteSuffix;
				LabelContent.gameObject.SetActive(false);
				LabelStats.gameObject.SetActive(true);
				LabelStats.fontSize = 22;
				LabelStats.text = newEntry.content;
				break;

			// main dark popup with large content area ... no title by itself though, this title style has to add spaces for the content below
			case PopupWindowStyle.Main:
			case PopupWindowStyle.IAPWaiting:
			case PopupWindowStyle.PushMsg:
			case PopupWindowStyle.Rating:
				WindowBG.SetDimensions(120, 134);
				WindowBG.spriteName = "Container-PopupDk" + EraManager.spriteSuffix;
				LabelContent.gameObject.SetActive(true);
				LabelContent.SetDimensions(442, 245);
				LabelContent.text = newEntry.content;
				break;

			// the offline earn is dark, but has a little different layout 
			case PopupWindowStyle.Offline:
				WindowBG.SetDimensions(120, 134);
				WindowBG.spriteName = "Container-PopupDk" + EraManager.spriteSuffix;
				LabelContent.gameObject.SetActive(true);
				LabelContent.SetDimensions(442, 245);
				LabelContent.text = newEntry.param1;
				// Each amount label is measured in turn by printing it into LabelContent and
				// reading its width; the real content is printed last.
				tX = LabelContent.printedSize.x;
				LabelContent.text = newEntry.param3;
				// Uses printedSize.x, the width, because it offsets the double-coin label
				// horizontally further down.
				tY = LabelContent.printedSize.x;
				LabelContent.text = newEntry.content;
				LabelOffline.text = newEntry.param1;
				LabelOfflineDouble.text = newEntry.param3;
				// For the daily-double variant the special button group replaces the main buttons.
				if(newEntry.param2 == "DailyDouble") { OfflineDailyDoubleParent.gameObject.SetActive(true); MainButtonsParent.gameObject.SetActive(false); }
				break;

			// Default stuff type-stuff 
			case PopupWindowStyle.Phone:
			case PopupWindowStyle.Reward:
			case PopupWindowStyle.Share:
			case PopupWindowStyle.RoomUpgrade:
			case PopupWindowStyle.NoSkip:
				WindowBG.SetDimensions(118, 134);
				WindowBG.spriteName = "Container-PopupLt" + EraManager.spriteSuffix;
				LabelContent.gameObject.SetActive(true);
				LabelContent.SetDimensions(430, 400);
				LabelContent.text = newEntry.content;
				if(newEntry.param1 == "HyperbitGift50")
				{
					LabelContent.fontSize = 34;
					ButtonWide.gameObject.SetActive(true);
					// Must come after the wide button is activated, because button 2 setup checks
					// activeSelf and skips Button2 when the wide button is on.
					PanelMain.Instance.OnShowingHyperbitGiftWindowCR();
				}
				break;

			// Game Stats
			case PopupWindowStyle.Stats:
				btnTheme1 = "Button-Pink";
				WindowBG.SetDimensions(130, 150);
				WindowBG.spriteName = "Container-PopupDk" + EraManager.spriteSuffix;
				LabelContent.gameObject.SetActive(false);
				LabelStats.gameObject.SetActive(true);
				LabelStats.text = newEntry.content;
				break;

			// Tall Phone
			case PopupWindowStyle.TallPhone:
				WindowBG.SetDimensions(120, 180);
				WindowBG.spriteName = "Container-PopupLt" + EraManager.spriteSuffix;
				LabelContent.gameObject.SetActive(true);
				LabelContent.SetDimensions(430, 430);
				LabelContent.text = newEntry.content;
				LabelContent.alignment = NGUIText.Alignment.Left;
				Icon.GetComponent<UIAnchor>().pixelOffset = new Vector2(0, -14);
				LabelContent.transform.localPosition = new Vector3(0, -52, 0);
				break;
		}

		// Button 1 color hack
		if(newEntry.btn1.StartsWith("[blue]")) 
		{ 
			newEntry.btn1 = newEntry.btn1.Replace("[blue]", string.Empty);
			btnTheme1 = "Button-Blue";
		}

		// Buttons setup
		Button1.isEnabled = true;
		Button2.isEnabled = true;
		Button3.isEnabled = true;
		ButtonX.isEnabled = true;

		// An empty label hides the button, so callers choose how many buttons appear by which
		// strings they pass.
		if(!string.IsNullOrEmpty(newEntry.btn1))
		{
			Button1.gameObject.SetActive(true);
			LabelButton1.text = newEntry.btn1;
			// SHARE buttons are pink, and their click handlers leave the window open.
			if(newEntry.btn1.StartsWith("SHARE")) { btnTheme1 = "Button-Pink"; }
		}
		else { Button1.gameObject.SetActive(false); }

		if(!string.IsNullOrEmpty(newEntry.btn2)) 
		{ 
			if(!ButtonWide.gameObject.activeSelf) { Button2.gameObject.SetActive(true); }
			LabelButton2.text = newEntry.btn2; 
			// The wide button shows the button 2 text and reports through the same button 2
			// handler.
			LabelButtonWide.text = newEntry.btn2;
		}
		else { Button2.gameObject.SetActive(false); }

		if(!string.IsNullOrEmpty(newEntry.btn3)) 
		{ 
			Button3.gameObject.SetActive(true);
			LabelButton3.text = newEntry.btn3; 
			if(newEntry.btn3.StartsWith("SHARE")) { btnTheme3 = "Button-Pink"; }
		}
		else { Button3.gameObject.SetActive(false); }

		// Icon
		if(!string.IsNullOrEmpty(newEntry.icon))
		{
			Icon.gameObject.SetActive(true);

			Icon.spriteName = newEntry.icon;
			Icon.MakePixelPerfect();
			// Icons are drawn at three times pixel size unless a case below scales them
			// differently.
			Icon.transform.localScale = new Vector3(3, 3, 1);
			float desiredHeight = 85;

			// special sizing
			if(Icon.spriteName.StartsWith("GetHyperbits"))
			{
				// This height is only temporary; the general resize after the chain replaces it.
				WindowBG.SetDimensions((int)WindowBG.localSize.x, 115);
			}
			else if(Icon.spriteName == "App-Icon-Help")
			{
				Icon.transform.localScale = new Vector3(6, 6, 1);
			}
			else if(Icon.spriteName == "App-Icon-Store")
			{
				Icon.transform.localScale = new Vector3(4, 4, 1);
			}
			else if(Icon.spriteName == "ExchangeCoin4")
			{
				Icon.MakePixelPerfect();
				LabelContent.transform.localPosition = new Vector3(0, -43, 0);
			}
			else if(Icon.spriteName == "HelpProgressBar")
			{
				LabelContent.transform.localPosition = new Vector3(0, -28, 0);
				desiredHeight -= 10;
			}
			else if(Icon.spriteName == "CardsIcon")
			{
				Icon.transform.localScale = new Vector3(4, 4, 1);
			}
			else if(newEntry.style == PopupWindowStyle.TallPhone || newEntry.style == PopupWindowStyle.News || newEntry.style == PopupWindowStyle.PushMsg)
			{
				// special case for 'Tall Phone'
			}
			else // default
			{
				LabelContent.transform.localPosition = new Vector3(0, -68, 0);
				desiredHeight += 10;
			}

			// update window frame
			float t = (desiredHeight+(LabelContent.printedSize.y/4.0f));
			WindowBG.SetDimensions((int)WindowBG.localSize.x, (int)t);
		}
		else
		{
			Icon.gameObject.SetActive(false);

			// update Window Frame .... there's no icon
			if(newEntry.style != PopupWindowStyle.MoneyLegend && newEntry.style != PopupWindowStyle.Email)
			{
				// The same quarter-of-text rule with a 55 base: 200 px of text gives 105.
				float t = 55.0f + (LabelContent.printedSize.y / 4.0f);
				WindowBG.SetDimensions((int)WindowBG.localSize.x, (int)t);
				LabelContent.transform.localPosition = new Vector3(0, 16, 0);
			}
		}

		// re-position text of windows with blank title (blank title has space for title in clear)
		if(string.IsNullOrEmpty(newEntry.title) && newEntry.style != PopupWindowStyle.IAPWaiting)
		{
			Vector3 currentPos = LabelContent.transform.localPosition;

			LabelContent.transform.localPosition = new Vector3(currentPos.x, currentPos.y + 24, currentPos.z);
			WindowBG.SetDimensions((int)WindowBG.localSize.x, (int)WindowBG.localSize.y - 12);
		}

		// main settings
		aDone = newEntry.action;
		_WindowPosition = new Vector3(0, 0, 0);

		// Fine special setup per event type
		switch(newEntry.style)
		{
			// Room Upgrade is blue, not red (because of carefulconcern)
			case PopupWindowStyle.RoomUpgrade:
				btnTheme1 = "Button-Blue";
				break;

			// Rating is blue not red
			case PopupWindowStyle.Rating:
				btnTheme1 = "Button-Blue";
				ButtonX.gameObject.SetActive(true);
				break;

			case PopupWindowStyle.PushMsg:
				// Scales the icon to about 100 px high, rounded to a whole factor; a 50 px sprite
				// gives a factor of 2.
				float s = Mathf.RoundToInt(100.0f / Icon.localSize.y);
				Icon.transform.localScale = new Vector3(s, s, 1);
				break;

			case PopupWindowStyle.Reward:
				_WindowPosition = new Vector3(0, 150, 0);
				break;

			case PopupWindowStyle.Share:
				_WindowPosition = new Vector3(0, 250, 0);
				break;
			case PopupWindowStyle.Email:
				break;

			case PopupWindowStyle.Stats:
			case PopupWindowStyle.Debug:
				Icon.transform.localScale = new Vector3(2, 2, 1);
				// The height is recomputed from the stats label, replacing the content-based
				// height set earlier.
				float newHeight = (77.0f + (LabelStats.printedSize.y / 4.0f));
				WindowBG.SetDimensions((int)WindowBG.localSize.x, (int)newHeight);
				break;

			// News events start with the message from the store and update as the ticker/headline cycles
			case PopupWindowStyle.News:
				// News needs a non-null action; it is called with -1 and "init" so the caller can
				// fill in the first headline.
				aDone(-1, "init");
				break;

			case PopupWindowStyle.Offline:
				SprCoin.gameObject.SetActive(true);
				// The coin start position is saved so that closing with button 3 or X can put it
				// back before the next offline window.
				offlineCoinInitialPosition = SprCoin.transform.localPosition;
				// Centres the coin and amount pair by moving the coin left by half the width of
				// the amount text.
				SprCoin.transform.localPosition = new Vector3(SprCoin.transform.localPosition.x - (tX / 2.0f), -86.3f, 0);
				LabelOfflineDouble.transform.localPosition = new Vector3(SprCoinDouble.transform.localPosition.x + (tY / 2.0f), LabelOfflineDouble.transform.localPosition.y, 0);
				break;

			// otherwise do nothing - a little redundant but its to be safe...
			default:
				break;
		}

		// Set theme colors
		Button1.GetComponent<UISprite>().spriteName = btnTheme1;
		Button1.normalSprite = btnTheme1;
		SetLabelColors(LabelButton1, btnTheme1);

		Button2.GetComponent<UISprite>().spriteName = btnTheme2;
		Button2.normalSprite = btnTheme2;
		SetLabelColors(LabelButton2, btnTheme2);

		ButtonWide.GetComponent<UISprite>().spriteName = btnTheme2;
		ButtonWide.normalSprite = btnTheme2;
		SetLabelColors(LabelButtonWide, btnTheme2);

		Button3.GetComponent<UISprite>().spriteName = btnTheme3;
		Button3.normalSprite = btnTheme3;
		SetLabelColors(LabelButton3, btnTheme3);

		// auto-tap seemed to go crazy with this window, always stop auto-tap
		CoinSpawnCollider.StopAutoTap();

		// do the actual show
		StartCoroutine(WindowAnimateOnCR());
	}

	/// <summary>
	/// Unknown sprite names leave the label colours unchanged; green buttons use dark text and the
	/// others use light text.
	/// </summary>
	public void SetLabelColors(UILabel lbl, string sprName)
	{
		switch(sprName)
		{
			case "Button-Red":
			case "Button-Blue":
			case "Button-Pink":
				lbl.color = Color.white;
				lbl.effectColor = new Color32(0, 0, 0, 150);
				break;

			case "Button-Green":
				lbl.color = Color.black;
				lbl.effectColor = new Color32(255, 255, 255, 150);
				break;
		}
	}

	// Handles animation/tween part of appearing window
	private IEnumerator WindowAnimateOnCR()
	{
		// Skips the animation if the window was closed during the wait frames.
		if(!isVisible) { yield break; }

		// Kill any tweens and activate panel 
		HOTween.Kill(WindowFG.transform);
		Panel.gameObject.SetActive(true);

		// Make sure window is 'shown' before adjusting anything
		WindowFG.transform.localScale = new Vector3(1, 1, 1);

		// make sure buttons are the right size before repositioning for different button counts
		ResetButtonAnchors();

		// make sure 2-button layout is adjusted (if there are 2)
		LabelButton1.transform.localPosition = new Vector3(LabelButton1.transform.localPosition.x, 0.5f, LabelButton1.transform.localPosition.z);
		LabelButton3.transform.localPosition = new Vector3(LabelButton3.transform.localPosition.x, 0.5f, LabelButton3.transform.localPosition.z);

		// Default easetime and type
		float easeTime = 0.75f;
		EaseType easeType = EaseType.EaseOutBounce;

		// No icon? Settle in quick
		if(!Icon.gameObject.activeSelf) { easeTime = 0.5f; easeType = EaseType.EaseOutQuint; }

		// Cleared here, before the tween, which frees CloseWindowCR to go ahead one frame later.
		_isQueueing = false;

		BGTint.SetActive(true);

		HOTween.Kill(WindowFG.transform);
		WindowFG.transform.localScale = new Vector3(0, 0, 0);
		WindowFG.transform.localPosition = _WindowPosition;
		WindowFG.transform.localEulerAngles = new Vector3(0, 0, 0);
		HOTween.To(WindowFG.transform, easeTime, new TweenParms().Prop("localScale", new Vector3(1, 1, 1), false).Ease(easeType).OnComplete(delegate()
		{
			// Activate button?
			(BGTint.GetComponent<UIButton>()).enabled = true;
		}));
	}

	// Close window method 
	// Optional false argument that closes this window but doesn't show the next one (used with notes and room upgrades)
	public void CloseAll()
	{
		// The current window is not re-queued; it closes normally after the queue is emptied.
		lEntries.Clear();
		CloseWindow(false);
	}

	public void CloseWindow(bool bSave = false)
	{
		CloseWindowActual(bSave);
	}

	public void CloseWindowWaitQueue(bool bSave = false)
	{
		// Use this right after Show, so the close waits until the window has actually started
		// appearing.
		StartCoroutine(CloseWindowCR(bSave));
	}

	private IEnumerator CloseWindowCR(bool bSave)
	{
		// Waits for the show coroutine to finish, then one more frame.
		while(_isQueueing) { yield return new WaitForEndOfFrame(); }

		// wait one more frame after _isQueueing has stopped (the popup window hasn't had 
		// enough time to animate in to begin animating out)
		yield return new WaitForEndOfFrame();

		CloseWindowActual(bSave);
	}

	private void CloseWindowActual(bool bSave = false)
	{
		// Already done
		if(!isVisible) { BGTint.SetActive(false); return; }
		isVisible = false;

		// Special cases
		if(bSave)
		{
			// note, for when the notes are up
			Panel.gameObject.SetActive(false);
			// A saved entry goes back to the front and nothing else shows; the caller must call
			// ShowNext later.
			if(currentEntry != null) { lEntries.Insert(0, currentEntry); currentEntry = null; return; }
			if(!RandomEvent.Instance.isVisible) { ShowNext(); }
		}
		else
		{
			// If there are no pending windows, hide the tint
			if(lEntries.Count == 0) { BGTint.SetActive(false); }
			// Precondition: currentEntry is non-null here, which holds after any ShowNextActual.
			if(currentEntry.style == PopupWindowStyle.Share)
			{
				// Share is a special case because it doesn't animate like the rest, so animating below would cause a perma-black screen
				Panel.gameObject.SetActive(false);
				if(!RandomEvent.Instance.isVisible) { ShowNext(); }
			}
			else
			{
				BGTint.SetActive(false);
				(BGTint.GetComponent<UIButton>()).enabled = false;

				HOTween.Kill(WindowFG.transform);
				HOTween.To(WindowFG.transform, 0.5f,
				new TweenParms().Prop("localPosition", new Vector3(-800, 0, 0), true)
				.Prop("localScale", new Vector3(0, 0, 0), false)
				.Prop("localEulerAngles", new Vector3(0, 0, -360), true).Ease(EaseType.Linear).OnComplete(delegate()
				{
					// Close & Show Next
					Panel.gameObject.SetActive(false);
					// The next window opens only after the exit tween finishes, and not while the
					// random event is up.
					if(!RandomEvent.Instance.isVisible) { ShowNext(); }
				}));
			}
		}

		if(PanelMain.Instance._DebugFastMode) { PanelMain.Instance.Invoke("BoxSpawnCheck", 0.1f); }
	}

	// Button-press handlers
	public void Click_Button1()
	{
		// The callback runs before closing and gets the label text as it stands, after any
		// "[blue]" was stripped.
		if(aDone != null) { aDone(1, LabelButton1.text); }
		if(LabelButton1.text.StartsWith("SHARE")) { return; }
		switch(currentEntry.style)
		{
			case PopupWindowStyle.Stats:
			case PopupWindowStyle.News:
				// never close these
				break;

			case PopupWindowStyle.MoneyLegend:
				// The legend button switches between units, and its label names the other unit.
				if(LegendMetric.gameObject.activeInHierarchy)
				{ LegendMetric.gameObject.SetActive(false); LegendStandard.gameObject.SetActive(true); LabelButton1.text = "METRIC"; }
				else
				{ LegendMetric.gameObject.SetActive(true); LegendStandard.gameObject.SetActive(false); LabelButton1.text = "STANDARD"; }
				break;

			default:
				CloseWindow();
				break;
		}
	}

	public void Click_Button2()
	{
		if(aDone != null) { aDone(2, LabelButton2.text); }
		// The News buttons cycle the content and leave the window open.
		if(currentEntry.style == PopupWindowStyle.News) { return; }
		CloseWindow();
	}

	public void Click_Button3()
	{
		if(aDone != null) { aDone(3, LabelButton3.text); }
		if(LabelButton3.text.StartsWith("SHARE")) { return; }
		if(currentEntry.style == PopupWindowStyle.News) { return; }
		if(currentEntry.style == PopupWindowStyle.Offline) { SprCoin.transform.localPosition = offlineCoinInitialPosition; }
		if(currentEntry.style == PopupWindowStyle.BundleOffer) { BundleParent.SetActive(false); }
		CloseWindow();
	}

	public void Click_ButtonX()
	{
		// NoSkip windows ignore X completely, and the callback is not told.
		if(currentEntry.style == PopupWindowStyle.NoSkip) { return; }
		// X reports 4 to the callback.
		if(aDone != null) { aDone(4, LabelButtonX.text); }
		if(currentEntry.style == PopupWindowStyle.Offline) { SprCoin.transform.localPosition = offlineCoinInitialPosition; }
		if(currentEntry.style == PopupWindowStyle.BundleOffer) { BundleParent.SetActive(false); }
		CloseWindow();
	}

	// Fix buttons 
	// Buttons anchors sometimes shift around for some reason (using HOTween), this will fix the anchors and positioning
	public void ResetButtonAnchors()
	{
		Button1.GetComponent<UISprite>().ResetAndUpdateAnchors();
		Button2.GetComponent<UISprite>().ResetAndUpdateAnchors();
		Button3.GetComponent<UISprite>().ResetAndUpdateAnchors();
		ButtonWide.GetComponent<UISprite>().ResetAndUpdateAnchors();

		LabelButton1.ResetAndUpdateAnchors();
		LabelButton2.ResetAndUpdateAnchors();
		LabelButton3.ResetAndUpdateAnchors();
		LabelButtonWide.ResetAndUpdateAnchors();
	}

	// Change window style to news and setup content
	public void SetNewsContent(string text)
	{
		// Set new content
		LabelContent.text = text;

		// Make window size fit content
		float newHeight = (75.0f + (LabelContent.printedSize.y/4.0f));
		WindowBG.SetDimensions((int)WindowBG.localSize.x, (int)newHeight);

		// Update button anchors
		ResetButtonAnchors();
	}
}
