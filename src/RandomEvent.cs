using System;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using Holoville.HOTween;
using GoogleFu;

using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Random event cards. Show (PanelMain.EventSpawnCheck) puts up the cards icon, and a tap on it
/// calls ShowReal, which deals an event of the current era from the random event sheet and shows it
/// on Panel. A good event can be doubled and a bad one skipped, for hyperbits or by watching a
/// video; Card Master doubles good events for free. The event up is kept in the save
/// (randomEvent* keys) until it is dealt with, so quitting does not get rid of it.
/// </summary>
public class RandomEvent : MonoBehaviour
{
	// Videos watched today to skip or double a card, capped by GameVars.EventVideoViewsMax
	public static int _PremiumVideoCount = 0;

	// The card
	public GameObject Panel;
	public UILabel _LabelTitle;
	public UILabel _LabelEvent;
	public UILabel _LabelEffect;
	public UISprite _SprIcon;
	public GameObject _ButtonOK;
	public GameObject _ButtonHb;
	public UILabel _LabelButtonHb;
	public GameObject _ButtonVideo;
	public UILabel _LabelButtonVideo;

	[NonSerialized]
	public bool isVisible = false;

	private static RandomEvent _instance;

	public static RandomEvent Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<RandomEvent>();
			}
			return _instance;
		}
	}

	// The event up now
	private RandomEventEntry _current;
	private int _currentNum;		// the sheet row's number (randomEventPicked)
	private float _fMinutes;		// how long it lasts, or how many minutes of income it is worth (randomEventMinutes)
	private long _lMod;				// multiplier, hyperbit amount or investment level, by type (randomEventMod)
	private long _lHbCost;			// hyperbits to skip or double it (randomEventHb)
	private bool _isWaitingForVideo;

	// This era's rows of the sheet
	private List<DB_RandomEventsRow> _lRows;
	private GameEra _rowsEra = GameEra.none;

	private static readonly int[] EventMinutes = { 10, 20, 30 };
	private const int GainPassiveMod = 2;
	private const int GainHyperbitsMax = 3;

	void Awake()
	{
		_instance = this;

		if (Panel != null)
		{
			Panel.SetActive(false);
		}
	}

	#region Show

	public void Show()
	{
		if (isVisible)
		{
			return;
		}

		// The cards icon comes first; tapping it shows the card
		if (RandomCardsIcon.Instance != null)
		{
			PanelMain.Instance.EventResetTimer();
			RandomCardsIcon.Instance.SpawnIcon();
			return;
		}

		ShowReal();
	}

	public void ShowReal()
	{
		if (isVisible)
		{
			return;
		}

		PanelMain pm = PanelMain.Instance;

		// Something else has the screen: try again a little later
		if (SmartPhone.Instance.isPhoneOpen || PopupWindow.Instance.isVisible || Avatar.Instance.isCustomizerOpen
			|| pm._currentTapBuff != BuffTapType.none || TimeTravelSequence.isTraveling)
		{
			pm.EventEnsureTime(10f);
			return;
		}

		// A card left open last time comes back first
		if (!RestoreSaved() && !PickNew())
		{
			// Nothing would happen to this player now
			pm.EventResetTimer();
			return;
		}

		SaveCurrent();
		isVisible = true;
		FillCard();

		ShippingBox.SetVisible(false);
		if (SpeechBubble.Instance.isVisible)
		{
			SpeechBubble.Instance.CloseWindow(false, false);
		}

		SoundManager.PlaySound(IsGood(_current.type) ? SoundName.fanfare1 : SoundName.PowerDown);

		HOTween.Kill(Panel.transform);
		Panel.SetActive(true);
		Panel.transform.localScale = Vector3.zero;
		HOTween.To(Panel.transform, 0.4f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutQuint));
	}

	void FillCard()
	{
		bool bGood = IsGood(_current.type);
		bool bCardMaster = bGood && PanelMain.Instance._IAPCardMaster;

		_LabelTitle.text = bGood ? "GOOD NEWS!" : "BAD NEWS!";
		_LabelEvent.text = PanelMain.Instance.ProcessGameText(_current.desc);
		_LabelEffect.text = EffectText(bCardMaster ? 2 : 1);
		if (bCardMaster)
		{
			_LabelEffect.text += "\nDOUBLED by Card Master!";
		}
		_SprIcon.spriteName = IconName(_current.type);

		// Card Master has doubled it already; hyperbits are not bought with hyperbits
		bool bHbOption = !bCardMaster && _current.type != RandomEventType.GainHyperbits;
		bool bVideoOption = !bCardMaster && _PremiumVideoCount < GameVars.EventVideoViewsMax
			&& VideoMediation.VideoOffersAvailable(MyAdLocation.cardEvent);
		string verb = bGood ? "DOUBLE" : "SKIP";

		_ButtonOK.SetActive(true);
		_ButtonHb.SetActive(bHbOption);
		_LabelButtonHb.text = string.Format("{0}\n{1} Hb", verb, _lHbCost);
		_ButtonVideo.SetActive(bVideoOption);
		_LabelButtonVideo.text = string.Format("{0}\nWATCH VIDEO", verb);
	}

	#endregion

	#region Buttons

	public void Click_OK()
	{
		if (!isVisible)
		{
			return;
		}

		if (IsGood(_current.type) && PanelMain.Instance._IAPCardMaster)
		{
			Resolve(2, "CardMaster");
			return;
		}

		Resolve(1, "Accept");
	}

	public void Click_Hb()
	{
		if (!isVisible)
		{
			return;
		}

		PanelMain pm = PanelMain.Instance;
		bool bGood = IsGood(_current.type);

		// Not enough: offers to get more
		if (!pm.HyperbitCheck(_lHbCost, true, IAPSource.none))
		{
			return;
		}

		PanelMain.HyperbitSpendType spendType = bGood ? PanelMain.HyperbitSpendType.CardDouble : PanelMain.HyperbitSpendType.CardSkip;
		if (!pm.HyperbitSpend(spendType, _lHbCost, true, _ButtonHb))
		{
			return;
		}

		Resolve(bGood ? 2 : 0, "Hyperbits");
	}

	public void Click_Video()
	{
		if (!isVisible || _isWaitingForVideo)
		{
			return;
		}

		if (_PremiumVideoCount >= GameVars.EventVideoViewsMax)
		{
			return;
		}

		_isWaitingForVideo = true;
		VideoMediation.ShowVideo(MyAdLocation.cardEvent, MyVideoProviders.all, delegate(int result)
		{
			_isWaitingForVideo = false;

			if (result == 1)
			{
				_PremiumVideoCount++;
				MySettings.Save(SaveKeys.premiumVideoCount, _PremiumVideoCount);
				SkipOrDoubleNow();
			}
			else if (result == 0)
			{
				PopupWindow.Instance.Show(PopupWindowStyle.Phone, "OOPS", "Either something went wrong or you canceled before finishing the video.", string.Empty, string.Empty, "OK", string.Empty, delegate {});
			}
		});
	}

	/// <summary>
	/// Deals with the card up now as if it were paid for: a good event is doubled, a bad one
	/// skipped.
	/// </summary>
	public void SkipOrDoubleNow()
	{
		if (!isVisible)
		{
			return;
		}

		Resolve(IsGood(_current.type) ? 2 : 0, "SkipOrDouble");
	}

	/// <summary>
	/// Closes the card and applies the event factor times (0 = skipped, 2 = doubled).
	/// </summary>
	void Resolve(int factor, string choice)
	{
		if (!isVisible)
		{
			return;
		}

		isVisible = false;
		MySettings.Save(SaveKeys.randomEventUp, false);

		HOTween.Kill(Panel.transform);
		HOTween.To(Panel.transform, 0.25f, new TweenParms().Prop("localScale", Vector3.zero).Ease(EaseType.EaseOutQuint).OnComplete(() =>
		{
			if (!isVisible)
			{
				Panel.SetActive(false);
			}
		}));

		bool bGood = IsGood(_current.type);
		MyFlurry.LogEvent(FlurryEvent.RandomCardEvent, FlurryParams.Type, _current.type.ToString(), FlurryParams.Choice, choice, FlurryParams.Skipped, factor == 0 ? "Yes" : "No");

		ShippingBox.SetVisible(true);

		if (factor > 0)
		{
			Apply(factor);

			string response = null;
			if (!string.IsNullOrEmpty(_current.CharResponse))
			{
				response = PanelMain.Instance.ProcessGameText(_current.CharResponse);
			}
			SpeechBubble.Instance.CharEventResponse(bGood, response);
		}

		PanelMain.Instance.EventResetTimer();

		// Popups held back while the card was up show now (a tap buff shows them when it ends)
		if (PanelMain.Instance._currentTapBuff == BuffTapType.none)
		{
			PopupWindow.Instance.ShowNext();
		}
	}

	#endregion

	#region Events

	public void OnEraChange()
	{
		// The next card is dealt from the new era's rows
		_lRows = null;
	}

	static bool IsGood(RandomEventType type)
	{
		switch (type)
		{
			case RandomEventType.GainHyperbits:
			case RandomEventType.GainMoney:
			case RandomEventType.GainPassive:
			case RandomEventType.GainTap:
				return true;
		}
		return false;
	}

	static bool ParseType(DB_RandomEventsRow row, out RandomEventType type)
	{
		type = RandomEventType.GainMoney;
		if (string.IsNullOrEmpty(row._type) || !Enum.IsDefined(typeof(RandomEventType), row._type))
		{
			return false;
		}

		type = (RandomEventType)Enum.Parse(typeof(RandomEventType), row._type);
		return true;
	}

	// Whether the event would do anything to this player now
	bool CanHappen(RandomEventType type)
	{
		PanelMain pm = PanelMain.Instance;
		switch (type)
		{
			case RandomEventType.GainPassive:
			case RandomEventType.LosePassive:
				return pm._biPassiveBTCBase > 0;

			case RandomEventType.LoseMoney:
				return pm._biPassiveBTCBase > 0 && pm._currentBTC > 0;

			case RandomEventType.LoseInvestment:
				return FindOwnedInvestment(-1) != null;

			case RandomEventType.LoseLevel:
				// The sheet marks these rows "not used"
				return false;
		}
		return true;
	}

	List<DB_RandomEventsRow> GetEraRows()
	{
		if (_lRows != null && _rowsEra == EraManager.currentEra)
		{
			return _lRows;
		}

		_rowsEra = EraManager.currentEra;
		_lRows = new List<DB_RandomEventsRow>();
		foreach (DB_RandomEventsRow row in DB_RandomEvents.Instance.Rows)
		{
			if (row._era == (int)_rowsEra)
			{
				_lRows.Add(row);
			}
		}

		// The sheet has rows for the first two eras only; later eras use the first era's
		if (_lRows.Count == 0)
		{
			foreach (DB_RandomEventsRow row in DB_RandomEvents.Instance.Rows)
			{
				if (row._era == (int)GameEra.Modern)
				{
					_lRows.Add(row);
				}
			}
		}

		return _lRows;
	}

	void SetCurrent(DB_RandomEventsRow row, RandomEventType type)
	{
		_current = new RandomEventEntry();
		_current.type = type;
		_current.desc = row._eventtext;
		_current.CharResponse = row._charresponse;
		_currentNum = row._num;
	}

	bool PickNew()
	{
		List<DB_RandomEventsRow> lCandidates = new List<DB_RandomEventsRow>();
		foreach (DB_RandomEventsRow row in GetEraRows())
		{
			RandomEventType t;
			if (ParseType(row, out t) && CanHappen(t))
			{
				lCandidates.Add(row);
			}
		}

		if (lCandidates.Count == 0)
		{
			return false;
		}

		DB_RandomEventsRow pick = lCandidates[UnityEngine.Random.Range(0, lCandidates.Count)];
		RandomEventType type;
		ParseType(pick, out type);
		SetCurrent(pick, type);

		_fMinutes = EventMinutes[UnityEngine.Random.Range(0, EventMinutes.Length)];
		_lMod = 0;
		switch (type)
		{
			case RandomEventType.GainPassive:
				_lMod = GainPassiveMod;
				break;

			case RandomEventType.GainTap:
				_lMod = GameVars.BoxTapX;
				_fMinutes = GameVars.BoxTapSeconds / 60f;
				break;

			case RandomEventType.GainHyperbits:
				_lMod = UnityEngine.Random.Range(1, GainHyperbitsMax + 1);
				break;

			case RandomEventType.LoseInvestment:
				_lMod = FindOwnedInvestment(-1).level;
				break;
		}

		// A hyperbit is worth HbMinuteWorth minutes of income
		_lHbCost = Math.Max(1L, (long)Math.Round(_fMinutes / GameVars.HbMinuteWorth));

		return true;
	}

	bool RestoreSaved()
	{
		if (!MySettings.Load(SaveKeys.randomEventUp, false))
		{
			return false;
		}

		int num = MySettings.Load(SaveKeys.randomEventPicked, 0);
		DB_RandomEventsRow found = null;
		foreach (DB_RandomEventsRow row in DB_RandomEvents.Instance.Rows)
		{
			if (row._num == num)
			{
				found = row;
				break;
			}
		}

		RandomEventType type;
		if (found == null || !ParseType(found, out type) || !CanHappen(type))
		{
			MySettings.Save(SaveKeys.randomEventUp, false);
			return false;
		}

		SetCurrent(found, type);
		_fMinutes = MySettings.Load(SaveKeys.randomEventMinutes, 0f);
		_lMod = MySettings.Load(SaveKeys.randomEventMod, 0L);
		_lHbCost = Math.Max(1L, MySettings.Load(SaveKeys.randomEventHb, 0L));

		if (type == RandomEventType.LoseInvestment && FindOwnedInvestment((int)_lMod) == null)
		{
			_lMod = FindOwnedInvestment(-1).level;
		}

		return true;
	}

	void SaveCurrent()
	{
		MySettings.Save(SaveKeys.randomEventUp, true);
		MySettings.Save(SaveKeys.randomEventPicked, _currentNum);
		MySettings.Save(SaveKeys.randomEventMinutes, _fMinutes);
		MySettings.Save(SaveKeys.randomEventMod, _lMod);
		MySettings.Save(SaveKeys.randomEventHb, _lHbCost);
	}

	/// <summary>
	/// The owned investment of that level, or with level -1 a random owned one; null if none.
	/// </summary>
	InvestmentEntry FindOwnedInvestment(int level)
	{
		List<InvestmentEntry> lOwned = new List<InvestmentEntry>();
		foreach (InvestmentEntry ie in GameDB.Instance._dbInvestments)
		{
			if (ie.qty <= 0)
			{
				continue;
			}

			if (ie.level == level)
			{
				return ie;
			}
			lOwned.Add(ie);
		}

		if (level >= 0 || lOwned.Count == 0)
		{
			return null;
		}

		return lOwned[UnityEngine.Random.Range(0, lOwned.Count)];
	}

	// Seconds of the event's minutes, as the coin spawner counts them
	long EventSeconds(int factor)
	{
		return (long)Mathf.Round(_fMinutes * 60f * factor);
	}

	// Base income for the event's minutes, never more than the player has
	BigInteger LossAmount()
	{
		PanelMain pm = PanelMain.Instance;
		if (pm._currentBTC <= 0)
		{
			return 0;
		}

		BigInteger loss = pm._biPassiveBTCBase * EventSeconds(1);
		if (loss > pm._currentBTC)
		{
			loss = pm._currentBTC;
		}
		return loss;
	}

	string EffectText(int factor)
	{
		PanelMain pm = PanelMain.Instance;
		switch (_current.type)
		{
			case RandomEventType.GainMoney:
				// As SpawnCoin's coin blast counts it: base income per second times seconds, at
				// least one coin a second
				BigInteger gain = pm._biPassiveBTCBase * EventSeconds(factor);
				if (gain < EventSeconds(factor))
				{
					gain = EventSeconds(factor);
				}
				return string.Format("+{0} bitcoins", QuameFen.SizeSuffixBig(gain, "{0:0.##}"));

			case RandomEventType.LoseMoney:
				return string.Format("-{0} bitcoins", QuameFen.SizeSuffixBig(LossAmount(), "{0:0.##}"));

			case RandomEventType.GainPassive:
				return string.Format("{0}x Investment income for {1:0} minutes", _lMod, _fMinutes * factor);

			case RandomEventType.LosePassive:
				return string.Format("No Investment income for {0:0} minutes", _fMinutes);

			case RandomEventType.GainTap:
				return string.Format("{0}x Tap value for {1} seconds", _lMod, EventSeconds(factor));

			case RandomEventType.GainHyperbits:
				return string.Format("+{0} Hyperbits", _lMod * factor);

			case RandomEventType.LoseInvestment:
				InvestmentEntry ie = FindOwnedInvestment((int)_lMod);
				return string.Format("Lose 1 {0}", ie != null ? ie.name : "Investment");
		}
		return string.Empty;
	}

	static string IconName(RandomEventType type)
	{
		switch (type)
		{
			case RandomEventType.GainPassive:
				return "IconEvent-InvestUp";
			case RandomEventType.GainTap:
				return "IconEvent-TapSpeedUp";
			case RandomEventType.GainMoney:
				return "ExchangeCoin4";
			case RandomEventType.GainHyperbits:
				return "GetHyperbits1";
		}
		return "CardsIcon";
	}

	void Apply(int factor)
	{
		PanelMain pm = PanelMain.Instance;
		switch (_current.type)
		{
			case RandomEventType.GainMoney:
				pm.SpawnCoin(CoinSourceType.CardEvent, PanelMain.SpawnMode.spawnCoins, EventSeconds(factor));
				break;

			case RandomEventType.LoseMoney:
				BigInteger loss = LossAmount();
				if (loss > 0)
				{
					pm.SpawnCoin(CoinSourceType.CardEvent, PanelMain.SpawnMode.loseCoins, 0, null, loss);
				}
				break;

			case RandomEventType.GainPassive:
				pm.BuffStartPassive(_fMinutes * 60f * factor, (int)_lMod);
				break;

			case RandomEventType.LosePassive:
				pm.BuffStartPassive(_fMinutes * 60f, 0);
				break;

			case RandomEventType.GainTap:
				pm.BuffStartTap(EventSeconds(factor), _lMod);
				break;

			case RandomEventType.GainHyperbits:
				pm.SpawnCoin(CoinSourceType.CardEvent, PanelMain.SpawnMode.spawnHyperbit, _lMod * factor);
				break;

			case RandomEventType.LoseInvestment:
				InvestmentEntry ie = FindOwnedInvestment((int)_lMod);
				if (ie != null)
				{
					pm.Inv_Lose(ie);
				}
				break;
		}
	}

	#endregion
}
