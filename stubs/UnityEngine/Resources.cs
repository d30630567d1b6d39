// Stand-in for Unity's Resources and ScriptableObject: there are no packed assets, so Load finds
// only what the start registered (blank placeholder prefabs); FindObjectsOfTypeAll lists the scene's
// objects of a type, inactive ones included.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>Every live object of the type in the scene, active or not. The array's element type
		/// is the type asked for, so callers may cast it to that array type, as in Unity.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var found = PlayerLoop.AllObjects(type, true).ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static T[] FindObjectsOfTypeAll<T>() where T : Object => PlayerLoop.AllObjects(typeof(T), true).Cast<T>().ToArray();

		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Makes an object loadable under the path, as a packed asset (the start's blank prefabs).</summary>
		public static void Add(string path, Object asset) { assets[path] = asset; }

		/// <summary>The object added under the path, else null.</summary>
		public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
	}

	public class ScriptableObject : Object { }
}
