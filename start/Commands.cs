// The typed commands that stand in for touch input and for looking at the screen:
//   send Type.Method [args]   calls the method on the scene's component of that type (as a tap does)
//   get Type.member[.member]  prints a field or property
//   Type#N                    the N-th component of that type in scene order
//   wait SECONDS              runs frames for that much game time
//   quit                      pauses, quits and saves, as Unity does when the app closes
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Start
{
	public static class Commands
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		/// <summary>Runs one command line; returns what it prints (null for nothing).</summary>
		public static string Execute(string line)
		{
			List<string> words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
				.Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
			if (words.Count == 0) return null;
			try
			{
				switch (words[0])
				{
					case "send": return Send(words[1], words.Skip(2).ToList());
					case "get": return words[1] + " = " + Format(Get(words[1]));
					case "wait": PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return null;
					case "quit": PlayerLoop.QuitRequested = true; return null;
					default: return "Unknown command: " + words[0] + " (send, get, wait, quit)";
				}
			}
			catch (TargetInvocationException e) { PlayerLoop.LogException(e.InnerException); return "Exception: " + e.InnerException.Message; }
			catch (Exception e) { return "Error: " + e.Message; }
			finally { PlayerLoop.FlushDestroyed(); }
		}

		/// <summary>OnApplicationPause(true), OnApplicationQuit and PlayerPrefs saved.</summary>
		public static void Quit()
		{
			PlayerLoop.ApplicationPause(true);
			PlayerLoop.ApplicationQuit();
		}

		static string Send(string target, List<string> args)
		{
			int dot = target.LastIndexOf('.');
			string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
			Type type = FindType(typeName.Split('#')[0]);
			MethodInfo m = type.GetMethods(All).Where(x => x.Name == method)
				.FirstOrDefault(x => Fits(x.GetParameters(), args.Count));
			if (m == null) throw new ArgumentException("No method " + method + " on " + type.Name + " taking " + args.Count + " argument(s)");
			object self = m.IsStatic ? null : Component(typeName);
			Input.Touched();
			ParameterInfo[] ps = m.GetParameters();
			object[] values = ps.Select((p, i) => i < args.Count ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
			object result = m.Invoke(self, values);
			if (result is IEnumerator routine && self is MonoBehaviour mb) { mb.StartCoroutine(routine); return null; }
			return m.ReturnType == typeof(void) ? null : Format(result);
		}

		static bool Fits(ParameterInfo[] ps, int count) => ps.Length >= count && ps.Skip(count).All(p => p.IsOptional);

		/// <summary>Reads Type.member.member...: a static member, else one of the scene's component.</summary>
		public static object Get(string path)
		{
			string[] parts = path.Split('.');
			Type type = FindType(parts[0].Split('#')[0]);
			object value = null;
			Type at = type;
			for (int i = 1; i < parts.Length; i++)
			{
				MemberInfo member = at.GetMember(parts[i], All).FirstOrDefault(x => x is FieldInfo || x is PropertyInfo);
				if (member == null) throw new ArgumentException("No member " + parts[i] + " on " + at.Name);
				if (i == 1 && !IsStatic(member)) value = Component(parts[0]);
				value = member is FieldInfo f ? f.GetValue(value) : ((PropertyInfo)member).GetValue(value);
				if (value == null) return null;
				at = value.GetType();
			}
			return value;
		}

		static bool IsStatic(MemberInfo m) => m is FieldInfo f ? f.IsStatic : ((PropertyInfo)m).GetMethod.IsStatic;

		/// <summary>The scene's component of the type ("Type" or "Type#N", counting from 0 in scene order).</summary>
		public static Component Component(string name)
		{
			string[] parts = name.Split('#');
			Type type = FindType(parts[0]);
			int n = parts.Length > 1 ? int.Parse(parts[1]) : 0;
			List<Component> found = PlayerLoop.Components.Where(c => c.GetType() == type).ToList();
			if (found.Count == 0) found = PlayerLoop.Components.Where(type.IsInstanceOfType).ToList();
			if (n >= found.Count) throw new ArgumentException("The scene has no " + name);
			return found[n];
		}

		static Type FindType(string name)
		{
			Type t = Assemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(x => x.FullName == name)
				?? Assemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(x => x.Name == name);
			if (t == null) throw new ArgumentException("No type " + name);
			return t;
		}

		static IEnumerable<Assembly> Assemblies() => new[] { typeof(Scene).Assembly, Scene.GameAssembly, typeof(UnityEngine.Object).Assembly };

		static object Convert(string arg, Type t)
		{
			if (arg == "null") return null;
			if (t == typeof(string)) return arg;
			if (t.IsEnum) return Enum.Parse(t, arg, true);
			if (t == typeof(bool)) return bool.Parse(arg);
			if (t == typeof(System.Numerics.BigInteger)) return System.Numerics.BigInteger.Parse(arg, CultureInfo.InvariantCulture);
			if (t == typeof(GameObject)) return Component(arg).gameObject;	// the tapped button's object, named by a component on it
			if (typeof(UnityEngine.Object).IsAssignableFrom(t) && t != typeof(GameObject)) return Component(arg);
			if (t == typeof(object) && arg.Contains('#')) return Component(arg);	// a list item, as Type#N
			return System.Convert.ChangeType(arg, Nullable.GetUnderlyingType(t) ?? t, CultureInfo.InvariantCulture);
		}

		static string Format(object value)
		{
			if (value == null) return "null";
			if (value is string s) return s;
			if (value is IEnumerable e && !(value is UnityEngine.Object)) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
			return System.Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
