// The game's own enums that no other file declares (NoUWP.cs holds the rest).

/// <summary>
/// The numbers match the sheets' _Era column and are saved (EraCurrent, era-specific keys): none
/// is 0 and the default, last closes the range.
/// </summary>
public enum GameEra
{
	none = 0,
	Modern = 1,
	Prehistoric = 2,
	Futuretopia = 3,
	DungeonsBitcoins = 4,
	last = 5
}

/// <summary>
/// Room slots. Sheet slot names are parsed with Enum.Parse after spaces and "/" are removed, so
/// "Side Desk" reads as SideDesk. None (0) is the control item the room setup skips; Header is
/// the slot name of the section header rows in the store lists.
/// </summary>
public enum UpgradeSlot
{
	None = 0,
	Room,
	DeskChair,
	Computer,
	Poster,
	PictureFrame,
	Bookcase,
	Lamp,
	SideDesk,
	Pet,
	PetBed,
	ResetStart,
	Header
}

/// <summary>
/// Each name is a sound group name (SoundManager plays snd.ToString()). talkingSounds_8 to
/// talkingSounds_13 must stay in number order with nothing between them: SpeechBubble picks a
/// random value from talkingSounds_8 up to talkingSounds_13 by number.
/// </summary>
public enum SoundName
{
	alertBadge,
	bonusTapLoop,
	CameraBeep,
	CameraFocusShoot,
	CashRegister,
	casino_bigwin,
	casino_start,
	casino_win,
	CoinBonus,
	CoinNormal,
	drone_dropbox,
	drone_loop,
	fanfare1,
	fanfare1_alt,
	fanfare2,
	fanfare2_alt,
	HyperbitDrop,
	HyperbitSuccess,
	newMail,
	openMail,
	POPMouth1,
	POPMouth2,
	PowerDown,
	switchLocations,
	talkingSounds_1,
	talkingSounds_3,
	talkingSounds_4,
	talkingSounds_8,
	talkingSounds_9,
	talkingSounds_10,
	talkingSounds_11,
	talkingSounds_12,
	talkingSounds_13,
	TimeTravelPart1,
	TimeTravelPart2,
	TypingFast,
	TypingNormal,
	UIClickTap2,
	UIError
}

/// <summary>
/// Store products. The IAP sheet's SKU column and server campaigns name them, read with
/// Enum.Parse. none is the default.
/// </summary>
public enum IAPsku
{
	none = 0,
	Sku_Hb50,
	Sku_Hb150,
	Sku_Hb250,
	Sku_Hb350,
	Sku_Hb500,
	Sku_Hb1000,
	Sku_Hb2200,
	Sku_Hb5000,
	Sku_PremiumSpin,
	Sku_AutoMiner1,
	Sku_AutoMiner2,
	Sku_AutoMiner3,
	Sku_AutoMiner4,
	Sku_AutoMiner5,
	Sku_AutoMiner6,
	Sku_CoinDoubler,
	Sku_CoinDoubler2,
	Sku_HbDoubler,
	Sku_Cat,
	Sku_CardMaster,
	Sku_OfflinePerm1,
	Sku_OfflinePerm2,
	Sku_OfflinePerm3,
	Sku_OfflinePerm4,
	Sku_WelcomeBundle1
}

/// <summary>
/// Where a purchase or a Hyperbit shortfall started, for analytics and server campaigns.
/// </summary>
public enum IAPSource
{
	none = 0,
	BitMinerUI,
	BuyCat,
	BuyEventItem,
	BuyPet,
	Casino,
	CharCustomize,
	FPNews,
	HbLimitUpsell,
	HbShop,
	InvestMakePerm,
	OfflineUpgrade,
	ReinvestUnlock,
	Restore,
	SBSale,
	StandardSpin,
	SuperchargeStore,
	WelcomeBundle1
}

public enum PopupWindowStyle
{
	Main = 0,
	Phone,
	TallPhone,
	Reward,
	NoSkip,
	Offline,
	IAPWaiting,
	PushMsg,
	Rating,
	News,
	Email,
	BundleOffer,
	MoneyLegend,
	RoomUpgrade,
	Share,
	Stats,
	Debug
}

/// <summary>
/// Saved by number (taskGenType), so the order is fixed. none is 0.
/// </summary>
public enum TaskGoalType
{
	none = 0,
	coins,
	mineCoins,
	taps,
	investment,
	upgrade,
	bitminer,
	boxes,
	hyperbits,
	Reinvest,
	TimeTravel
}

