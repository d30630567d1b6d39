// Stand-in for UnityEngine.GameObject: components, active state (Awake/OnEnable/OnDisable sent as
// the object's place in the hierarchy turns active or inactive) and component look-ups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each object registers with PlayerLoop as it is built and keeps its Transform first in its
	/// component list; SetActive records which objects in its subtree were active in the hierarchy,
	/// flips the flag, and lets PlayerLoop.HierarchyChanged send OnEnable or OnDisable to the
	/// objects whose state changed.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool placeholder;
		bool active = true;
		readonly Transform tf;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true, false) { }
		internal GameObject(string name, bool active, bool dormant)
		{
			this.name = name;
			this.active = active;
			tf = new Transform();
			tf.AttachTo(this);
			components.Add(tf);
			PlayerLoop.Register(this);
		}

		public Transform transform => tf;
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (tf.parent == null || tf.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value || destroyed) return;
			var before = Subtree().Where(g => g.activeInHierarchy).ToList();
			active = value;
			PlayerLoop.HierarchyChanged(Subtree(), before);
		}

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (Transform c in tf.children.ToList())
				foreach (GameObject g in c.gameObject.Subtree())
					yield return g;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			Component c = AddComponentDormant(type);
			if (activeInHierarchy) PlayerLoop.BecameActive(c);
			return c;
		}
		internal Component AddComponentDormant(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.AttachTo(this);
			components.Add(c);
			PlayerLoop.Added(c);
			return c;
		}
		internal void Activated(List<Component> added)
		{
			foreach (Component c in added)
				if (c.gameObject.activeInHierarchy) PlayerLoop.BecameActive(c);
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) =>
			Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
	}
}
