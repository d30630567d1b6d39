// Test helper: a fresh game in its own persistent folder, driven by the start's typed commands.
using System;
using System.IO;
using System.Numerics;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Game : IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

		/// <summary>Starts a new game (no saved data) in a folder of its own.</summary>
		public Game()
		{
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
			Scene.Load();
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

		/// <summary>The first play: consent, disclaimer, welcome, a named avatar saved.</summary>
		public Game FirstPlay()
		{
			Do("wait 1", "send GDPRAccept.Click_Accept", "wait 20", "send PopupWindow.Click_Button2", "wait 3",
				"send UIInput.Type Satoshi", "send Avatar.Click_Save", "wait 10");
			return this;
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
