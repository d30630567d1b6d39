// Stand-in for UnityEngine.Object: names, Destroy (at the end of the frame), Instantiate (clones a
// GameObject with its children and components) and FindObjectOfType over the scene. A destroyed
// object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Clone works in two passes: CloneTree first makes every copy and maps each original to its
	/// copy, then CopySerialized fills fields so references into the source tree point at the
	/// copies, and only then does Activated send Awake and OnEnable.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			PlayerLoop.ScheduleDestroy(obj, t);
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		/// <summary>Active objects only, as Unity's.</summary>
		public static Object[] FindObjectsOfType(Type type) =>
			PlayerLoop.AllObjects(type, includeInactive: false).ToArray();

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

		static Object Clone(Object original, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// An object that is neither a GameObject nor a Component comes back as a fresh
			// instance with no fields copied, unlike Unity, which copies its serialized data.
			if (source == null) return (Object)Activator.CreateInstance(original.GetType(), true);
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			GameObject copy = CloneTree(source, map, pairs);
			copy.name = source.name + "(Clone)";
			foreach (var p in pairs) CopySerialized(p.from, p.to, map);
			if (parent != null) copy.transform.SetParent(parent, false);
			copy.Activated(pairs.Select(p => p.to).ToList());
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var copy = new GameObject(source.name, source.activeSelf, dormant: true);
			map[source] = copy;
			map[source.transform] = copy.transform;
			Transform st = source.transform, ct = copy.transform;
			ct.localPosition = st.localPosition; ct.localScale = st.localScale; ct.localEulerAngles = st.localEulerAngles;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = copy.AddComponentDormant(c.GetType());
				if (c is Behaviour b) ((Behaviour)n).enabledField = b.enabledField;
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in st.children.ToList())
			{
				GameObject cc = CloneTree(child.gameObject, map, pairs);
				cc.transform.SetParent(ct, false);
			}
			return copy;
		}

		/// <summary>Copies what Unity serializes (public or [SerializeField], not static, not
		/// [NonSerialized], no delegates), pointing references inside the clone at the copies.</summary>
		static void CopySerialized(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map));
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object n = Activator.CreateInstance(t);
				CopySerialized(v, n, map);
				return n;
			}
			// A field of a type Unity does not serialize ends up sharing the source's object,
			// unlike Unity, where the clone keeps its own initial value.
			return v;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			for (; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					yield return f;
				}
		}
	}
}
