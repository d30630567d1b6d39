/*
 * Persists game state through the ES2 save library and a MySettings wrapper, and holds a few
 * shared enums and game-wide helpers. The DB methods walk every investment and upgrade in
 * _ControllerGameDB. For each row they set MySettings.dbID first and then load or save that row's
 * fields, and loading also refreshes the rows' menu items. The Setting* methods build an ES2 tag
 * from a SaveKeys value and read or write the settings file, plain prefs or encrypted prefs,
 * catching exceptions and returning the caller's default when a load fails. HiddenHyperbit and
 * PauseGame are standalone helpers for one-time rewards and pausing.
 */
using UnityEngine;
using System;
using System.Numerics;

public partial class PanelMain : MonoBehaviour
{

	public enum BoxShuffle
	{
		CoinBlastLow,
		CoinBlastHigh,
		Hyper1,
		Hyper2,
		Hyper3,
		TapBuff,
		EventItem
	}

	public static bool _IAPAutoMinerEnabled = true;
	public static string iOSVersionString = string.Empty;

	//===============================================
	// Settings Database
	//===============================================
	
	public void SettingsDBLoadNew()
	{
	    foreach (InvestmentEntry ie in _ControllerGameDB._dbInvestments)
	    {
	        // dbID is assigned before the three loads that follow, so they run with this row's id
	        // in place. Each Load is handed the current field as its default, so a missing value
	        // leaves the field unchanged.
	        MySettings.dbID = ie.rowID;
	        ie.qty = MySettings.Load(SaveKeys.DBInvestmentQty, ie.qty);
	        ie.offlineLevel = MySettings.Load(SaveKeys.DBInvestmentOfflineLevel, ie.offlineLevel);
	        ie.price = MySettings.Load(SaveKeys.DBInvestmentPrice, ie.price);

	        //Update the screen
	        if (ie.menuItem != null)
	            ie.menuItem.UpdateItem();

	    }

	    foreach (UpgradeEntry ue in _ControllerGameDB._dbUpgrade)
	    {
	        // Loading goes through the shared helper so the era split applies here too, then menu
	        // items are refreshed with the loaded flags.
	        SettingsDBLoadUpgrade(ue);
	        ue.UpdateMenuItems();
	    }
	}
	
	public void SettingsDBSaveInvestment(InvestmentEntry ie)
	{
        // Writes the same key set that SettingsDBLoadNew reads back.
        MySettings.dbID = ie.rowID;
	    MySettings.Save(SaveKeys.DBInvestmentQty, ie.qty);
	    MySettings.Save(SaveKeys.DBInvestmentOfflineLevel, ie.offlineLevel);
	    MySettings.Save(SaveKeys.DBInvestmentPrice, ie.price);
        
	}

	public void SettingsDBSaveUpgrade(UpgradeEntry ue)
	{
        
        MySettings.dbID = ue.rowID;
        MySettings.Save(SaveKeys.DBUpgradeUnlocked, ue.isUnlocked);

        // Levels at or below -500 use the Era key variants and also store the event-item alert
        // flag: -500 takes this branch, -499 takes the other. SettingsDBLoadUpgrade splits on the
        // same test, so both must change together.
        if (ue.level <= -500)
	    {
	        MySettings.Save(SaveKeys.DBEventItemAlerted, ue.eventItemAlerted);
	        MySettings.Save(SaveKeys.DBUpgradeActiveEra, ue.isActive);
	        MySettings.Save(SaveKeys.DBUpgradeHiddenEra, ue.isHidden);
	    }
	    else
	    {
	        MySettings.Save(SaveKeys.DBUpgradeActive, ue.isActive);
	        MySettings.Save(SaveKeys.DBUpgradeHidden, ue.isHidden);
	    }
	}

	public void SettingsDBLoadUpgrade(UpgradeEntry ue)
	{
	    
	    MySettings.dbID = ue.rowID;
        ue.isUnlocked = MySettings.Load(SaveKeys.DBUpgradeUnlocked, ue.isUnlocked);

	    // Must match the split in SettingsDBSaveUpgrade, or flags would be read from keys that
	    // were never written.
	    if (ue.level <= -500)
	    {
	        ue.eventItemAlerted = MySettings.Load(SaveKeys.DBEventItemAlerted, ue.eventItemAlerted);
	        ue.isActive = MySettings.Load(SaveKeys.DBUpgradeActiveEra, ue.isActive);
	        ue.isHidden = MySettings.Load(SaveKeys.DBUpgradeHiddenEra, ue.isHidden);
	    }
	    else
	    {
	        ue.isActive = MySettings.Load(SaveKeys.DBUpgradeActive, ue.isActive);
	        ue.isHidden = MySettings.Load(SaveKeys.DBUpgradeHidden, ue.isHidden);
	    }
	}
	
