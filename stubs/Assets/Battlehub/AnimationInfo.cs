// Stand-in for the Battlehub runtime-editor asset (the pieces src/Battlehub lacks): an animation
// of a value from one end to the other over a duration. Setting T moves the animation and calls
// back with the eased value; the callback is told when the animation completes.
using System;

namespace Battlehub.Utils
{
    public delegate void AnimationCallback<TObj, TValue>(TObj target, TValue value, float t, bool completed);

    public interface IAnimationInfo
    {
        float Duration { get; }
        float T { get; set; }
    }

    public abstract class AnimationInfo<TObj, TValue> : IAnimationInfo
    {
        readonly TValue from;
        readonly TValue to;
        readonly float duration;
        readonly Func<float, float> easing;
        readonly AnimationCallback<TObj, TValue> callback;
        readonly TObj target;
        float t;

        protected AnimationInfo(TValue from, TValue to, float duration, Func<float, float> easingFunction, AnimationCallback<TObj, TValue> callback, TObj target)
        {
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.easing = easingFunction;
            this.callback = callback;
            this.target = target;
        }

        public float Duration
        {
            get { return duration; }
        }

        public float T
        {
            get { return t; }
            set
            {
                t = value;
                bool completed = duration <= 0f || t >= duration;
                float progress = completed ? 1f : t / duration;
                if (progress < 0f)
                {
                    progress = 0f;
                }
                float eased = easing != null ? easing(progress) : progress;
                if (callback != null)
                {
                    callback(target, Lerp(from, to, eased), progress, completed);
                }
            }
        }

        protected abstract TValue Lerp(TValue from, TValue to, float t);
    }
}
