// Stand-in for the tween library (DG.Tweening): a tween reaches its end value once its duration has
// passed, in scaled time (real time where it ignores the time scale), then calls its OnComplete;
// a killed tween does neither.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutBounce, InBounce }

    public class Tween
    {
        readonly bool ignore_time_scale;
        readonly float end_time;
        readonly TweenCallback apply;
        TweenCallback on_complete;
        bool killed;

        internal Tween(float duration, bool ignore_time_scale, TweenCallback apply)
        {
            this.ignore_time_scale = ignore_time_scale;
            end_time = Now + duration;
            this.apply = apply;
            Engine.updates.Add(Update);
        }

        float Now => ignore_time_scale ? Time.unscaledTime : Time.time;

        bool Update()
        {
            if (killed) return true;
            if (Now < end_time) return false;
            apply?.Invoke();
            on_complete?.Invoke();
            return true;
        }

        public void Kill() => killed = true;

        /// <summary>
        /// The ease argument is ignored in this stub, so the value jumps to its end value at the
        /// end, unlike DOTween, which shapes the tween's progress by the ease.
        /// </summary>
        public Tween SetEase(Ease ease) => this;

        public Tween OnComplete(TweenCallback action)
        {
            on_complete = action;
            return this;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween(delay, ignoreTimeScale, null).OnComplete(callback);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return new Tween(duration, false, () => target.anchoredPosition = endValue);
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return new Tween(duration, false, () => target.localScale = new Vector3(endValue, endValue, endValue));
        }
    }
}