	public void SettingsDBSaveAllInvestments()
	{
		foreach (InvestmentEntry ie in _ControllerGameDB._dbInvestments)
		{
			SettingsDBSaveInvestment(ie);
		}
	}

	public void SettingsDBSaveAllUpgrades()
	{
		foreach (UpgradeEntry ue in _ControllerGameDB._dbUpgrade)
		{
			SettingsDBSaveUpgrade(ue);
		}
	}

	public void SettingsDBSaveAll()
	{
		SettingsDBSaveAllInvestments();
		SettingsDBSaveAllUpgrades();
	}

    public class IconSlotEntry
    {
        public GameObject go;
        public IconSlotType type;
        public float yPos;
    }

    public enum IconSlotType
    {
        none, 
        email,
        cards,
        offline,
    }
	
	//===============================================
	// Save Data - ES2
	//===============================================
	
	public byte[] SettingLoadRaw(SaveKeys key, byte[] def)
	{
	    // Outside the Modern era every raw load returns def without touching storage.
	    if (EraManager.currentEra != GameEra.Modern)
	        return def;

		try
		{
			string tag = SettingTagStringPrefs(key);

			// Raw data lives in prefs under the es2_ tag form, not in settings.dat, and a missing
			// tag yields def rather than an ES2 load.
			if (ES2.Exists(tag, _es2SettingsPrefs) == false)
				return def;
			D.LogD ("SettingLoadRaw - {0}", key);
			return ES2.LoadRaw(tag, _es2SettingsPrefs);
		}
		catch (Exception ex)
		{
			Debug.LogWarning("SettingLoadRaw Exception: " + ex.Message);
			return def;
		}
	}

	public void SettingSaveRaw(SaveKeys key, byte[] value)
	{
		try
		{
			ES2.SaveRaw(value, SettingTagStringPrefs(key), _es2SettingsPrefs);
		}
		catch (Exception ex)
		{
			Debug.LogWarning("SettingSaveRaw Exception: " + ex.Message);
		}
	}

	public void SettingSave<T>(SaveKeys key, T value)
	{
		try
		{
			ES2.Save<T>(value, SettingTagString(key), _es2SettingsFile);
		}
		catch (Exception ex)
		{
			Debug.LogWarning("SettingSave Exception: " + ex.Message);
		}
	}
    
    
	/// <summary>
	/// Uses the same settings.dat tag form as SettingSave but the encrypted prefs settings object,
	/// so values saved here are read back with SettingLoadPrefsEnc.
	/// </summary>
	public void SettingSavePrefsEnc<T>(SaveKeys key, T value)
    {
		try
		{
			ES2.Save<T>(value, this.SettingTagString(key), _es2SettingsEncryptPrefs);
		}
		catch (Exception ex)
		{
			D.Log("SettingSavePrefsEnc Exception: " + ex.Message);
		}
	}
	
	public T SettingLoadPrefsEnc<T>(SaveKeys key, T def)
	{
		try
		{
			// Without a settings object nothing is read: def is returned and the key is logged.
			if (_es2SettingsEncryptPrefs == null)
			{
				D.Log("_es2Settings null : " + key);
				return def;
			}
			
			var tag = SettingTagString(key);
			
			if (ES2.Exists(tag, _es2SettingsEncryptPrefs) == false)
			{
				D.Log("EncKey not exists: " + key);
				return def;
			}
			
			T obj = ES2.Load<T>(tag, _es2SettingsEncryptPrefs);

            return obj;
		}
		catch (Exception ex)
		{
			D.Log("SettingLoadPrefsEnc Exception: " + ex.Message);
			return def;
		}
	}


    public void SettingDelete(SaveKeys key)
    {
        try
        {
            ES2.Delete(SettingTagString(key), _es2SettingsFile);
        }
        catch (Exception ex)
        {
            Debug.LogWarning("SettingDelete Exception: " + ex.Message);
        }
    }

