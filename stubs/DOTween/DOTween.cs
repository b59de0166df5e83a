// Stand-in for DOTween (DG.Tweening): DOTween.To moves a value to its end value over the duration on the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // Hidden object whose Update advances every running tween by the frame's delta time.
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool active = true;

        // Returns false once the tween has reached its end (or its target failed) and is removed.
        internal abstract bool Step(float deltaTime);
    }

    public abstract class Tweener : Tween
    {
    }

    internal sealed class Tweener<T> : Tweener
    {
        private readonly DOGetter<T> m_Getter;
        private readonly DOSetter<T> m_Setter;
        private readonly T m_EndValue;
        private readonly Func<T, T, float, T> m_Lerp;
        private T m_StartValue;
        private bool m_Started;

        internal Tweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_EndValue = endValue;
            this.duration = duration;
            m_Lerp = lerp;
        }

        internal override bool Step(float deltaTime)
        {
            // Safe mode: a target that throws (e.g. destroyed) kills its tween silently.
            try
            {
                if (!m_Started)
                {
                    // The start value is read when the tween first runs, not when it is created.
                    m_StartValue = m_Getter();
                    m_Started = true;
                }
                elapsed += deltaTime;
                if (elapsed >= duration)
                {
                    m_Setter(m_EndValue);
                    return false;
                }
                m_Setter(m_Lerp(m_StartValue, m_EndValue, DOTween.EaseOutQuad(elapsed / duration)));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenComponent s_Component;

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new Tweener<Color>(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new Tweener<Vector3>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        // The default ease: fast at the start, slowing to the end.
        internal static float EaseOutQuad(float t)
        {
            return -t * (t - 2f);
        }

        private static Tweener Add(Tweener tween)
        {
            if (s_Component == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Component = go.AddComponent<DOTweenComponent>();
            }
            s_Tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            // Tweens started by another tween's setter wait for the next frame.
            int count = s_Tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween tween = s_Tweens[i];
                if (!tween.Step(deltaTime))
                    tween.active = false;
            }
            s_Tweens.RemoveAll(t => !t.active);
        }
    }
}