public enum TaskWindowState
{
	none = 0,
	tutorial,
	task,
	complete,
	rewardtext,
	rewardtext2
}

/// <summary>
/// The buttons the tutorial hand can point at.
/// </summary>
public enum TutorialClickButton
{
	SmartPhone = 0,
	AppInvestments,
	LotteryTickets,
	AppUpgrades,
	BitMiner,
	BitMinerUpgrade,
	TaskWindow
}

public enum QuamefenRewardType
{
	CoinBlast = 0,
	Hyperbit,
	TapBuff,
	EventItem,
	DoubleOffline
}

/// <summary>
/// Tutorial steps in the order a new player meets them.
/// </summary>
public enum QuamefenTutorialStep
{
	Accept_Gdpr = 0,
	Mine_50_Btc,
	Mine_200_Btc,
	Buy_1st_Bitminer
}

public enum RechargeAlertType
{
	TurboMiner = 0,
	Investment
}

/// <summary>
/// Where an ad is offered; the name is what analytics receive.
/// </summary>
public enum MyAdLocation
{
	global = 0,
	emailReward,
	cardEvent,
	dailydouble,
	adBoost
}

public enum MyAdProviders
{
	all = 0,
	AppLovin
}

public enum MyAdState
{
	started = 0,
	completed,
	declined,
	failed
}

/// <summary>
/// Leaderboard kinds; the GameCenter sheet's TYPEID column names them, read with Enum.Parse.
/// </summary>
public enum MyLeaderboards
{
	BoxesAllTime = 0,
	Resets25,
	MiningAllTime,
	TasksCompleted
}

/// <summary>
/// Video ad networks. Server settings send MVPFirstVideoView as this number, so the order is
/// fixed; all (0) means any network.
/// </summary>
public enum MyVideoProviders
{
	all = 0,
	UnityAds,
	Vungle,
	Chartboost,
	AdColony,
	AppLovin
}

public enum ShareToLocations
{
	Chooser = 0
}

/// <summary>
/// Analytics event names; the name is what is sent.
/// </summary>
public enum FlurryEvent
{
	Achievement,
	BundleBuyClicked,
	BundleHUDOpened,
	BundleOpened,
	EmailReward,
	FreeStuff,
	HbSpend,
	HbUnboxedDay,
	IAPCancel,
	IAPFail,
	IAPStart,
	IAPSuccess,
	IAPValidateFail,
	InvestBuy,
	InvestUpgrade,
	OfflineDoubler,
	PushStart,
	PushSuccess,
	RandomCardEvent,
	Reinvest,
	ResetGame,
	ShareResult,
	ShareStart,
	ShowVideo,
	SoftwareBuy
}

/// <summary>
/// Analytics parameter names; the name is what is sent.
/// </summary>
public enum FlurryParams
{
	Amount,
	BannerViews,
	Choice,
	CountAt25,
	Era,
	Error,
	Level,
	Minutes,
	Name,
	Price,
	PrizeType,
	Qty,
	ResetAt25,
	Skipped,
	Source,
	Tier,
	Total,
	Type,
	Version,
	VideoViews
}

public enum StoreCharItem
{
	CustomizeChar = 0
}

/// <summary>
/// Hyperbit-to-coin exchange rows. Null is the default and stands for no row.
/// </summary>
public enum StoreExchangeItem
{
	Null = 0,
	Hb1,
	Hb5,
	Hb10,
	Hb25,
	Hb50,
	Hb100
}

public enum StoreFreeItem
{
	EnablePush = 0,
	EnableBannerAds,
	FacebookLike,
	TwitterFollow,
	Instagram,
	RedditSub,
	InviteFBFriends,
	LearnBitcoin,
	CoinbaseWallet,
	MoreGames
}

public enum StoreHyberbitItem
{
	Hb50 = 0,
	Hb150,
	Hb350,
	Hb1000,
	Hb2200,
	Hb5000
}

public enum StoreRoomItem
{
	Cat = 0
}

public enum StoreSuperchargeItem
{
	Windfall = 0,
	TurboMiner,
	SpecialDelivery,
	TapBuff,
	InvestBuff,
	AutoClicker1,
	AutoClicker2,
	AutoClicker3,
	AutoClicker4,
	AutoClicker5,
	AutoClicker6,
	CoinDoubler,
	CoinDoubler2,
	HbDoubler,
	CardMaster,
	OfflinePerm
}
