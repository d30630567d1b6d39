// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the object a component sits on,
// look-ups, `enabled` (OnEnable/OnDisable), coroutines and Invoke, run by the player loop.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject go;
		internal bool awoken, started, enableSent;

		internal void AttachTo(GameObject owner) { go = owner; }

		public GameObject gameObject => go;
		/// <summary>
		/// Gives null while no object is attached, a state a live Unity component never has.
		/// </summary>
		public Transform transform => go?.transform;
		public override string name
		{
			get { return go != null ? go.name : base.name; }
			set { if (go != null) go.name = value; else base.name = value; }
		}

		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				PlayerLoop.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
		public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopCoroutines(this, routine); }
		public void StopCoroutine(Coroutine routine) { PlayerLoop.StopCoroutines(this, routine); }
		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { PlayerLoop.Invoke(this, methodName, time); }
		/// <summary>
		/// Cancels every pending Invoke of this behaviour; this stub has no CancelInvoke(name)
		/// overload, unlike Unity.
		/// </summary>
		public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waitFor;
		internal float resumeAt;
		internal int steppedFrame = -1;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
