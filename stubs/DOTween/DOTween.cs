// Stand-in for DOTween (DG.Tweening): a small working replacement. Tweens run on the engine's
// frames, driven by a component of their own, in scaled time or, after SetUpdate(true), unscaled.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>
	/// Only three eases exist here; DOTween has many more.
	/// </summary>
	public enum Ease { Linear, OutBack, InBack }

	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal readonly object m_Target;
		readonly float m_Duration;
		float m_Elapsed;
		/// <summary>
		/// Starts as Linear here, while DOTween's default ease is OutQuad.
		/// </summary>
		Ease m_Ease;
		bool m_IsIndependentUpdate;
		TweenCallback m_OnComplete;

		protected Tween(object i_Target, float i_Duration)
		{
			m_Target = i_Target;
			m_Duration = i_Duration;
			DOTween.Add(this);
		}

		/// <summary>
		/// Jumps to the given end value and tweens back to the current one.
		/// </summary>
		public abstract Tween From();

		public Tween SetEase(Ease i_Ease) { m_Ease = i_Ease; return this; }

		public Tween SetUpdate(bool i_IsIndependentUpdate) { m_IsIndependentUpdate = i_IsIndependentUpdate; return this; }

		public Tween OnComplete(TweenCallback i_Action) { m_OnComplete = i_Action; return this; }

		/// <summary>
		/// Sets the value at that eased progress; at 1 the end value, exactly.
		/// </summary>
		protected abstract void Apply(float i_Progress);

		/// <summary>
		/// Advances by one frame; true once complete.
		/// </summary>
		internal bool Update()
		{
			m_Elapsed += m_IsIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
			float t = m_Duration > 0 ? Math.Min(1, m_Elapsed / m_Duration) : 1;
			Apply(t < 1 ? Evaluate(t) : 1);
			if (t < 1)
				return false;
			m_OnComplete?.Invoke();
			return true;
		}

		float Evaluate(float i_T)
		{
			const float overshoot = 1.70158f;
			switch (m_Ease)
			{
				case Ease.OutBack:
					i_T -= 1;
					return i_T * i_T * ((overshoot + 1) * i_T + overshoot) + 1;
				case Ease.InBack:
					return i_T * i_T * ((overshoot + 1) * i_T - overshoot);
				default:
					return i_T;
			}
		}
	}

	sealed class Tweener<T> : Tween
	{
		readonly Action<T> m_Setter;
		readonly Func<T, T, float, T> m_Lerp;
		T m_Start;
		T m_End;

		internal Tweener(object i_Target, Func<T> i_Getter, Action<T> i_Setter, T i_End, float i_Duration, Func<T, T, float, T> i_Lerp) : base(i_Target, i_Duration)
		{
			m_Setter = i_Setter;
			m_Lerp = i_Lerp;
			m_Start = i_Getter();
			m_End = i_End;
		}

		public override Tween From()
		{
			(m_Start, m_End) = (m_End, m_Start);
			m_Setter(m_Start);
			return this;
		}

		protected override void Apply(float i_Progress)
		{
			m_Setter(i_Progress == 1 ? m_End : m_Lerp(m_Start, m_End, i_Progress));
		}
	}

	public static class DOTween
	{
		sealed class TweenUpdater : MonoBehaviour
		{
			void Update()
			{
				foreach (Tween tween in s_Tweens.ToArray())
				{
					if (s_Tweens.Contains(tween) && tween.Update())
						s_Tweens.Remove(tween);
				}
			}
		}

		static readonly List<Tween> s_Tweens = new List<Tween>();
		static TweenUpdater s_Updater;

		internal static void Add(Tween i_Tween)
		{
			if (s_Updater == null)
			{
				s_Tweens.Clear();
				s_Updater = new GameObject("[DOTween]").AddComponent<TweenUpdater>();
			}
			s_Tweens.Add(i_Tween);
		}

		internal static int Kill(object i_Target)
		{
			return s_Tweens.RemoveAll(tween => tween.m_Target == i_Target);
		}

		/// <summary>
		/// Drops every tween without completing it.
		/// </summary>
		public static int KillAll()
		{
			int killed = s_Tweens.Count;
			s_Tweens.Clear();
			return killed;
		}
	}

	public static class ShortcutExtensions
	{
		static float Lerp(float i_A, float i_B, float i_T) { return i_A + (i_B - i_A) * i_T; }

		public static Tween DOFillAmount(this Image i_Image, float i_End, float i_Duration)
		{
			return new Tweener<float>(i_Image, () => i_Image.fillAmount, value => i_Image.fillAmount = value, i_End, i_Duration, Lerp);
		}

		public static Tween DOColor(this Image i_Image, Color i_End, float i_Duration)
		{
			return new Tweener<Color>(i_Image, () => i_Image.color, value => i_Image.color = value, i_End, i_Duration, Color.Lerp);
		}

		public static Tween DOFade(this Image i_Image, float i_End, float i_Duration)
		{
			return new Tweener<float>(i_Image, () => i_Image.color.a, value => i_Image.color = new Color(i_Image.color.r, i_Image.color.g, i_Image.color.b, value), i_End, i_Duration, Lerp);
		}

		public static Tween DOMoveY(this Transform i_Transform, float i_End, float i_Duration)
		{
			return new Tweener<float>(i_Transform, () => i_Transform.position.y, value => i_Transform.position = new Vector3(i_Transform.position.x, value, i_Transform.position.z), i_End, i_Duration, Lerp);
		}

		public static Tween DOScale(this Transform i_Transform, Vector3 i_End, float i_Duration)
		{
			return new Tweener<Vector3>(i_Transform, () => i_Transform.localScale, value => i_Transform.localScale = value, i_End, i_Duration, (a, b, t) => a + (b - a) * t);
		}

		/// <summary>
		/// Drops the target's tweens without completing them.
		/// </summary>
		public static int DOKill(this Component i_Target)
		{
			// This stub has no complete option, which DOTween's DOKill offers for finishing the
			// tweens before dropping them.
			return DOTween.Kill(i_Target);
		}
	}
}
