// Stand-in for UnityEngine.Transform: parent and children, local and world position and scale
// (no rotation math: euler angles are kept as values).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTf;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Vector3 lossyScale => parentTf == null ? localScale : Vector3.Scale(parentTf.lossyScale, localScale);
		public Vector3 position
		{
			get { return parentTf == null ? localPosition : parentTf.position + Vector3.Scale(parentTf.lossyScale, localPosition); }
			set
			{
				if (parentTf == null) { localPosition = value; return; }
				Vector3 s = parentTf.lossyScale, d = value - parentTf.position;
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Transform parent
		{
			get { return parentTf; }
			set { SetParent(value, true); }
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentTf) return;
			Vector3 world = position, scale = lossyScale;
			var before = gameObject.Subtree().Where(g => g.activeInHierarchy).ToList();
			parentTf?.children.Remove(this);
			parentTf = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
				Vector3 ps = parentTf == null ? Vector3.one : parentTf.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			PlayerLoop.HierarchyChanged(gameObject.Subtree(), before);
		}

		internal void SetParentQuiet(Transform newParent)
		{
			parentTf?.children.Remove(this);
			parentTf = newParent;
		}

		/// <summary>
		/// Adds in world space; Unity's default Translate moves along the transform's own rotated
		/// axes.
		/// </summary>
		public void Translate(Vector3 translation) { position += translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		/// <summary>Turning is not simulated: the transform keeps its angles.</summary>
		public void LookAt(Transform target, Vector3 worldUp) { }

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
