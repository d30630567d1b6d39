// The scene stand-in: the game's scene file is not here, so the start creates its objects with the
// game's own components, as Unity loads them (every reference filled before the first Awake; see
// PlayerLoop). It only creates objects, adds the game's components and parents them; it sets no
// game value.
using System;
using System.Reflection;
using UnityEngine;

namespace Start
{
	public static class Scene
	{
		public static Assembly GameAssembly => typeof(PanelMain).Assembly;

		// The scene's root behaviours, in load order.
		static readonly Type[] roots =
		{
			typeof(GameVars), typeof(PanelMain), typeof(SmartPhone), typeof(TaskSystem), typeof(GameDB), typeof(EraManager),
			typeof(PopupWindow), typeof(SpeechBubble), typeof(AchievementSystem), typeof(Avatar), typeof(NewsTicker),
			typeof(OfflineRewards), typeof(EmailRewards), typeof(WelcomeBundleManager), typeof(TimeTravelSequence),
			typeof(SoundManager), typeof(GDPRAccept), typeof(BitcoinDisclaimer), typeof(CoinSpawnCollider),
			typeof(ShippingBox), typeof(RandomEvent), typeof(RandomCardsIcon), typeof(BundleIcon), typeof(BoostPanel),
			typeof(AdBannerManager), typeof(ServerSettings), typeof(MyUnityIAP), typeof(MyIAPValidation), typeof(MySocial),
			typeof(VideoMediation), typeof(AppNotifications), typeof(MyAnalytics), typeof(MyFlurry),
			typeof(AmplitudeAnalyticsAdapter), typeof(FlurryAnalyticsAdapter), typeof(AdBoost), typeof(BottomBarHUD),
			typeof(PlayFabLogin), typeof(PlayFabManager), typeof(QuamefenAnalytics), typeof(ReceiptValidater),
			typeof(TimerManager), typeof(BadgeSelectorInvestments), typeof(BadgeSelectorUpgrades),
		};

		// The phone's apps, one per BBAppSelection value after none, in that order (SmartPhone maps a
		// selection to the apps' name order); MoreStats has no class in the game.
		static readonly Type[] apps =
		{
			typeof(AppInvestments), typeof(AppUpgrades), typeof(AppStore), typeof(AppAchievements), typeof(AppReinvest),
			typeof(AppSocial), typeof(AppCasino), typeof(AppTimeTravel), typeof(AppMore), typeof(AppGetHyperbits),
			typeof(AppSupercharge), typeof(AppExchange), typeof(AppFreeStuff), typeof(AppStoreRoom), typeof(AppStorePets),
			typeof(AppStoreChar), typeof(AppStoreEvents), typeof(AppStoreSpecial), typeof(AppStoreBundle), typeof(AppSettings),
			typeof(AppCloudSave), typeof(AppTasks), null, typeof(AppHelp), typeof(AppDebug),
		};

		/// <summary>Loads the scene (after unloading any earlier one) and runs its first frame.</summary>
		public static void Load()
		{
			PlayerLoop.Unload();
			PlayerLoop.BeginLoad();
			var ui = new GameObject("UI Root");
			ui.AddComponent<UIRoot>();
			var camera = new GameObject("Camera");
			camera.transform.SetParent(ui.transform, false);
			camera.AddComponent<Camera>();
			camera.AddComponent<UICamera>();
			foreach (Type t in roots)
				new GameObject(t.Name).AddComponent(t);
			var appObjects = new GameObject[apps.Length];
			for (int i = 0; i < apps.Length; i++)
			{
				BBAppSelection selection = (BBAppSelection)(i + 1);
				appObjects[i] = new GameObject(string.Format("App{0:00} {1}", i + 1, selection));
				if (apps[i] != null) appObjects[i].AddComponent(apps[i]);
			}
			PlayerLoop.FillReferences();
			foreach (GameObject app in appObjects)
				app.transform.SetParent(Find<SmartPhone>().goAppsParent.transform, false);
			AddPrefabComponents();
			PlayerLoop.EndLoad();
			PlayerLoop.Frame();
		}

		static T Find<T>() where T : Component => (T)Commands.Component(typeof(T).Name);

		// The game's own component on each prefab placeholder whose clone the code asks for it.
		static void AddPrefabComponents()
		{
			Find<AppAchievements>()._goItemTemplate.AddComponent<MenuItemAchieve>();
			Find<AppCloudSave>()._RestoreMenuItem.AddComponent<MenuItemCloudSave>();
			Find<AppExchange>().goMenuItem.AddComponent<MenuItemStoreExchange>();
			Find<AppFreeStuff>().goMenuItem.AddComponent<MenuItemStoreFreeStuff>();
			Find<AppGetHyperbits>().goMenuItem.AddComponent<MenuItemStoreHyperbits>();
			Find<AppInvestments>().goMenuItem.AddComponent<MenuItemInvestments>();
			Find<AppStoreChar>().goMenuItem.AddComponent<MenuItemStoreChar>();
			Find<AppSupercharge>().goMenuItem.AddComponent<MenuItemStoreSupercharge>();
			Find<AppReinvest>().goMenuItem.AddComponent<MenuItemUpgrades>();
			Find<AppStoreEvents>().goMenuItem.AddComponent<MenuItemUpgrades>();
			Find<AppStorePets>().goMenuItem.AddComponent<MenuItemUpgrades>();
			Find<AppStoreSpecial>().goMenuItem.AddComponent<MenuItemUpgrades>();
			Find<AppUpgrades>().goMenuItem.AddComponent<MenuItemUpgrades>();
		}
	}
}
