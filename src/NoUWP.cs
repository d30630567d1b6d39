/*
 * Declares shared game types: enums for achievements, avatar options, phone app screens, buffs,
 * typing speeds, coin sources, credit links, feature variants and analytics event names and
 * properties, plus two dismissal callback delegates and a feature-option pair struct. No logic
 * lives here. Members take implicit integer values from zero in declaration order, so inserting or
 * reordering a member renumbers every later one.
 */
using UnityEngine;

/// <summary>
/// none is 0, so a default-initialized AchievementType field reads as none; the same holds for the
/// other enums that start with none.
/// </summary>
public enum AchievementType
{
    none,
    INV,
    MINEVER,
    MINETAPS,
    TAPFAST,
    MAXUPGR,
    MAXBAL,
    LUCKY,
    BUYX,
    BOXES,
    LOSE5,
    NUM,
    MOVEDT,
    ULESS50,
    RESETX,
    STARTER,
    MAXBAL99
}

public enum AvatarGender
{
    male,
    female
}

public enum AvatarItemType
{
    Hair,
    Shirt,
    FacialHair,
    Hat,
    Glasses,
    Mask
}

public enum BBAppSelection
{
    none,
    Investments,
    Upgrades,
    Store,
    Achievements,
    Reinvest,
    Social,
    Casino,
    TimeTravel,
    More,
    StoreHyperbits,
    StoreSupercharge,
    StoreExchange,
    StoreFreeStuff,
    StoreRoom,
    StorePets,
    StoreCharacter,
    StoreEvents,
    StoreSpecial,
    StoreBundle,
    MoreSettings,
    CloudSave,
    Tasks,
    MoreStats,
    MoreHelp,
    MoreDebug,//GO TO DEBUG COMMANDS
}

public enum BuffPassiveType
{
    none,
    GainPassive,
    LosePassive
}
public enum BuffTapType
{
    none,
    Tap
}

public enum CharacterTypingSpeed
{
    none,
    idle,
    normal,
    fast
}

/// <summary>
/// The commented numbers match the implicit values; IAPReimbursement, which has no comment, is 21.
/// </summary>
public enum CoinSourceType
{
    none,           //= 0,          //purely for halting shit, coin sources should ALWAYS be passed in as nonzero and not null
    spend,          //= 1,          // for purchasing stuff
    PremiumSpin,    //= 2,
    StandardSpin,   //= 3,
    Exchange,       //= 4,
    FreeStuffURL,   //= 5,
    FacebookInvite, //= 6,
    PushEnable,     //= 7,
    IAPPack,        //= 8,
    SC_Windfall,    //= 9,
    HiddenHb,       //= 10,
    TapAuto,        //= 11,
    TapNormal,      //=12,
    EmailReward,    //= 13,
    OfflineEarnings,//= 14,
    BoxOpen,        //= 15,       // unwrapping loot box
    Debug,          //= 16,
    PassiveEarnings,//= 17,
    CardEvent,      //= 18,
    TaskComplete,   //= 19,
    HyperbitGift50, // = 20,
    IAPReimbursement
}

public enum CreditURLinkClick
{
    Michael,
    Tim,
    Daniel,
    John,
    SYBERIX,
    Zalmevel,
    QuameFen,
    Lorlevo
}

/// <summary>
/// Callback taking one flag that says whether a positive action was taken when the view was
/// dismissed.
/// </summary>
public delegate void
DidDismissCreative(bool positiveActionTaken);

public delegate void
DidDismissMoreGames();

/// <summary>
/// Pairs a feature, given as a runtime Type, with the A, B or DEFAULT option chosen for it.
/// </summary>
public struct FeatureOptionPair
{
    public System.Type feature;
    public FeatureOptionsEnum option;
}

public enum FeatureOptionsEnum
{
    A,
    B,
    DEFAULT
}

public enum QuamefenCurrencyName
{
    Bitcoin,
    Hyperbit
}

public enum QuamefenEventType
{
    Loading,
    Tutorial,
    Investment,
    Bitminer,
    Achievement,
    Reinvest,
    Time_Travel,
    Task,
    Drone,
    Ad_Interact,
    Iap,
    Purchase_Item
}

public enum QuamefenLoadingState
{
    Start,
    End
}

public enum QuamefenPropertyName
{
    Count,
    Currency_Amount,
    Currency_Name,
    Era,
    From_Era,
    Item_Amount,
    Item_Name,
    Name,
    Price,
    Purchase_Source,
    Reward_Amount,
    Reward_Type,
    Source,
    State,
    Step,
    Tier,
    Time,
    Time_Offline,
    To_Era,
    Version
}