	public T SettingLoad<T>(SaveKeys key, T def)
	{
	    // Same era gate as SettingLoadRaw: outside Modern every key returns def.
	    if (EraManager.currentEra != GameEra.Modern)
	        return def;

		try
		{
			if (_es2SettingsFile == null)
			{
				D.Log("_es2Settings null : " + key);
				return def;
			}

		    // These DB row keys always return def from this method, whatever the file holds.
		    switch (key)
		    {
                //DB versions haven't been converted, don't try and load from file
		        case SaveKeys.DBInvestmentQty:
		        case SaveKeys.DBInvestmentOfflineLevel:
		        case SaveKeys.DBInvestmentPrice:
		        case SaveKeys.DBUpgradeActive:
		        case SaveKeys.DBUpgradeUnlocked:
		        case SaveKeys.DBUpgradeHidden:
                case SaveKeys.DBUpgradeActiveEra:
                case SaveKeys.DBUpgradeHiddenEra:
		        case SaveKeys.DBEventItemAlerted:
		            return def;
		    }

	        var tag = SettingTagString(key);

			if (ES2.Exists(tag, _es2SettingsFile) == false)
				return def;

			T obj = ES2.Load<T>(tag, _es2SettingsFile);

			return obj;
		}
		catch (Exception ex)
		{
			Debug.LogWarning("SettingLoad Exception: " + ex.Message);
			return def;
		}
	}
	
	/// <summary>
	/// Tags sit inside settings.dat and are built from the key's SettingsKeyIntStr form.
	/// SettingSave, SettingDelete, SettingLoad and the encrypted pair all share this form.
	/// </summary>
	public string SettingTagString(SaveKeys key)
	{
		return string.Format("settings.dat?tag={0}", SettingsKeyIntStr(key));
	}
	
	public string SettingTagStringPrefs(SaveKeys key)
	{
		return string.Format("es2_{0}", SettingsKeyIntStr(key));
	}
	
	//===============================================
	// Hidden Hyperbit
	//===============================================
	
	
	public void HiddenHyperbit(SaveKeys sk, GameObject spawn)
	{
		// The key defaults to true, so a never-saved key counts as unfound. Writing false first
		// makes the reward a one-off, whatever happens to the popup.
		if (MySettings.Load (sk, true) == true)
		{
			MySettings.Save(sk, false);
			
			string sMsg = string.Format ("You found a hidden hyperbit!");
			
			Instance.EventEnsureTime(10f);
			
			SoundManager.PlaySound(SoundName.fanfare2, 1f, 1f);
			// The id and string passed to the callback are ignored, and the callback spawns a
			// single hyperbit from the spawn object.
			PopupWindow.Instance.Show (PopupWindowStyle.Phone, "CONGRATULATIONS", sMsg, "GetHyperbits1", string.Empty, "YAY!", string.Empty, (int id, string str) => {
				PanelMain.Instance.SpawnCoin(CoinSourceType.HiddenHb, SpawnMode.spawnHyperbit, 1, spawn);
			} 
			                  );
		}
	}

	public void PauseGame(bool shouldPause)
	{
		//Stop timer based on stuff "outside" the game from adding any coins
		EventEnsureTime(5f);

		//Actually pause the game
		if(shouldPause)
		{
			//Stops all Time based things in the game
            Time.timeScale = 0f;

			//Stop music/sound
			SoundManager.PauseAll(true);

			//Stop the SmartPhone and everything to input-wise
			UICamera.list[0].useTouch = false;
			// Only the first camera in UICamera.list is changed, with touch and mouse toggled
			// together.
			UICamera.list[0].useMouse = false;
		}
		else
		{
			//Start things again, time based
            Time.timeScale = 1f;

			//Sound/Music enabled again, but only if the player is enabling it
			SoundManager.PauseAll(false);
			
			//Enable input again
			UICamera.list[0].useTouch = true;
			UICamera.list[0].useMouse = true;
		}
	}

	public enum SpawnMode
	{
		normalTap, showPassive, spawnHyperbit, spawnCoins, spawnCoins100x, loseCoins, spawnCoinValue
	}
    
	public enum HyperbitSpendType
	{
	    none, Casino, Exchange, SC_InvestBuff, SC_TapBuff, AvatarChange, CardSkip, InvestUpgrade, Cat, CardReveal, CardDouble, 
	    SC_TurboMiner, RI_Unlock, SC_SpecialDelivery, SC_Windfall, Pet, TT_Unlock, EventItem
	}
}
