// Test helper: a fresh game in its own persistent folder, driven by the start's typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;
using Start;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Game : IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

		/// <summary>Starts a new game (no saved data) in a folder of its own, as a new process would:
		/// every static field of the game and the stand-ins back at its first value.</summary>
		public Game()
		{
			PlayerLoop.Unload();
			ResetStatics();
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
			Scene.Load();
		}

		static List<(FieldInfo field, object value)> statics;

		static void ResetStatics()
		{
			if (statics == null)
			{
				statics = new[] { Scene.GameAssembly, typeof(UnityEngine.Object).Assembly }
					.SelectMany(a => a.GetTypes())
					.SelectMany(t => t.IsGenericTypeDefinition ? Closed(t) : new[] { t })
					.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					.Where(f => !f.IsLiteral)
					.Select(f => (f, Copy(f.GetValue(null)))).ToList();
				return;
			}
			foreach (var (field, value) in statics)
			{
				if (!field.IsInitOnly) field.SetValue(null, Copy(value));
				else if (value is Array a) Array.Copy(a, (Array)field.GetValue(null), a.Length);
				else if (field.GetValue(null) is IList list) { list.Clear(); foreach (object o in (IList)value) list.Add(o); }
				else if (field.GetValue(null) is IDictionary map) { map.Clear(); foreach (DictionaryEntry e in (IDictionary)value) map.Add(e.Key, e.Value); }
			}
		}

		// The generic classes closed over the game's types (Singleton<AdBoost> ...).
		static IEnumerable<Type> Closed(Type generic) => Scene.GameAssembly.GetTypes()
			.Select(t => t.BaseType).Where(b => b != null && b.IsGenericType && b.GetGenericTypeDefinition() == generic);

		static object Copy(object value)
		{
			if (value is Array a) return a.Clone();
			if (value is IList || value is IDictionary)
			{
				object copy = Activator.CreateInstance(value.GetType());
				if (copy is IList l) foreach (object o in (IList)value) l.Add(o);
				else foreach (DictionaryEntry e in (IDictionary)value) ((IDictionary)copy).Add(e.Key, e.Value);
				return copy;
			}
			return value;
		}

		/// <summary>Runs typed commands; returns the last one's output.</summary>
		public string Do(params string[] commands)
		{
			string output = null;
			foreach (string c in commands) output = Commands.Execute(c);
			return output;
		}

		public object Get(string path) => Commands.Get(path);
		public T Get<T>(string path) => (T)Commands.Get(path);
		public BigInteger BTC => Get<BigInteger>("PanelMain._currentBTC");
		public long Hb => Get<long>("PanelMain._currentHyperbit");

		/// <summary>The shown popup's title and text (null while no popup is shown).</summary>
		public string PopupTitle => (bool)Get("PopupWindow.isVisible") ? (string)Get("PopupWindow.LabelTitle.text") : null;
		public string PopupText => (bool)Get("PopupWindow.isVisible") ? (string)Get("PopupWindow.LabelContent.text") : null;

		/// <summary>The first play: consent, disclaimer, welcome, a named avatar saved.</summary>
		public Game FirstPlay()
		{
			Do("wait 1", "send GDPRAccept.Click_Accept", "wait 20", "send PopupWindow.Click_Button2", "wait 3",
				"send UIInput.Type Satoshi", "send Avatar.Click_Save", "wait 10");
			return this;
		}

		/// <summary>Taps the coin spot that many times, then waits for the coins.</summary>
		public void Mine(int taps)
		{
			for (int i = 0; i < taps; i++)
				Do("send CoinSpawnCollider.OnPress true", "send CoinSpawnCollider.OnPress false", "wait 0.1");
			Do("wait 2");
		}

		/// <summary>Hyperbits to spend, as the debug code's grant does (only where the job is spending them).</summary>
		public void GiveHb(int hb) => Do("send PanelMain.HyperbitChange spend " + hb);

		/// <summary>Opens the phone and the app of an icon (Click_OpenApp_icon), tapped on the sender (the app grows
		/// out of it and shows its list) or with none.</summary>
		public void OpenApp(string icon, string sender = "null") =>
			Do("send SmartPhone.OnClick_PhoneButton", "wait 2", "send SmartPhone.Click_OpenApp_" + icon + " " + sender, "wait 2");

		/// <summary>Plays the tutorial's four tasks as a player does: dismisses the first bubble, reads each
		/// task, mines, buys a lottery ticket and upgrades the BitMiner where the hand points, and
		/// closes the last popup and the phone.</summary>
		public Game PlayTutorial()
		{
			Do("send SpeechBubble.Click_Bubble", "wait 3");
			ReadTaskWindow();	// mine 50 bitcoins
			Mine(55);
			Do("wait 3");
			ReadTaskWindow();
			ReadTaskWindow();	// buy a lottery ticket
			TapPointed("SmartPhone.HUDOpenApp_Ivestments null");
			TapPointed(Item<MenuItemInvestments>(m => m.ie == GameDB.Instance._dbInvestments[0]) + ".Clicked");
			ReadTaskWindow();
			ReadTaskWindow();	// reach 200 bitcoins
			for (int i = 0; i < 20 && BTC < 200; i++) Mine(10);
			Do("wait 3");
			ReadTaskWindow();
			ReadTaskWindow();	// upgrade the BitMiner to v1.3
			TapPointed("SmartPhone.HUDOpenApp_Upgrades null");
			TapPointed("AppUpgrades.Click_Bitminer_Upgrade");
			ReadTaskWindow();
			for (int i = 0; i < 5 && (bool)Get("PopupWindow.isVisible"); i++)
				Do("send PopupWindow.Click_Button1", "wait 1");
			Do("send SmartPhone.ClosePhone", "wait 2");
			return this;
		}

		/// <summary>Taps the task window until it has gone, then waits for the next task.</summary>
		void ReadTaskWindow()
		{
			for (int i = 0; i < 10 && Get<TaskWindowState>("TaskSystem._windowState") != TaskWindowState.none; i++)
				Do("send TaskSystem.Click_Window", "wait 2");
			Do("wait 5");
		}

		/// <summary>A tap on the button the tutorial's hand points at: its TutorialClick and its own handler.</summary>
		public void TapPointed(string handler) => Do("send TutorialClick.OnClick", "send " + handler, "wait 3");

		/// <summary>Runs a purchase with the store paying (its receipt then goes to validation).</summary>
		public static void Paid(Action purchase)
		{
			UnityPurchasing.TestPays = true;
			try { purchase(); }
			finally { UnityPurchasing.TestPays = false; }
		}

		/// <summary>The typed name ("Type#N") of a component of the scene.</summary>
		public static string Ref(Component c) =>
			c.GetType().Name + "#" + PlayerLoop.Components.Where(x => x.GetType() == c.GetType()).ToList().IndexOf(c);

		/// <summary>The typed name of the list item of that type on screen that matches.</summary>
		public static string Item<T>(Func<T, bool> match) where T : Component
		{
			T item = PlayerLoop.Components.Where(c => c.GetType() == typeof(T)).Cast<T>()
				.FirstOrDefault(c => c.gameObject.activeInHierarchy && match(c));
			Assert.True(item != null, "no " + typeof(T).Name + " on screen");
			return Ref(item);
		}

		/// <summary>Quits as the start does and loads the scene again on the same saved data.</summary>
		public void Restart()
		{
			Commands.Quit();
			Scene.Load();
		}

		public void Dispose()
		{
			PlayerLoop.Unload();
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}
	}
}
