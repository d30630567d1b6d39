// Stand-in for HOTween's TweenParms, TweenEvent, EaseType, LoopType and callback delegates: the
// settings of one tween (properties, ease, delay, loops, id, callbacks), read by HOTween.To.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}
}

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseInQuint, EaseOutQuint, EaseOutSine, EaseInElastic, EaseOutElastic, EaseOutBounce }

	public enum LoopType { Restart, Yoyo }

	/// <summary>Handed to a callback that takes parameters: the parameters given with it.</summary>
	public class TweenEvent
	{
		public readonly object[] parms;
		internal TweenEvent(object[] parms) { this.parms = parms; }
	}

	/// <summary>
	/// Holds the OnComplete form that takes a TweenEvent. It sits in a base class so that a
	/// parameterless `delegate { }` binds to TweenParms.OnComplete(TweenCallback) (the derived
	/// class's applicable method wins), while a method taking a TweenEvent, which only this form
	/// accepts, binds here; as an extension method it would need a `using` that not every caller has.
	/// </summary>
	public abstract class TweenParmsBase
	{
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;

		public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms callback, params object[] parms)
		{
			onCompleteWParms = callback;
			onCompleteParms = parms;
			return (TweenParms)this;
		}
	}

	public class TweenParms : TweenParmsBase
	{
		internal struct PropEntry
		{
			public string name;
			public object value;
			public bool relative;
		}

		internal readonly List<PropEntry> props = new List<PropEntry>();
		internal float delay;
		internal EaseType ease = EaseType.Linear;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal string id;
		internal TweenDelegate.TweenCallbackWParms onUpdate;
		internal object[] onUpdateParms;

		public TweenParms Prop(string name, object endValue) { return Prop(name, endValue, false); }

		/// <summary>Tweens the field or property `name` to endValue, or by it when relative.</summary>
		public TweenParms Prop(string name, object endValue, bool isRelative)
		{
			props.Add(new PropEntry { name = name, value = endValue, relative = isRelative });
			return this;
		}

		public TweenParms Delay(float delay) { this.delay = delay; return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Id(string id) { this.id = id; return this; }
		/// <summary>Number of cycles; -1 repeats until killed.</summary>
		public TweenParms Loops(int loops) { return Loops(loops, LoopType.Restart); }
		public TweenParms Loops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }

		public TweenParms OnComplete(TweenDelegate.TweenCallback callback)
		{
			onComplete = callback;
			return this;
		}

		public TweenParms OnUpdate(TweenDelegate.TweenCallbackWParms callback, params object[] parms)
		{
			onUpdate = callback;
			onUpdateParms = parms;
			return this;
		}
	}
}
