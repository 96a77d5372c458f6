// Stands in for DOTween (DG.Tweening): the tween types, their settings and the ease curves the game uses.
// Tweens run on the engine's clock, stepped each frame by the hidden [DOTween] object (DOTweenComponent.cs).
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // Values as in DOTween, so a stored ease keeps its meaning.
    public enum Ease { Linear = 1, OutQuad = 6, InQuart = 11, OutQuart = 12, OutExpo = 18 }

    public enum LoopType { Yoyo = 1 }

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType = Ease.OutQuad; // DOTween's default ease
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool isComplete;
        bool started;
        float elapsed;

        internal abstract void Startup();
        internal abstract void Apply(float easedPosition);

        // Advances the tween by dt seconds: applies its value, calls OnUpdate, and on its last loop's end OnComplete.
        internal void Step(float dt)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += dt;
            int doneLoops = duration > 0 ? (int)(elapsed / duration) : int.MaxValue;
            float position = duration > 0 ? elapsed - doneLoops * duration : 0;
            bool complete = loops >= 0 && doneLoops >= loops;
            if (complete)
            {
                doneLoops = loops - 1;
                position = duration;
            }
            float linear = duration > 0 ? position / duration : 1;
            if (loopType == LoopType.Yoyo && doneLoops % 2 == 1) linear = 1 - linear;
            Apply(Evaluate(easeType, linear));
            if (onUpdate != null) onUpdate();
            if (complete && active)
            {
                isComplete = true;
                active = false;
                TweenManager.Remove(this);
                if (onComplete != null) onComplete();
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: t -= 1; return 1 - t * t * t * t;
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)System.Math.Pow(2, -10 * t);
                default: return -t * (t - 2); // OutQuad
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        // loops = -1 repeats forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        // true: the tween ignores the time scale (the engine stand-in has none, so both run on Time.deltaTime).
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Stops the tween where it is, without OnComplete.
        public static void Kill(this Tween t)
        {
            t.active = false;
            TweenManager.Remove(t);
        }

        // As in DOTween, a killed tween (and a completed one, which is killed on completion) is invalid: false.
        public static bool IsComplete(this Tween t)
        {
            return t.active && t.isComplete;
        }
    }
}
