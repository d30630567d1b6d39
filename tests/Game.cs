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
