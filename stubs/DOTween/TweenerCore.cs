// Stands in for DOTween's TweenerCore<T1,T2,TPlugOptions> (the type DOTween.To returns) and DOTween.To itself.
using System;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions
    {
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal T1 startValue;
        internal T2 endValue;
        internal Func<T1, T2, float, T1> lerp;

        // The start value is read when the tween starts, on its first update, as in DOTween.
        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void Apply(float easedPosition)
        {
            setter(lerp(startValue, endValue, easedPosition));
        }
    }
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public static class DOTween
    {
        /// <summary>
        /// Returns TweenerCore&lt;float, float, NoOptions&gt;, while DOTween's float To returns
        /// TweenerCore&lt;float, float, FloatOptions&gt;.
        /// </summary>
        public static TweenerCore<float, float, NoOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t));
        }

        internal static TweenerCore<T, T, NoOptions> Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            var t = new TweenerCore<T, T, NoOptions> { getter = getter, setter = setter, endValue = endValue, duration = duration, lerp = lerp };
            TweenManager.Add(t);
            return t;
        }
    }
}
