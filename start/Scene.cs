// The scene stand-in: the game's scene file is not here, so the start creates its objects with the
// game's own components, as Unity loads them (every reference filled before the first Awake; see
// PlayerLoop). It only creates objects, adds the game's components and parents them; it sets no
// game value but the build's version, as Unity's player settings do, and the settings server's URL.
using System;
using System.IO;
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
			typeof(GameVars), typeof(PanelMain), typeof(GameDB), typeof(EraManager), typeof(TaskSystem), typeof(AchievementSystem),
			typeof(PopupWindow), typeof(SpeechBubble), typeof(Avatar), typeof(NewsTicker),
			typeof(OfflineRewards), typeof(EmailRewards), typeof(WelcomeBundleManager), typeof(TimeTravelSequence),
			typeof(SoundManager), typeof(BitcoinDisclaimer), typeof(CoinSpawnCollider),
			typeof(ShippingBox), typeof(RandomEvent), typeof(RandomCardsIcon), typeof(BundleIcon), typeof(BoostPanel),
			typeof(AdBannerManager), typeof(ServerSettings), typeof(MyUnityIAP), typeof(MyIAPValidation), typeof(MySocial),
			typeof(VideoMediation), typeof(AppNotifications), typeof(MyAnalytics), typeof(MyFlurry),
			typeof(AmplitudeAnalyticsAdapter), typeof(FlurryAnalyticsAdapter), typeof(AdBoost), typeof(BottomBarHUD),
			typeof(PlayFabLogin), typeof(PlayFabManager), typeof(QuamefenAnalytics), typeof(ReceiptValidater),
			typeof(TimerManager), typeof(BadgeSelectorInvestments), typeof(BadgeSelectorUpgrades), typeof(SmartPhone),
			typeof(GDPRAccept),
		};

		// The phone's apps, one per BBAppSelection value after none, in that order (SmartPhone maps a
		// selection to the apps' name order).
		static readonly Type[] apps =
		{
			typeof(AppInvestments), typeof(AppUpgrades), typeof(AppStore), typeof(AppAchievements), typeof(AppReinvest),
			typeof(AppSocial), typeof(AppCasino), typeof(AppTimeTravel), typeof(AppMore), typeof(AppGetHyperbits),
			typeof(AppSupercharge), typeof(AppExchange), typeof(AppFreeStuff), typeof(AppStoreRoom), typeof(AppStorePets),
			typeof(AppStoreChar), typeof(AppStoreEvents), typeof(AppStoreSpecial), typeof(AppStoreBundle), typeof(AppSettings),
			typeof(AppCloudSave), typeof(AppTasks), typeof(AppStats), typeof(AppHelp), typeof(AppDebug),
		};

		/// <summary>Loads the scene (after unloading any earlier one) and runs its first frame.</summary>
		public static void Load()
		{
			PlayerLoop.Unload();
			// The game's settings server is a file: stubs/GameSettings/settings.json, or the one SERVER_SETTINGS_FILE names.
			string settings = Environment.GetEnvironmentVariable("SERVER_SETTINGS_FILE");
			ServerSettings.URL = new Uri(Path.GetFullPath(string.IsNullOrEmpty(settings) ? Path.Combine(AppContext.BaseDirectory, "settings.json") : settings)).AbsoluteUri;
			PlayerLoop.BeginLoad();
			var ui = new GameObject("UI Root");
			ui.AddComponent<UIRoot>();
			var camera = new GameObject("Camera");
			camera.transform.SetParent(ui.transform, false);
			camera.AddComponent<Camera>();
			camera.AddComponent<UICamera>();
			foreach (Type t in roots)
				new GameObject(t.Name).AddComponent(t);
			// This build's version and version code, which Unity's player settings give PanelMain.
			Find<PanelMain>()._bundleVersion = "2.8.0";
			Find<PanelMain>()._bundleCode = 280;
			// The time-travel sequence and the disclaimer run when their objects are switched on.
			Find<TimeTravelSequence>().gameObject.SetActive(false);
			Find<BitcoinDisclaimer>().gameObject.SetActive(false);
			var appObjects = new GameObject[apps.Length];
			for (int i = 0; i < apps.Length; i++)
			{
				BBAppSelection selection = (BBAppSelection)(i + 1);
				appObjects[i] = new GameObject(string.Format("App{0:00} {1}", i + 1, selection));
				appObjects[i].AddComponent(apps[i]);
			}
			PlayerLoop.FillReferences();
			foreach (GameObject app in appObjects)
				app.transform.SetParent(Find<SmartPhone>().goAppsParent.transform, false);
			AddPrefabComponents();
			PlayerLoop.FillReferences();
			AddSceneParts();
			PlayerLoop.EndLoad();
			PlayerLoop.Frame();
		}

		static T Find<T>() where T : Component => (T)Commands.Component(typeof(T).Name);

		static void Add<T>(params Component[] on) where T : Component
		{
			foreach (Component c in on) c.gameObject.AddComponent<T>();
		}

		/// <summary>What a field (public or not) names, as a component.</summary>
		static Component Part(Component owner, string field)
		{
			object v = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
			return v is GameObject go ? go.transform : (Component)v;
		}

		/// <summary>Gives an array field that the code indexes that many blank elements (placeholder
		/// objects, blank art), as the scene's lists hold them.</summary>
		static void Elements(Component owner, string field, int count)
		{
			FieldInfo f = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Type t = f.FieldType.GetElementType();
			Array a = Array.CreateInstance(t, count);
			for (int i = 0; i < count; i++)
				a.SetValue(t.IsValueType ? Activator.CreateInstance(t) : typeof(Component).IsAssignableFrom(t)
					? ((GameObject)PlayerLoop.Placeholder(typeof(GameObject), field + i, owner)).AddComponent(t) : PlayerLoop.Placeholder(t, field + i, owner), i);
			f.SetValue(owner, a);
		}

		// The parts that the code takes with GetComponent from the objects its fields name, and the
		// lists it indexes, as the scene holds them.
		static void AddSceneParts()
		{
			// The room's items sit in the room, outside the phone; the pet's walks animate.
			Find<AppUpgrades>().RoomItemsParent.transform.SetParent(Find<PanelMain>()._goRoomParent.transform, false);
			PetWalk pet = Find<PetWalk>();
			Elements(pet, "OtherAnims", 2);
			Add<CustomSpriteAnimation>(pet.WalkNorth, pet.WalkSouth);
			// Mini TM's time-machine sequence: two animations that play once.
			foreach (UISprite anim in pet.OtherAnims) anim.gameObject.AddComponent<CustomSpriteAnimation>().loop = false;
			Add<BoxCollider>(Find<AchievementSystem>(), Find<Avatar>(), Find<OfflineRewards>(), Find<EmailRewards>(),
				Find<RandomCardsIcon>(), Find<ShippingBox>());
			foreach (Component c in PlayerLoop.Components)
				if (c is AppBase app && app.ScrollView != null) Add<UIScrollView>(app.ScrollView);
			PanelMain main = Find<PanelMain>();
			Add<TweenAlpha>(main._LabelTopStatus);
			Add<UIAnchor>(main._goTopBarPreview.transform, main._BottomAdBar.transform, Find<PopupWindow>().Icon);
			Add<ParticleSystemRenderer>(main._particleCoinSpray);
			Add<SetRenderQueue>(main._particleCoinSpray);
			foreach (GameObject coin in new[] { main._pfCoinSpawn, main._pfHyperbit })
			{
				Add<UISprite>(coin.transform);
				var label = new GameObject("Label");
				label.transform.SetParent(coin.transform, false);
				label.AddComponent<UILabel>();
			}
			// The tutorial's pointing hand sits in a container that the tutorial shows and hides.
			TaskSystem tasks = Find<TaskSystem>();
			var hand = new GameObject("HandPoint");
			hand.transform.SetParent(tasks.transform, false);
			tasks._sprHandPoint.transform.SetParent(hand.transform, false);
			hand.SetActive(false);
			var bubble = new GameObject("Bubble");
			bubble.transform.SetParent(Find<SpeechBubble>().SpeechBubbleParent.transform, false);
			bubble.AddComponent<UISprite>();
			PopupWindow popup = Find<PopupWindow>();
			Add<UISprite>(popup.Button1, popup.Button2, popup.Button3, popup.ButtonWide, Find<AppTasks>()._SkipButton,
				Find<AppUpgrades>().PrefabRoomItem.transform, Find<AppUpgrades>().PrefabBackdrop.transform);
			Add<UIButton>(popup.BGTint.transform, Find<SmartPhone>().sprPhoneHome);
			Add<TweenScale>(Find<AppReinvest>().LabelButtonUnlock);
			Add<UISprite>(Find<AppSupercharge>().goMenuItem.GetComponent<MenuItemStoreSupercharge>().ButtonPrice);
			Add<UIInput>(Find<Avatar>()._LabelCharName);
			Add<UISprite>(Part(Find<BundleIcon>(), "hand"), Find<SmartPhone>().goPhoneButton.transform);
			Elements(Find<AppTimeTravel>(), "sprEraSelect", 4);
			Avatar avatar = Find<Avatar>();
			Elements(avatar, "Avatars", 2);
			Elements(avatar, "ColorsHair", 16);
			Elements(avatar, "ColorsShirt", 48);
			Elements(avatar, "ColorsSkin", 8);
			SoundManager sound = Find<SoundManager>();
			foreach (string era in new[] { "Era1", "Era2", "Era3", "Era4" })
			{
				Elements(sound, era + "Clips", 1);
				Elements(sound, era + "AmbientClips", 5);
			}
			// The phone's music source holds its loop clip (the code matches it by name).
			sound.MusicPhone.clip = new AudioClip("On the phone_loop", 60f);
			// A list item's template names the app it sits in as its parent app.
			foreach (Component c in PlayerLoop.Components)
				if (c is MenuItemBase item && item.transform.parent != null && item.transform.parent.GetComponent<AppBase>() != null)
					item.AppParent = item.transform.parent.GetComponent<AppBase>();
			// The buttons that the tutorial's and the welcome bundle's hands point at.
			Add<UIButton>(tasks._tutorialInvestmentsApp.transform, tasks._tutorialUpgradesApp.transform, tasks._tutorialUpgradesBitminer.transform,
				tasks._tutorialUpgradesUpgrade.transform, Find<AppInvestments>().goMenuItem.transform, Part(Find<WelcomeBundleManager>(), "bundleGO"));
			// The debug app's grid holds its twenty buttons; its code field is a label with an input.
			AppDebug debug = Find<AppDebug>();
			for (int i = 0; i < 20; i++)
				new GameObject("DebugButton" + i).transform.SetParent(debug._ButtonGrid.transform, false);
			var codeInput = new GameObject("CodeInput");
			codeInput.transform.SetParent(debug.transform, false);
			codeInput.AddComponent<UILabel>();
			codeInput.AddComponent<UIInput>();
			// The time-travel bolt animates its frames.
			Add<CustomFrameAnimation>(Find<TimeTravelSequence>().sprBolt);
		}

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
			Find<AppStoreRoom>().goMenuItem.AddComponent<MenuItemStoreRoom>();
			Find<AppStoreSpecial>().goMenuItem.AddComponent<MenuItemUpgrades>();
			Find<AppUpgrades>().goMenuItem.AddComponent<MenuItemUpgrades>();
			// The pets' prefab, which the room loads from Resources (blank art).
			var pet = new GameObject("Pet");
			pet.AddComponent<PetWalk>();
			pet.SetActive(false);
			Resources.Add("RoomItems/Pet", pet);
		}
	}
}
