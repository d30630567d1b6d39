// The tutorial, time travel between the eras, the pet, event, special and bundle stores, the
// free-stuff banner and push rows, the room store's cat, a pet in the room and Mini TM's
// time-machine sequence.
using System.Linq;
using Start;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test builds its own Game in a using block, so it is disposed when the test ends; most
	/// tests finish by asserting that PlayerLoop.Exceptions is empty.
	/// </summary>
	public class TravelAndShopsTests
	{
		[Fact]
		public void TutorialPlayedThroughEndsInGeneratedTasks()
		{
			using (var game = new Game().FirstPlay().PlayTutorial())
			{
				// The saved highest completed task must be 3; the default of -1 would mean nothing
				// was saved at all.
				Assert.Equal(3, MySettings.Load(SaveKeys.highestTaskCompleted, -1));
				Assert.True(TaskSystem.Instance.isTutorialComplete());
				Assert.Equal(100, game.Get("TaskSystem._currentTaskID"));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void TimeTravelToEveryEraRebuildsItsGameAndBack()
		{
			using (var game = new Game().FirstPlay().PlayTutorial())
			{
				// The list ends with Modern, the era the game is in after the tutorial, so the
				// loop leaves the game back where it started.
				foreach (GameEra era in new[] { GameEra.Prehistoric, GameEra.Futuretopia, GameEra.DungeonsBitcoins, GameEra.Modern })
				{
					// The first travel can't be skipped; later ones are.
					game.OpenApp("TimeTravel", "AppTimeTravel");
					// The 1.5 s wait lets the era click bring up the sequence before its OnClick
					// is sent, and 15 s lets the travel run out so isTraveling is false again.
					game.Do("send AppTimeTravel.Click_Era_" + era, "wait 1.5", "send TimeTravelSequence.OnClick", "wait 15");
					Assert.Equal(era, EraManager.currentEra);
					// The era is saved as its int value under EraCurrent, with 0 as the default
					// when nothing was stored.
					Assert.Equal((int)era, MySettings.Load(SaveKeys.EraCurrent, 0));
					Assert.False(TimeTravelSequence.isTraveling);
					GameDB db = GameDB.Instance;
					Assert.NotEmpty(db._dbInvestments);
					// Every investment row loaded after travel must carry the new era's number in
					// _Era, so no row from the previous era may remain.
					Assert.All(db._dbInvestments, ie => Assert.Equal((int)era, ie.row._Era));
					Assert.NotEmpty(db._dbVersions);
					Assert.NotEmpty(db._dbUpgrade);
					game.OpenApp("Investments", "AppInvestments");
					// The Investments app must list a menu item bound to the first rebuilt
					// investment.
					Game.Item<MenuItemInvestments>(m => m.ie == db._dbInvestments[0]);
					// The phone is closed before the next era, so each pass opens TimeTravel again
					// from a closed phone.
					game.Do("send SmartPhone.ClosePhone", "wait 2");
				}
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void PetBoughtWithHbIsOwnedAndThenSwitchedTo()
		{
			using (var game = new Game().FirstPlay().PlayTutorial())
			{
				game.GiveHb(1000);
				game.OpenApp("StorePets", "AppStorePets");
				// Game.Item returns a reference string, which Commands.Component turns back into
				// the component.
				string item = Game.Item<MenuItemUpgrades>(m => m.AppParent is AppStorePets && !m.ue.isUnlocked && m.ButtonSwitch.isEnabled);
				var mi = (MenuItemUpgrades)Commands.Component(item);
				// The expected balance is worked out before the click: with 1000 Hb and a cost of
				// 300, it is 700.
				long hb = game.Hb - mi.ue.row._HbCost;
				game.Do("send " + item + ".Clicked", "wait 3");
				Assert.Equal(hb, game.Hb);
				// dbID is set to the pet's row ID before DBUpgradeUnlocked is loaded, so the flag
				// read is this row's.
				MySettings.dbID = mi.ue.rowID;
				Assert.True(MySettings.Load(SaveKeys.DBUpgradeUnlocked, false));
				game.Do("send " + item + ".Clicked", "wait 3");	// owned: switched to, in the room preview
				// The second click costs nothing, so the balance stays at the post-purchase value.
				Assert.Equal(hb, game.Hb);
				Assert.True((bool)game.Get("SmartPhone.isPreviewMode"));
				Assert.True(mi.ue.isActive);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void PastEventItemBoughtWithHb()
		{
			using (var game = new Game().FirstPlay().PlayTutorial())
			{
				game.GiveHb(1000);
				game.OpenApp("StoreEvents", "AppStoreEvents");
				// Header rows are skipped, since only real items can be bought.
				string item = Game.Item<MenuItemUpgrades>(m => m.AppParent is AppStoreEvents && !m.ue.isHeaderItem && !m.ue.isUnlocked && m.ButtonSwitch.isEnabled);
				var mi = (MenuItemUpgrades)Commands.Component(item);
				long hb = game.Hb;
				game.Do("send " + item + ".Clicked", "wait 3");
				// Event items cost the fixed GameVars.HbEventItemCost, not the row's _HbCost that
				// the pet test uses.
				Assert.Equal(hb - GameVars.HbEventItemCost, game.Hb);
				MySettings.dbID = mi.ue.rowID;
				Assert.True(MySettings.Load(SaveKeys.DBUpgradeUnlocked, false));
				// Once bought, the item's button reads SWITCH instead of offering a purchase.
				Assert.Equal("SWITCH", mi.LabelButton.text);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void WelcomeBundleOfferedDeclinedGivesNothingAndItsSpecialItemsStayLocked()
		{
			using (var game = new Game().FirstPlay().PlayTutorial())
			{
				// The next BitMiner version offers the bundle: the hand points at its icon.
				game.Do("wait 1200");
				game.OpenApp("Upgrades", "AppUpgrades");
				game.Do("send AppUpgrades.Click_Bitminer_Upgrade", "wait 3");
				game.TapPointed("WelcomeBundleManager.Click_HUDBundle");
				Assert.Equal(BBAppSelection.StoreBundle, game.Get("SmartPhone.currentApp"));
				long hb = game.Hb;
				// The bundle purchase ends in PURCHASE ERROR and leaves both the Hb balance and
				// the IAPWelcomeBundle1 flag unchanged.
				game.Do("send AppStoreBundle.Click_Buy", "wait 5");
				Assert.Equal("PURCHASE ERROR", game.PopupTitle);
				Assert.Equal(hb, game.Hb);
				Assert.False(MySettings.Load(SaveKeys.IAPWelcomeBundle1, false));
				// The special store's items are the bundle's own: shown, locked, not for sale.
				game.Do("send PopupWindow.Click_Button2", "wait 2", "send SmartPhone.ClosePhone", "wait 2");
				game.OpenApp("StoreSpecial", "AppStoreSpecial");
				// Only active, non-header items of the special store are checked.
				var items = PlayerLoop.Components.OfType<MenuItemUpgrades>()
					.Where(m => m.AppParent is AppStoreSpecial && m.gameObject.activeInHierarchy && !m.ue.isHeaderItem).ToList();
				Assert.NotEmpty(items);
				// Each item must be neither unlocked nor switchable.
				Assert.All(items, m => Assert.False(m.ue.isUnlocked || m.ButtonSwitch.isEnabled));
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void FreeStuffListsNoBannerOrPushRowOnAndroid()
		{
			// No tutorial is played here; the free-stuff rows are checked on a fresh game.
			using (var game = new Game().FirstPlay())
			{
				game.OpenApp("StoreFreeStuff", "AppFreeStuff");
				var rows = PlayerLoop.Components.OfType<MenuItemStoreFreeStuff>().Where(m => m.gameObject.activeInHierarchy).Select(m => m.type).ToList();
				Assert.Contains(StoreFreeItem.FacebookLike, rows);
				// The FacebookLike row is listed, while the banner-ads and push rows are not.
				Assert.DoesNotContain(StoreFreeItem.EnableBannerAds, rows);
				Assert.DoesNotContain(StoreFreeItem.EnablePush, rows);
				Assert.True(AppNotifications.isRemoteNotificationEnabled);	// push needs no asking here
			}
		}

		[Fact]
		public void WithoutHbNoPetIsBoughtAndTravelToTheSameEraStays()
		{
			using (var game = new Game().FirstPlay().PlayTutorial())
			{
				game.OpenApp("StorePets", "AppStorePets");
				// This is the same pick as the pet test, but no Hb is given, so the purchase must
				// be refused with a popup.
				string item = Game.Item<MenuItemUpgrades>(m => m.AppParent is AppStorePets && !m.ue.isUnlocked && m.ButtonSwitch.isEnabled);
				var mi = (MenuItemUpgrades)Commands.Component(item);
				long hb = game.Hb;
				game.Do("send " + item + ".Clicked", "wait 2");
				Assert.Contains("more hyperbits", game.PopupText);
				Assert.Equal(hb, game.Hb);
				Assert.False(mi.ue.isUnlocked);
				game.Do("send PopupWindow.Click_Button1", "wait 2", "send SmartPhone.ClosePhone", "wait 2");
				game.OpenApp("TimeTravel", "AppTimeTravel");
				// After the tutorial the game is already in Modern, so this travel is refused and
				// no sequence starts.
				game.Do("send AppTimeTravel.Click_Era_Modern", "wait 2");
				Assert.Equal("You are already in this era!", game.PopupText);
				Assert.False(TimeTravelSequence.isTraveling);
			}
		}

		// The room store's cat and a pet in the room.

		[Fact]
		public void CatIsAdoptedForHbOnlyAndComesIntoTheRoom()
		{
			using (var game = new Game().FirstPlay())
			{
				game.OpenApp("StoreRoom", "AppStoreRoom");
				string cat = Game.Item<MenuItemStoreRoom>(m => m.type == StoreRoomItem.Cat);
				// With no Hb given, the Hb purchase is refused; the IAP attempt after it also
				// fails, so IAPCat stays false.
				game.Do("send AppStoreRoom.ClickedHb " + cat, "wait 2");
				Assert.Contains("more hyperbits", game.PopupText);
				game.Do("send PopupWindow.Click_Button1", "wait 2", "send AppStoreRoom.ClickedIAP " + cat, "wait 5");
				Assert.Equal("PURCHASE ERROR", game.PopupTitle);
				Assert.False(MySettings.Load(SaveKeys.IAPCat, false));
				// The bonus modifier is read before adoption, so the later check shows that the
				// cat raised it.
				double bonus = PanelMain.Instance.GetBonusModifier();
				game.Do("send PopupWindow.Click_Button2", "wait 2");
				game.GiveHb(50);
				long hb = game.Hb;
				// The purchase goes through only after Button2 on the popup; whatever the balance,
				// exactly 50 Hb is taken.
				game.Do("send AppStoreRoom.ClickedHb " + cat, "wait 2", "send PopupWindow.Click_Button2", "wait 3");
				Assert.Equal(hb - 50, game.Hb);
				Assert.True(MySettings.Load(SaveKeys.IAPCat, false));
				Assert.True(PanelMain.Instance.GetBonusModifier() > bonus);
				// The first PetWalk found is the pet now in the room.
				var pet = (PetWalk)Commands.Component(Game.Item<PetWalk>(p => true));
				Assert.Equal(PetWalk.PetType.Cat, pet.petType);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void PetInTheRoomWalksAndATapOnItMinesWithThePhoneClosed()
		{
			using (var game = new Game().FirstPlay())
			{
				PetWalk pet = AdoptPet(game, AppStorePets.PetIDs.Dog, 100);
				Vector3 at = pet.transform.localPosition;
				// A click starts a walk: within 0.1 s the north or south walk object is active,
				// and after 4 s the position has changed.
				game.Do("send " + Game.Ref(pet) + ".OnClick", "wait 0.1");
				Assert.True(pet.WalkNorth.gameObject.activeSelf || pet.WalkSouth.gameObject.activeSelf);
				game.Do("wait 4");
				Assert.NotEqual(at, pet.transform.localPosition);
				var btc = game.BTC;
				// A press followed by a release counts as a tap, and with the phone closed it must
				// raise BTC.
				game.Do("send " + Game.Ref(pet) + ".OnPress true", "send " + Game.Ref(pet) + ".OnPress false", "wait 2");
				Assert.True(game.BTC > btc);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		[Fact]
		public void MiniTMPlaysItsSequenceAtNEAndThenWalksOn()
		{
			using (var game = new Game().FirstPlay())
			{
				PetWalk pet = AdoptPet(game, AppStorePets.PetIDs.MiniTM, 300);
				var states = new System.Collections.Generic.List<string>();
				// The loop clicks once a second and records animState, stopping once anim2 has
				// been seen and the latest state is normal, or after 40 tries; the asserts below
				// fail if that never happened.
				for (int i = 0; i < 40 && !(states.Contains("anim2") && states.Last() == "normal"); i++)
				{
					game.Do("send " + Game.Ref(pet) + ".OnClick", "wait 1");
					states.Add(game.Get(Game.Ref(pet) + ".animState").ToString());
				}
				Assert.Contains("anim2", states);
				Assert.Equal("normal", states.Last());
				Vector3 at = pet.transform.localPosition;
				// Back in the normal state, a click makes MiniTM walk like other pets.
				game.Do("send " + Game.Ref(pet) + ".OnClick", "wait 4");
				Assert.NotEqual(at, pet.transform.localPosition);
				Assert.Empty(PlayerLoop.Exceptions);
			}
		}

		/// <summary>Buys a pet in the Pets store for its Hb, switches it in and closes the phone: the pet in the room.</summary>
		static PetWalk AdoptPet(Game game, AppStorePets.PetIDs id, int hb)
		{
			// The Hb given must cover the pet's cost; the first Clicked buys the pet and the
			// second switches to it, as in the pet-store test.
			game.GiveHb(hb);
			game.OpenApp("StorePets", "AppStorePets");
			// The pet is chosen by _ID2 equal to the enum value, whatever its unlocked state.
			string item = Game.Item<MenuItemUpgrades>(m => m.AppParent is AppStorePets && m.ue.row._ID2 == (int)id);
			game.Do("send " + item + ".Clicked", "wait 3", "send " + item + ".Clicked", "wait 3", "send SmartPhone.ClosePhone", "wait 3");
			return (PetWalk)Commands.Component(Game.Item<PetWalk>(p => true));
		}
	}
}
