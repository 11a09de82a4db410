// Replaces HOTween, the tween library, which no registry serves here: a small working version
// written from the scripts' calls. Each step sets the target's named fields or properties (float,
// Color or Vector3) from their values when the tween starts towards the given ones, by time and
// ease. The engine stand-in advances every tween once a frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback ();
	}
}

namespace Holoville.HOTween
{
	public enum EaseType { EaseOutQuad, EaseInOutQuad, EaseInOutSine }

	public enum LoopType { Restart, Yoyo }

	public enum UpdateType { Update, TimeScaleIndependentUpdate }

	public static class HOTween
	{
		/// <summary>The ease of every tween that sets none.</summary>
		public static EaseType defEaseType = EaseType.EaseOutQuad;

		internal static readonly List<TweenComponent> tweens = new List<TweenComponent>();

		public static Tweener To (object target, float duration, TweenParms parms)
		{
			var tween = new Tweener(target, duration, parms);
			// A tween with no duration and no delay ends at once.
			if (duration > 0f || parms.delay > 0f || tween.Advance(0f) < 0f) tweens.Add(tween);
			return tween;
		}

		/// <summary>Stops every tween at once, with no OnComplete.</summary>
		public static void Kill () { tweens.Clear(); }

		/// <summary>Stops the tweens of that target at once, with no OnComplete.</summary>
		public static void Kill (object target) { tweens.RemoveAll(tween => tween.target == target); }

		internal static void Step (float deltaTime, float unscaledDeltaTime)
		{
			foreach (TweenComponent tween in tweens.ToArray())
			{
				// A tween killed by a callback earlier in this step is passed over; one whose target
				// was destroyed stops.
				if (!tweens.Contains(tween)) continue;
				if ((tween.target as UnityEngine.Object)?.destroyed == true
					|| tween.Advance(tween.timeScaleIndependent ? unscaledDeltaTime : deltaTime) >= 0f)
				{
					tweens.Remove(tween);
				}
			}
		}
	}

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal float delay;
		internal EaseType? ease;
		internal TweenDelegate.TweenCallback onUpdate, onComplete;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool timeScaleIndependent;

		public TweenParms Prop (string propName, object endValue)
		{
			props.Add(new KeyValuePair<string, object>(propName, endValue));
			return this;
		}

		public TweenParms Delay (float delay) { this.delay = delay; return this; }

		public TweenParms Ease (EaseType easeType) { ease = easeType; return this; }

		public TweenParms OnUpdate (TweenDelegate.TweenCallback function) { onUpdate = function; return this; }

		public TweenParms OnComplete (TweenDelegate.TweenCallback function) { onComplete = function; return this; }

		/// <summary>loops -1 repeats forever; Yoyo goes back and forth.</summary>
		public TweenParms Loops (int loops, LoopType loopType)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		public TweenParms UpdateType (UpdateType updateType)
		{
			timeScaleIndependent = updateType == Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate;
			return this;
		}
	}

	public class SequenceParms
	{
		internal TweenDelegate.TweenCallback onComplete;

		public SequenceParms OnComplete (TweenDelegate.TweenCallback function) { onComplete = function; return this; }
	}

	public abstract class TweenComponent
	{
		internal object target;
		internal bool timeScaleIndependent;

		/// <summary>Advances by that time; returns the time left over once it has ended, else -1.</summary>
		internal abstract float Advance (float deltaTime);
	}

	public class Tweener : TweenComponent
	{
		readonly float duration;
		readonly TweenParms parms;
		readonly EaseType ease;
		readonly MemberInfo[] members;
		object[] startValues;
		float elapsed;

		internal Tweener (object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			ease = parms.ease ?? HOTween.defEaseType;
			timeScaleIndependent = parms.timeScaleIndependent;
			members = parms.props.ConvertAll(prop => (MemberInfo)target.GetType().GetProperty(prop.Key) ?? target.GetType().GetField(prop.Key)).ToArray();
		}

		internal override float Advance (float deltaTime)
		{
			elapsed += deltaTime;
			float run = elapsed - parms.delay;
			if (run < 0f) return -1f;
			startValues ??= Array.ConvertAll(members, member => member is PropertyInfo property ? property.GetValue(target) : ((FieldInfo)member).GetValue(target));

			float total = parms.loops < 0 ? float.PositiveInfinity : duration * parms.loops;
			bool done = run >= total - 0.001f;
			int loop = done ? parms.loops - 1 : (int)(run / duration);
			float position = done ? 1f : run / duration - loop;
			if (parms.loopType == LoopType.Yoyo && loop % 2 == 1) position = 1f - position;

			float eased = Ease(position);
			for (int i = 0; i < members.Length; i++)
			{
				object value = Lerp(startValues[i], parms.props[i].Value, eased);
				if (members[i] is PropertyInfo property) property.SetValue(target, value);
				else ((FieldInfo)members[i]).SetValue(target, value);
			}
			parms.onUpdate?.Invoke();
			if (!done) return -1f;
			parms.onComplete?.Invoke();
			return Math.Max(0f, run - total);
		}

		float Ease (float t)
		{
			switch (ease)
			{
				case EaseType.EaseInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
				case EaseType.EaseInOutSine: return 0.5f - 0.5f * (float)Math.Cos(Math.PI * t);
				default: return t * (2f - t);
			}
		}

		static object Lerp (object from, object to, float t)
		{
			if (t >= 1f) return to;
			if (from is Color a)
			{
				var b = (Color)to;
				return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
			}
			if (from is Vector3 u)
			{
				var v = (Vector3)to;
				return new Vector3(u.x + (v.x - u.x) * t, u.y + (v.y - u.y) * t, u.z + (v.z - u.z) * t);
			}
			return (float)from + ((float)to - (float)from) * t;
		}
	}

	/// <summary>Runs its appended tweens one after another, then its OnComplete.</summary>
	public class Sequence : TweenComponent
	{
		readonly SequenceParms parms;
		readonly List<TweenComponent> items = new List<TweenComponent>();
		int current;

		public Sequence (SequenceParms parms) { this.parms = parms; }

		public void Append (TweenComponent tween)
		{
			// An appended tween runs only as part of the sequence.
			HOTween.tweens.Remove(tween);
			items.Add(tween);
		}

		public void Play () { HOTween.tweens.Add(this); }

		internal override float Advance (float deltaTime)
		{
			for (; current < items.Count; current++)
			{
				deltaTime = items[current].Advance(deltaTime);
				if (deltaTime < 0f) return -1f;
			}
			parms.onComplete?.Invoke();
			return deltaTime;
		}
	}
}
