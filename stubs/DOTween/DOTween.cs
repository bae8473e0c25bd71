// Replacement for DOTween (DG.Tweening), outside code: real tweens for the members src/ calls,
// driven by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { OutQuad, Linear, InOutBack }

	public enum LoopType { Yoyo }

	public delegate void TweenCallback();

	/// <summary>
	/// Takes its start value on its first update. A finished tween is killed; a killed one is left alone.
	/// </summary>
	public class Tween
	{
		internal bool killed;
		bool paused;
		internal int scene = Host.loads;
		float duration, elapsed;
		Func<Action<float>> begin;
		Action<float> apply;
		Ease ease;
		bool yoyoForever;
		TweenCallback onComplete, onUpdate;

		internal Tween(float duration, Func<Action<float>> begin)
		{
			this.duration = duration;
			this.begin = begin;
			DOTween.tweens.Add(this);
		}

		public Tween SetEase(Ease ease) { this.ease = ease; return this; }
		public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
		public Tween OnUpdate(TweenCallback action) { onUpdate = action; return this; }
		public Tween SetLoops(int loops, LoopType loopType) { yoyoForever = loops < 0; return this; }
		public void Pause() { paused = true; }
		public void TogglePause() { paused = !paused; }
		public void Kill() { killed = true; }
		public bool IsPlaying() { return !killed && !paused; }
		public bool IsActive() { return !killed; }

		internal void Update(float deltaTime)
		{
			if (killed || paused || !Advance(deltaTime)) { return; }
			killed = true;
			if (onComplete != null) { onComplete(); }
		}

		/// <summary>
		/// Returns true once the tween has reached its end.
		/// </summary>
		internal virtual bool Advance(float deltaTime)
		{
			if (apply == null) { apply = begin(); }
			elapsed += deltaTime;
			float done = duration > 0 ? Math.Min(elapsed / duration, 1) : 1;
			if (yoyoForever)
			{
				done = elapsed / duration % 2;
				done = done > 1 ? 2 - done : done;
			}
			apply(Eased(done));
			if (onUpdate != null) { onUpdate(); }
			return !yoyoForever && done >= 1;
		}

		float Eased(float t)
		{
			const float back = 1.70158f * 1.525f;
			switch (ease)
			{
				case Ease.Linear:
					return t;
				case Ease.InOutBack:
					t *= 2;
					return t < 1 ? t * t * ((back + 1) * t - back) / 2 : ((t - 2) * (t - 2) * ((back + 1) * (t - 2) + back) + 2) / 2;
				default:
					return t * (2 - t);
			}
		}
	}

	/// <summary>
	/// Runs its tweens side by side and completes when the longest does.
	/// </summary>
	public class Sequence : Tween
	{
		List<Tween> tweens = new List<Tween>();

		internal Sequence() : base(0, null) { }

		public Sequence Insert(float atPosition, Tween tween)
		{
			DOTween.tweens.Remove(tween);
			tweens.Add(tween);
			return this;
		}

		internal override bool Advance(float deltaTime)
		{
			tweens.ForEach(t => t.Update(deltaTime));
			return tweens.TrueForAll(t => t.killed);
		}
	}

	/// <summary>
	/// Tweens update each frame in the order they were made; one made during an update starts on the
	/// next frame, and one left from an earlier scene is killed.
	/// </summary>
	public static class DOTween
	{
		internal static List<Tween> tweens = new List<Tween>();

		static DOTween()
		{
			Host.frame += () =>
			{
				foreach (Tween tween in tweens.ToArray())
				{
					tween.killed |= tween.scene != Host.loads;
					tween.Update(Time.deltaTime);
				}
				tweens.RemoveAll(t => t.killed);
			};
		}

		public static Tween To(Action<float> setter, float startValue, float endValue, float duration)
		{
			return new Tween(duration, () => done => setter(startValue + (endValue - startValue) * done));
		}

		public static Sequence Sequence()
		{
			return new Sequence();
		}

		internal static Tween ToVector(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
		{
			return new Tween(duration, () =>
			{
				Vector3 from = getter();
				return done => setter(from + (endValue - from) * done);
			});
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOLocalMoveZ(this Transform target, float endValue, float duration)
		{
			return DOTween.ToVector(() => target.localPosition, v => target.localPosition = new Vector3(target.localPosition.x, target.localPosition.y, v.z), new Vector3(0, 0, endValue), duration);
		}

		public static Tween DOMoveZ(this Transform target, float endValue, float duration)
		{
			return DOTween.ToVector(() => target.position, v => target.position = new Vector3(target.position.x, target.position.y, v.z), new Vector3(0, 0, endValue), duration);
		}

		public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping)
		{
			return DOTween.ToVector(() => target.position, v => target.position = v, endValue, duration);
		}

		public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.ToVector(() => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration);
		}

		public static Tween DOScale(this Transform target, float endValue, float duration)
		{
			return DOTween.ToVector(() => target.localScale, v => target.localScale = v, Vector3.one * endValue, duration);
		}
	}
}
