using UnityEngine;

/// <summary>
/// The phone's Settings app (More > Settings): toggles for sound, music, notifications and email
/// rewards, and a button that restores purchases. Each toggle shows the setting when the app opens
/// and changes it only when the player's choice differs from it, so setting a toggle's value from
/// code (AppNotifications does) changes nothing twice.
/// </summary>
public class AppSettings : AppBase
{
	public static AppSettings Instance = null;

	public UIToggle _ToggleSound;
	public UIToggle _ToggleMusic;
	public UIToggle _ToggleNotifications;
	public UIToggle _ToggleEmailRewards;

	public override void Init()
	{
		base.Init();
		Instance = this;
	}

	public override void OnEnable()
	{
		base.OnEnable();

		_ToggleSound.value = SoundManager.isSoundEnabled;
		_ToggleMusic.value = SoundManager.isMusicEnabled;
		_ToggleNotifications.value = AppNotifications.isNotificationEnabled;
		_ToggleEmailRewards.value = EmailRewards.isEnabled;
	}

	/// <summary>
	/// Settings has no inner page, so back always goes on to the phone.
	/// </summary>
	public static bool OnDeviceBackButtonPressed()
	{
		return false;
	}

	// Toggle handlers (the toggles' On Value Change)

	public void OnToggle_Sound()
	{
		if (_ToggleSound.value != SoundManager.isSoundEnabled)
		{
			SoundManager.Instance.SoundToggle();
		}
	}

	public void OnToggle_Music()
	{
		if (_ToggleMusic.value != SoundManager.isMusicEnabled)
		{
			SoundManager.Instance.MusicToggle();
		}
	}

	public void OnToggle_Notifications()
	{
		if (_ToggleNotifications.value != AppNotifications.isNotificationEnabled)
		{
			AppNotifications.Instance.SetEnable(_ToggleNotifications.value);
		}
	}

	public void OnToggle_EmailRewards()
	{
		if (_ToggleEmailRewards.value != EmailRewards.isEnabled)
		{
			EmailRewards.Instance.ToggleEnable();
		}
	}

	public void Click_RestorePurchases()
	{
		MyUnityIAP.RestorePurchases();
	}
}
