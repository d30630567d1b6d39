/*
 * Keeps server-driven game settings and the server time. On Start it first pushes every cached
 * value from PlayerPrefs into GameVars, then forces a download of the settings JSON. Each
 * top-level entry whose name matches an SSKeys member is stored as a string under "SS_" plus the
 * enum number and applied again through OnUpdatedItem. A separate coroutine fetches the server
 * time once, from PlayFab when its manager exists or from an HTTP endpoint otherwise, and later
 * reads extrapolate it using device uptime. The static ServerCampaign methods build, show and act
 * on popup campaigns from the cached news and store-badge JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayFab;

public class ServerSettings : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last ServerSettings to wake is the one referenced.
    /// </summary>
    public static ServerSettings Instance;
    private bool _VerboseLog;
    private void Awake ()
    {
        Instance = this;
    }

    public static string URL = "https://game-settings.example/files/settingsAndroid_CU1.dat";
    public static string URLTime = "https://game-settings.example/CheckTime.php";

    /// <summary>
    /// Prevents overlapping downloads. UpdateSettings sets it, and UpdateSettingsCR clears it once
    /// the request finishes, whether it succeeded or not.
    /// </summary>
    public static bool isUpdating = false;
    /// <summary>
    /// Stays true until the first successful time fetch. LastServerTime and LastUptimeSecs are only
    /// meaningful once it is false.
    /// </summary>
    public static bool isCheckingServerTime = true;
    public static DateTime? LastServerTime = null;
    public static long LastUptimeSecs = 0;

    private void Start()
    {    
        // Applies values cached by earlier runs before the forced download, so GameVars hold
        // server values even if the request fails or is slow. Keys without a case in
        // OnUpdatedItem, such as none, do nothing.
        foreach (SSKeys key in Enum.GetValues(typeof(SSKeys)))
            OnUpdatedItem(key);
        UpdateSettings(true);
        StartCoroutine(GetServerTimeCR(null));
    }

    private void OnApplicationPause(bool pause)
    {
        // Skips pause events arriving in the first two seconds after launch, when Start has just
        // forced an update. Only a resume (pause false) goes on to the throttled check.
        if (Time.time < 2f)
            return;
        if (pause)
            return;
        UpdateSettings(); // only updates once per GameVars.ServerSettingIntervalMinutes
    }

    public DateTime? GetServerTimeCalculated()
    {
        // Extrapolates from the last fetch. A server time of 12:00:00 recorded at uptime 100 gives
        // 12:01:00 when uptime reads 160. Returns null while the first fetch is still pending.
        if (isCheckingServerTime == false)
        {
            long secPassed = PanelMain.Instance.GetUpTimeSeconds() - LastUptimeSecs;
            return LastServerTime.Value.AddSeconds(secPassed);
        }
        return null;
    }

    private void SetServerTimeResult(DateTime dtResult, Action<DateTime?> aDone)
    {
        // Stores the pair that GetServerTimeCalculated uses, so the uptime is read at the same
        // moment the server time is recorded.
        LastServerTime = dtResult;
        LastUptimeSecs = PanelMain.Instance.GetUpTimeSeconds();
        isCheckingServerTime = false;
        if (aDone != null)
            aDone(dtResult);
        PanelMain.Instance.OnServerTimeAvailable(dtResult);
    }

    private IEnumerator GetServerTimeCR(Action<DateTime?> aDone)
    {
        bool bDebugFailMode = false;
        int attempts = 0;
        // Retries every five seconds until a time is found. There is no attempt limit, and the
        // counter only drives the warning log.
        while (++attempts > 0)
        {
            if(attempts>1)
                D.LogW("GetServerTimeCR - CHECK! attempt: {0}", attempts);
            if (QuameFen.InternetReachable() == false){
                yield return new WaitForSeconds(5);
                continue;
            }

            // When the PlayFab manager exists, the HTTP endpoint is never tried. If the client is
            // not logged in or has no time yet, the loop waits and checks again.
            if (Singleton<PlayFabManager>.instance)
            {
                if (PlayFabClientAPI.IsClientLoggedIn())
                {
                    DateTime dtPlayFab = Singleton<PlayFabManager>.instance.GetOfflineTime();
                    if (dtPlayFab != DateTime.MinValue)
                    {
                        SetServerTimeResult(dtPlayFab, aDone);
                        yield break;
                    }
                }
            }
            else
            {
                using (var www = new WWW(URLTime))
                {
                    yield return www;
                    if (www.error != null || (bDebugFailMode && attempts < 3))
                    {
                        // retry after the delay below
                    }
                    else
                    {
                        DateTime val;
                        // The response body must be a date string that DateTime can parse. It is
                        // converted to local time before being stored.
                        if (DateTime.TryParse(www.text, out val))
                        {
                            val = val.ToLocalTime();
                            SetServerTimeResult(val, aDone);
                            yield break;
                        }
                        else
                        {
                            D.LogD("GetServerTimeCR - Can't Parse Date Retrying");
                        }
                    }
                }

            }
            yield return new WaitForSeconds(5);
        }
    }

    /// <summary>
    /// Throttles downloads. Unless forced, it proceeds only when at least
    /// GameVars.ServerSettingIntervalMinutes have passed since the stored update time. Example:
    /// with a 60-minute interval and a last update 30 minutes ago it returns; at 61 minutes it
    /// starts the coroutine.
    /// </summary>
    private void UpdateSettings( bool bForce=false )
    {
        if (isUpdating)
            return;
        if (!bForce)
        {
            // we support forcing a server settings refresh
            // you can update the player Pref at SaveKeys.lastServerSettingUpdate
            long now = MySettings.Load(SaveKeys.lastServerSettingUpdate, 0);
            // A missing saved time loads as 0, which decodes to the earliest DateTime, so the
            // first unforced check always passes.
            DateTime timeThen = DateTime.FromBinary(now);
            TimeSpan timeBetween = DateTime.Now.Subtract(timeThen);
            if (timeBetween.TotalMinutes < GameVars.ServerSettingIntervalMinutes)
                return;
            // Only unforced refreshes reset this flag. The forced refresh from Start leaves it
            // unchanged.
            EmailRewards._didCheckNoodleNews = false; // blanket enabled if we check for server news
        }
        isUpdating = true;
        StartCoroutine(UpdateSettingsCR());
    }

    private IEnumerator UpdateSettingsCR()
    {
        // Waits for connectivity before sending the request. isUpdating stays true meanwhile, so
        // further UpdateSettings calls are ignored.
        while (!QuameFen.InternetReachable())
        {
            D.LogD("ServerSettings: No Internet Connection, Waiting 5 seconds to retry");
            yield return new WaitForSeconds(5);
        }
        if(_VerboseLog)
            D.LogD("ServerSettings: URL: {0}", URL);
        using (var www = new WWW(URL))
        {
            yield return www;
            // Cleared before any result check, so a failed or malformed download still allows a
            // later retry.
            isUpdating = false;
            if (www.error != null)
            {
                D.LogW("ServerSettings: Error {0}", www.error);
                yield break;
            }
            // The bytes are decoded as ASCII, so non-ASCII characters in the payload are not
            // preserved.
            string strJson = System.Text.Encoding.ASCII.GetString(www.bytes);
            Hashtable ht = MyMiniJSON.JSON.jsonDecode(strJson) as Hashtable;
            if (_VerboseLog)
            {
                D.LogD("ServerSettings: JSON: Size: {0} Data: {1}", www.bytesDownloaded, www.bytes);
                D.LogD("ServerSettings: JSON: strJson: {0}", strJson);
                D.LogD("ServerSettings: JSON: Text: {0}", www.text);
            }
            if (ht == null)
            {
                D.LogW("ServerSettings: JSON null");
                yield break;
            }
            D.LogD("ServerSettings: Updated! Entries = {0}", ht.Count);
            // Nested objects are encoded back to JSON text so each can be stored as one string.
            // Campaign entries such as StoreBadgeSale are parsed again later by
            // ServerCampaignLoad.
            foreach (DictionaryEntry node in ht)
            {
                if (node.Value is Hashtable)
                    SaveAndUpdateKey(node.Key.ToString(), MyMiniJSON.JSON.jsonEncode(node.Value));
                else
                    SaveAndUpdateKey(node.Key.ToString(), node.Value.ToString());
            }
        }
        // Reached only after a parsed download. The error and null-JSON exits skip it, so the next
        // resume tries again instead of waiting a full interval.
        MySettings.Save(SaveKeys.lastServerSettingUpdate, DateTime.Now.ToBinary());
        VideoMediation.RefreshShuffleBag();
    }


    /// <summary>
    /// Member names must match the JSON keys exactly, and the numeric values form the PlayerPrefs
    /// keys. Changing a member's number therefore loses the value cached under the old number.
    /// </summary>
    public enum SSKeys
    {
        none = 0,
        EventVideoViewsMax = 1,
        EmailVideoViewsMax = 2,
        AdViewsMax = 3,
        EmailBannerViewsMax = 4,
        VungleTimerSeconds = 5,
        WeightVungle = 6,
        WeightChartboost = 7,
        WeightAdColony = 8,
        WeightAppLovin = 9,
        MVPFirstVideoView = 10,
        CoinbaseFSEnabled = 11,
        StoreBadgeEnabled_Unused = 12,
        QuameFenNews_V2 = 13, // json hash, for popup
        StoreBadgeSale = 14, // json hash, for popup
        LatestVersion = 15, // <= 2.8.0, for appstore link + alert
    }

    /// <summary>
    /// Copies one cached value into GameVars, keeping the current GameVars value when nothing valid
    /// is cached. StoreBadgeSale also rebuilds the badge state, and members without a case are
    /// ignored.
    /// </summary>
    private void OnUpdatedItem(SSKeys key)
    {
        switch (key)
        {
            case SSKeys.EventVideoViewsMax:
                GameVars.EventVideoViewsMax = GetCachedInt(key, GameVars.EventVideoViewsMax);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.EventVideoViewsMax);
                break;
            case SSKeys.EmailVideoViewsMax:
                GameVars.EmailVideoViewsMax = GetCachedInt(key, GameVars.EmailVideoViewsMax);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.EmailVideoViewsMax);
                break;
            case SSKeys.AdViewsMax:
                GameVars.AdViewsMax = GetCachedInt(key, GameVars.AdViewsMax);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.AdViewsMax);
                break;
            case SSKeys.EmailBannerViewsMax:
                GameVars.EmailBannerViewsMax = GetCachedInt(key, GameVars.EmailBannerViewsMax);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.EmailBannerViewsMax);
                break;
            case SSKeys.VungleTimerSeconds:
                GameVars.VungleTimerSeconds = GetCachedInt(key, GameVars.VungleTimerSeconds);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.VungleTimerSeconds);
                break;
            case SSKeys.WeightVungle:
                GameVars.WeightVungle = GetCachedInt(key, GameVars.WeightVungle);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.WeightVungle);
                break;
            case SSKeys.WeightChartboost:
                GameVars.WeightChartboost = GetCachedInt(key, GameVars.WeightChartboost);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.WeightChartboost);
                break;
            case SSKeys.WeightAdColony:
                GameVars.WeightAdColony = GetCachedInt(key, GameVars.WeightAdColony);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.WeightAdColony);
                break;
            case SSKeys.WeightAppLovin:
                GameVars.WeightAppLovin = GetCachedInt(key, GameVars.WeightAppLovin);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.WeightAppLovin);
                break;
            case SSKeys.MVPFirstVideoView:
                // The server sends this setting as the enum's numeric value, and the current value
                // serves as the default after casting to int.
                GameVars.MVPFirstVideoView = (MyVideoProviders)GetCachedInt(key, (int)GameVars.MVPFirstVideoView);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.MVPFirstVideoView);
                break;
            case SSKeys.CoinbaseFSEnabled:
                GameVars.SS_CoinbaseEnabled = GetCachedInt(key, GameVars.SS_CoinbaseEnabled);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.SS_CoinbaseEnabled);
                break;
            case SSKeys.StoreBadgeSale:
                GameVars.SS_StoreBadgeSale = GetCachedString(key, GameVars.SS_StoreBadgeSale);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.SS_StoreBadgeSale);
                LoadStoreBadgeSale();
                break;
            case SSKeys.QuameFenNews_V2:
                GameVars.SS_QuameFenNews = GetCachedString(key, GameVars.SS_QuameFenNews);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.SS_QuameFenNews);
                break;
            case SSKeys.LatestVersion:
                GameVars.SS_LatestVersion = GetCachedString(key, GameVars.SS_LatestVersion);
                if (_VerboseLog)
                    D.LogD("ServerSettings: {0}={1}", key, GameVars.SS_LatestVersion);
                break;
        }
    }

    static public ServerCampaignSettings _SBSale = null;

    /// <summary>
    /// Rebuilds the store badges from the cached sale campaign. When no campaign loads, it returns
    /// before touching any badge. Otherwise it clears the five sub-store badges, then lights the
    /// main store badge and the one sub-store matching storeBadge.
    /// </summary>
    void LoadStoreBadgeSale()
    {

        _SBSale = ServerCampaignLoad(IAPSource.SBSale);

        if (_SBSale == null)
            return;

        AppGetHyperbits.Instance.BadgeEnable(false);
        AppSupercharge.Instance.BadgeEnable(false);
        AppFreeStuff.Instance.BadgeEnable(false);
        AppStorePets.Instance.BadgeEnable(false);
        AppStoreChar.Instance.BadgeEnable(false);

        if (_SBSale.storeBadge < 1)
            return;

        AppStore.Instance.BadgeEnable(true);

        // Numbers follow SmartphoneAppToStoreBadgeID. A value of 6 (events) or higher lights only
        // the main store badge.
        switch (_SBSale.storeBadge)
        {
            case 1:
                AppGetHyperbits.Instance.BadgeEnable(true);
                break;
            case 2:
                AppSupercharge.Instance.BadgeEnable(true);
                break;
            case 3:
                AppFreeStuff.Instance.BadgeEnable(true);
                break;
            case 4:
                AppStorePets.Instance.BadgeEnable(true);
                break;
            case 5:
                AppStoreChar.Instance.BadgeEnable(true);
                break;
        }

    }

    /// <summary>
    /// Maps a phone app to the storeBadge number that LoadStoreBadgeSale uses. Any other app gives
    /// 0.
    /// </summary>
    public static int SmartphoneAppToStoreBadgeID(BBAppSelection app)
    {
        switch (app)
        {
            case BBAppSelection.StoreHyperbits:
                return 1;
            case BBAppSelection.StoreSupercharge:
                return 2;
            case BBAppSelection.StoreFreeStuff:
                return 3;
            case BBAppSelection.StorePets:
                return 4;
            case BBAppSelection.StoreCharacter:
                return 5;
            case BBAppSelection.StoreEvents:
                return 6;
        }
        return 0;
    }

    /// <summary>
    /// Unknown key names are logged and dropped, so the server can send entries this build does not
    /// recognise. Example: StoreBadgeSale is saved under SS_14 and then applied.
    /// </summary>
    public void SaveAndUpdateKey( string keyString, string val )
    {
        SSKeys key;
        try
        {
            key = (SSKeys)Enum.Parse(typeof(SSKeys), keyString);
        }
        catch { D.LogW("ServerKeyEnumNotFound: {0}", keyString); return; }
        PlayerPrefs.SetString("SS_" + (int)key, val);
        if (_VerboseLog)
            D.LogD("ServerSettings: Update {0}={1}", key, val);
        OnUpdatedItem(key);
    }

    /// <summary>
    /// Returns def when the key was never cached or holds text that is not an integer, such as
    /// "abc".
    /// </summary>
    static public int GetCachedInt(SSKeys key, int def)
    {
        string sVal = PlayerPrefs.GetString("SS_" + (int)key, null);
        if (sVal == null)
            return def;
        int val;
        if (int.TryParse(sVal, out val))
            return val;
        return def;
    }

    static public string GetCachedString(SSKeys key, string def)
    {
        string sVal = PlayerPrefs.GetString("SS_" + (int)key, null);
        if (sVal == null)
            return def;
        return sVal;
    }

    /// <summary>
    /// Builds a campaign only when every check passes, otherwise returns null. The JSON must parse
    /// to an object, enabled must be true, and id must be a number above the last id viewed for
    /// this source. The player must not be filtered out by skipNewbs, store-sale campaigns need
    /// storeBadge of at least 1, and all seven text fields must be strings. Only the FPNews and
    /// SBSale sources are handled.
    /// </summary>
    static public ServerCampaignSettings ServerCampaignLoad(IAPSource source)
    {
        // attempts to load network settings for popups and ad-campaigns
        // will validate the server settings json and check local PlayerPref for duplicate loading
        string sJSON = string.Empty;

        switch (source)
        {
            case IAPSource.FPNews:
                sJSON = GameVars.SS_QuameFenNews;
                break;
            case IAPSource.SBSale:
                sJSON = GameVars.SS_StoreBadgeSale;
                break;
            default:
                return null;
        }

      ServerCampaignSettings scs = new ServerCampaignSettings();
      scs.source = source;

        if (string.IsNullOrEmpty(sJSON))
        {
            D.LogW("ServerCampaignLoad: Empty Json {0}", sJSON);
            return null;
        }
        Hashtable json = MyMiniJSON.JSON.jsonDecode(sJSON) as Hashtable;
        if (json == null)
        {
            D.LogW("ServerCampaignLoad: Invalid Json {0}", sJSON);
            return null;
        }

        // end early if not enabled
        try
        {
            // A missing or non-boolean enabled fails the unboxing cast and is treated as invalid.
            if ((bool)json["enabled"] == false)
            {
                D.Log("ServerCampaignLoad: Campaign Disabled");
                return null;
            }
        }
        catch
        {
            D.LogW("ServerCampaignLoad: Invalid enabled {0}", json["enabled"]);
            return null;
        }

        // get the campaign ID
        try
        {
            // The value must arrive as a double for this cast to succeed; it is then truncated, so
            // 7.0 gives 7.
            scs.id = (int)(double)json["id"];
        }
        catch
        {
            D.LogW("ServerCampaignLoad: Invalid ID {0}", json["id"]);
            return null;
        }

        // avoid ads already shown, will use the ID to limit
        int lastID = PlayerPrefs.GetInt(string.Format("{0}_Viewed", scs.source), 0); // store ID for FPNews and IAPSale seperate
        // Ids act as a per-source high-water mark: with 5 stored, campaign 5 is skipped and 6 is
        // shown. ServerCampaignShow stores the new id.
        if (lastID >= scs.id)
        {
            D.Log("ServerCampaignLoad: Already Shown: {0}-{1}", source, scs.id);
            return null;
        }

        // attempt to skip newbies
        try
        {
            // A missing skipNewbs also fails the cast and rejects the campaign, so the field is
            // required even when false.
            if ((bool)json["skipNewbs"])
            {
                bool tt = MySettings.Load(SaveKeys.timeTravelUnlocked, false);
                // A player counts as new while the software version is below 3, with no reinvests
                // and time travel still locked.
                if (PanelMain.Instance._softwareVersion.Version < 3f && PanelMain.Instance._StatReinvests < 1 && !tt)
                {
                    D.Log("ServerCampaignLoad: skipping newb {0}", scs);
                    return null;
                }
            }
        }
        catch
        {
            D.LogW("ServerCampaignLoad: skipNewbs invalid {0}", json["skipNewbs"]);
            return null;
        }

        if (source == IAPSource.SBSale)
        {
            try
            {
                scs.storeBadge = (int)(double)json["storeBadge"];
                if (scs.storeBadge < 1)
                {
                    D.LogW("ServerCampaignLoad: Campaign Disabled scs.storeBadge < 1 = {0}", scs.storeBadge);
                    return null;
                }
            }
            catch
            {
                D.LogW("ServerCampaignLoad: Invalid Store Badge {0}", json["storeBadge"]);
                return null;
            }
        }

        // read all the popup text and actions
        if (ServerCampaignGetStringField(json, "title", out scs.title) == false)
            return null;
        if (ServerCampaignGetStringField(json, "content", out scs.content) == false)
            return null;
        if (ServerCampaignGetStringField(json, "icon", out scs.icon) == false)
            return null;
        if (ServerCampaignGetStringField(json, "btn1", out scs.btn1) == false)
            return null;
        if (ServerCampaignGetStringField(json, "btn2", out scs.btn2) == false)
            return null;
        if (ServerCampaignGetStringField(json, "btn1Action", out scs.btn1Action) == false)
            return null;
        if (ServerCampaignGetStringField(json, "btn2Action", out scs.btn2Action) == false)
            return null;

        return scs;
    }

    /// <summary>
    /// Fails for missing fields and non-string values alike, such as a number.
    /// </summary>
    static private bool ServerCampaignGetStringField(Hashtable json, string field, out string fieldValue)
    {
        fieldValue = json[field] as string;
        if (fieldValue == null)
        {
            D.Log("ServerCampaignGetStringField: Invalid {1} = {0}", field, json[field]);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Auto-miner SKUs count as owned when the purchased level reaches their tier, so level 3 owns
    /// tiers 1 to 3 but not 4. SKUs not listed count as not owned.
    /// </summary>
    static private bool ServerCampaignOwnSku(IAPsku sku)
    {
        switch (sku)
        {
            case IAPsku.Sku_AutoMiner1:
                if(PanelMain.Instance._IAPAutoMinerLevel >= 1)
                    return true;
                break;
            case IAPsku.Sku_AutoMiner2:
                if (PanelMain.Instance._IAPAutoMinerLevel >= 2)
                    return true;
                break;
            case IAPsku.Sku_AutoMiner3:
                if (PanelMain.Instance._IAPAutoMinerLevel >= 3)
                    return true;
                break;
            case IAPsku.Sku_AutoMiner4:
                if (PanelMain.Instance._IAPAutoMinerLevel >= 4)
                    return true;
                break;
            case IAPsku.Sku_AutoMiner5:
                if (PanelMain.Instance._IAPAutoMinerLevel >= 5)
                    return true;
                break;
            case IAPsku.Sku_AutoMiner6:
                if (PanelMain.Instance._IAPAutoMinerLevel >= 6)
                    return true;
                break;
            case IAPsku.Sku_CoinDoubler:
                return PanelMain.Instance._IAPCoinDoubler;
            case IAPsku.Sku_CoinDoubler2:
                return PanelMain.Instance._IAPCoinDoubler2;
            case IAPsku.Sku_HbDoubler:
                return PanelMain.Instance._IAPHbDoubler;
            case IAPsku.Sku_OfflinePerm1:
                return PanelMain.Instance._IAPPermOffline1;
            case IAPsku.Sku_OfflinePerm2:
                return PanelMain.Instance._IAPPermOffline2;
            case IAPsku.Sku_OfflinePerm3:
                return PanelMain.Instance._IAPPermOffline3;
            case IAPsku.Sku_OfflinePerm4:
                return PanelMain.Instance._IAPPermOffline4;
            case IAPsku.Sku_CardMaster:
                return PanelMain.Instance._IAPCardMaster;
            case IAPsku.Sku_WelcomeBundle1:
                return PanelMain.Instance._IAPWelcomeBundle1;
        }
        return false;
    }

    static private void ServerCampaignSetViewed(ServerCampaignSettings scs)
    {
        PlayerPrefs.SetInt(string.Format("{0}_Viewed", scs.source), scs.id);
    }

    /// <summary>
    /// Marks the campaign viewed before the popup appears, so it will not load again even if the
    /// player dismisses it. Purchase buttons for SKUs the player already owns become share buttons.
    /// </summary>
    static public void ServerCampaignShow( ServerCampaignSettings scs, Action<int> OnDone = null )
    {
        ServerCampaignSetViewed(scs);
        scs.sessionEnabled = false;
        IAPsku sku = ServerCampaignCheckForSku(scs.btn1Action);
        if( sku != IAPsku.none )
        {
            if (ServerCampaignOwnSku(sku))
            {
                scs.btn1 = "SHARE";
                scs.btn1Action = "share";
            }
        }
        sku = ServerCampaignCheckForSku(scs.btn2Action);
        if (sku != IAPsku.none)
        {
            if (ServerCampaignOwnSku(sku))
            {
                scs.btn2 = "SHARE";
                scs.btn2Action = "share";
            }
        }

        PanelMain.Instance.EventEnsureTime(15f);

        // The popup's middle button is left empty, so button id 1 maps to btn1 and id 3 to btn2.
        // OnDone receives the id for any button. The action coroutine runs on PanelMain because
        // this method is static.
        PopupWindow.Instance.Show(PopupWindowStyle.PushMsg, scs.title, scs.content, scs.icon, scs.btn1, string.Empty, scs.btn2, (int btnID, string btnStr) =>
        {
            if (btnID == 1)
            {
                PanelMain.Instance.StartCoroutine(ServerCampaignClickAction(scs,1));
            }
            else if (btnID == 3)
            {
                PanelMain.Instance.StartCoroutine(ServerCampaignClickAction(scs, 2));
            }
            if (OnDone != null)
                OnDone(btnID);
        }, string.Empty, string.Empty, string.Empty);
    }

    /// <summary>
    /// Only actions starting with Sku_ are parsed. An unknown SKU name is reported and yields none,
    /// as does any other action.
    /// </summary>
    static private IAPsku ServerCampaignCheckForSku(string actionInfo)
    {
        IAPsku sku = IAPsku.none;
        if (actionInfo.StartsWith("Sku_"))
        {
            try
            {
                sku = (IAPsku)Enum.Parse(typeof(IAPsku), actionInfo);
            }
            catch (Exception err)
            {
                Bugsnag.Notify(err,"invalid server setting SKU");
                return sku;
            }
        }
        return sku;
    }

    /// <summary>
    /// Logs a click analytics event such as SBSale:Click:7:BUY and continues if logging fails. It
    /// then runs the action chosen by btnNum: a link starting with http opens after half a second,
    /// a SKU starts a purchase, close does nothing, and share shares the screen tagged with the
    /// source. Supercharges or hyperbits open that store app after a short wait; any other text is
    /// ignored.
    /// </summary>
    static public IEnumerator ServerCampaignClickAction(ServerCampaignSettings scs, int btnNum)
    {
        string btnText;
        string actionInfo;
        if (btnNum == 1)
        {
            btnText = scs.btn1;
            actionInfo = scs.btn1Action;
        }
        else
        {
            btnText = scs.btn2;
            actionInfo = scs.btn2Action;
        }

        try
        {
            MyAnalytics.DesignEvent(string.Format("{0}:Click:{1}:{2}", scs.source.ToString(), scs.id, btnText));
        }
        catch (Exception err)
        {
            Bugsnag.Notify(err,"analytic failure");
        }

        if (actionInfo.StartsWith("http"))
        {
            yield return new WaitForSeconds(0.5f);
            D.Log("ServerCampaignClickAction: Will Open URL: " + actionInfo);
            Application.OpenURL(actionInfo);
            yield break;
        }
        else if (actionInfo.StartsWith("Sku_"))
        {
            IAPsku sku = ServerCampaignCheckForSku(actionInfo);
            if (sku == IAPsku.none)
                yield break;
            yield return new WaitForSeconds(0.5f);
            D.Log("ServerCampaignClickAction: Will Try Purchase SKU: " + sku);
            MyUnityIAP.PurchaseSku(sku, scs.source, false);
        }
        else if (actionInfo == "close")
        {
            yield break;
        }
        else if (actionInfo == "share")
        {
            // Any source other than FPNews shares under the store-sale tag.
            if (scs.source == IAPSource.FPNews)
                MySocial.Instance.ShareScreen(MySocial.ShareRoomSource.FPNews, null);
            else
                MySocial.Instance.ShareScreen(MySocial.ShareRoomSource.SBSale, null);
        }
        else
        {
            yield return new WaitForSeconds(0.2f);
            switch (actionInfo)
            {
                case "supercharges":
                    SmartPhone.Instance.OpenExternalApp(BBAppSelection.StoreSupercharge, -1, null, false);
                    break;
                case "hyperbits":
                    SmartPhone.Instance.OpenExternalApp(BBAppSelection.StoreHyperbits, -1, null, false);
                    break;
            }
        }
    }

}
