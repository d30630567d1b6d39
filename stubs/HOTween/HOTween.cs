// Stand-in for HOTween (Holoville.HOTween.HOTween): To() moves the named fields and properties of a
// target (found by reflection) from their current value to the given one, or by it, over the
// duration, frame by frame through the player loop (a hidden "HOTween" object whose Update advances
// every tween); honours Delay, Loops (Restart, Yoyo, -1 = endless), Ease and Id, calls OnUpdate and
// OnComplete; Kill stops tweens by target or id. A tween whose target was destroyed stops.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace Holoville.HOTween
{
	public static class HOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static GameObject driver;
		static bool useTimeScale = true;
		static bool overwrite;

		public static void Init(bool preInit, bool useTimeScale, bool showPathGizmos)
		{
			HOTween.useTimeScale = useTimeScale;
			if (preInit) EnsureDriver();
		}

		/// <summary>When on, a tween that starts takes its properties away from older tweens of the
		/// same target; an older tween left with none is dropped without its OnComplete.</summary>
		public static void EnableOverwriteManager(bool allowOverwriteOnInit)
		{
			overwrite = allowOverwriteOnInit;
		}

		public static void To(object target, float duration, TweenParms parms)
		{
			if (target == null || parms == null) return;
			EnsureDriver();
			tweens.Add(new Tween(target, duration, parms));
		}

		/// <summary>Stops every tween of that target, without calling OnComplete.</summary>
		public static int Kill(object target)
		{
			if (target is string id) return Kill(id);
			return KillWhere(t => ReferenceEquals(t.target, target) || Equals(t.target, target));
		}

		/// <summary>Stops every tween with that Id, without calling OnComplete.</summary>
		public static int Kill(string id)
		{
			return KillWhere(t => t.parms.id != null && t.parms.id == id);
		}

		static int KillWhere(Predicate<Tween> match)
		{
			int n = 0;
			foreach (Tween t in tweens)
				if (!t.dead && match(t)) { t.dead = true; n++; }
			tweens.RemoveAll(t => t.dead);
			return n;
		}

		static void EnsureDriver()
		{
			// A new scene (or an unloaded one) destroyed the old driver: its tweens went with it.
			if (driver != null) return;
			tweens.Clear();
			driver = new GameObject("HOTween");
			driver.AddComponent<HOTweenDriver>();
		}

		internal static void Step()
		{
			float dt = useTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
			ExceptionDispatchInfo first = null;
			foreach (Tween t in tweens.ToArray())
			{
				if (t.dead) continue;
				try { t.Advance(dt); }
				catch (Exception e)
				{
					t.dead = true;
					if (first == null) first = ExceptionDispatchInfo.Capture(e);
				}
			}
			tweens.RemoveAll(t => t.dead);
			// The first callback error goes on to the player loop, which reports it, as Unity would.
			first?.Throw();
		}

		internal static void TakeOver(Tween newer)
		{
			if (!overwrite) return;
			foreach (Tween t in tweens)
			{
				if (t == newer || t.dead || !t.started || !ReferenceEquals(t.target, newer.target)) continue;
				t.channels.RemoveAll(c => newer.channels.Exists(n => n.member.Name == c.member.Name));
				if (t.channels.Count == 0) t.dead = true;
			}
		}
	}

	/// <summary>The hidden driver: the player loop calls its Update every frame.</summary>
	internal class HOTweenDriver : MonoBehaviour
	{
		void Update() { HOTween.Step(); }
	}

	internal class Tween
	{
		internal class Channel
		{
			public MemberInfo member;
			public Type type;
			public double[] from, to;
		}

		internal readonly object target;
		internal readonly TweenParms parms;
		internal readonly List<Channel> channels = new List<Channel>();
		readonly float duration;
		float elapsed;
		internal bool started, dead;

		internal Tween(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			elapsed = -parms.delay;
		}

		bool TargetGone()
		{
			if (target is UnityEngine.Object o && o == null) return true;
			return target is Component c && c.gameObject == null;
		}

		internal void Advance(float dt)
		{
			if (TargetGone()) { dead = true; return; }
			elapsed += dt;
			if (elapsed < 0) return;
			if (!started) Begin();

			int loops = parms.loops == 0 ? 1 : parms.loops;
			bool finished = false;
			int cycle;
			float t;
			if (duration <= 0)
			{
				cycle = loops > 0 ? loops - 1 : 0;
				t = 1;
				finished = loops > 0;
			}
			else
			{
				cycle = (int)Math.Floor(elapsed / duration);
				t = (elapsed - cycle * duration) / duration;
				if (loops > 0 && cycle >= loops)
				{
					cycle = loops - 1;
					t = 1;
					finished = true;
				}
			}
			if (parms.loopType == LoopType.Yoyo && cycle % 2 == 1) t = 1 - t;
			Apply(Ease(parms.ease, t));

			if (parms.onUpdate != null) parms.onUpdate(new TweenEvent(parms.onUpdateParms));
			if (!finished) return;
			dead = true;
			if (parms.onComplete != null) parms.onComplete();
			if (parms.onCompleteWParms != null) parms.onCompleteWParms(new TweenEvent(parms.onCompleteParms));
		}

		void Begin()
		{
			started = true;
			foreach (TweenParms.PropEntry p in parms.props)
			{
				MemberInfo m = FindMember(target.GetType(), p.name);
				if (m == null)
				{
					Debug.LogWarning("HOTween: " + target.GetType().Name + " has no field or property " + p.name);
					continue;
				}
				Type type = m is PropertyInfo pi ? pi.PropertyType : ((FieldInfo)m).FieldType;
				double[] from = Parts(Get(m));
				double[] by = Parts(p.value);
				if (from == null || by == null)
				{
					Debug.LogWarning("HOTween: can't tween " + p.name + " of type " + type.Name);
					continue;
				}
				double[] to = new double[from.Length];
				for (int i = 0; i < to.Length; i++)
				{
					double v = i < by.Length ? by[i] : (p.relative ? 0 : from[i]);
					to[i] = p.relative ? from[i] + v : v;
				}
				channels.Add(new Channel { member = m, type = type, from = from, to = to });
			}
			HOTween.TakeOver(this);
		}

		void Apply(float k)
		{
			foreach (Channel c in channels)
			{
				double[] v = new double[c.from.Length];
				for (int i = 0; i < v.Length; i++) v[i] = c.from[i] + (c.to[i] - c.from[i]) * k;
				Set(c.member, Build(c.type, v));
			}
		}

		static MemberInfo FindMember(Type type, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, flags);
				if (p != null && p.CanRead && p.CanWrite) return p;
				FieldInfo f = t.GetField(name, flags);
				if (f != null) return f;
			}
			return null;
		}

		object Get(MemberInfo m) => m is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)m).GetValue(target);

		void Set(MemberInfo m, object value)
		{
			if (m is PropertyInfo p) p.SetValue(target, value);
			else ((FieldInfo)m).SetValue(target, value);
		}

		/// <summary>A value as its numeric components, or null when it is not a tweenable type.</summary>
		static double[] Parts(object v)
		{
			switch (v)
			{
				case Vector2 a: return new double[] { a.x, a.y };
				case Vector3 a: return new double[] { a.x, a.y, a.z };
				case Vector4 a: return new double[] { a.x, a.y, a.z, a.w };
				case Color a: return new double[] { a.r, a.g, a.b, a.a };
				case bool _: return null;
				case string _: return null;
				case Enum _: return null;
				case IConvertible c: return new double[] { c.ToDouble(null) };
				default: return null;
			}
		}

		static object Build(Type type, double[] v)
		{
			if (type == typeof(Vector2)) return new Vector2((float)v[0], (float)v[1]);
			if (type == typeof(Vector3)) return new Vector3((float)v[0], (float)v[1], (float)v[2]);
			if (type == typeof(Vector4)) return new Vector4((float)v[0], (float)v[1], (float)v[2], (float)v[3]);
			if (type == typeof(Color)) return new Color((float)v[0], (float)v[1], (float)v[2], (float)v[3]);
			if (type == typeof(float)) return (float)v[0];
			if (type == typeof(double)) return v[0];
			// Whole-number types take the nearest whole value on the way.
			return Convert.ChangeType(Math.Round(v[0]), type);
		}

		/// <summary>The eased progress for linear progress t in 0..1.</summary>
		static float Ease(EaseType ease, float t)
		{
			double x = t;
			switch (ease)
			{
				case EaseType.EaseInQuint: return (float)(x * x * x * x * x);
				case EaseType.EaseOutQuint: return (float)(1 - Math.Pow(1 - x, 5));
				case EaseType.EaseOutSine: return (float)Math.Sin(x * Math.PI / 2);
				case EaseType.EaseInElastic:
					if (x <= 0 || x >= 1) return t;
					return (float)(-Math.Pow(2, 10 * x - 10) * Math.Sin((x * 10 - 10.75) * (2 * Math.PI / 3)));
				case EaseType.EaseOutElastic:
					if (x <= 0 || x >= 1) return t;
					return (float)(Math.Pow(2, -10 * x) * Math.Sin((x * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
				case EaseType.EaseOutBounce: return (float)Bounce(x);
				default: return t;
			}
		}

		static double Bounce(double x)
		{
			const double n = 7.5625, d = 2.75;
			if (x < 1 / d) return n * x * x;
			if (x < 2 / d) { x -= 1.5 / d; return n * x * x + 0.75; }
			if (x < 2.5 / d) { x -= 2.25 / d; return n * x * x + 0.9375; }
			x -= 2.625 / d;
			return n * x * x + 0.984375;
		}
	}
}
