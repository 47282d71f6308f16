// Stand-in for DOTween (Demigiant): a small tween engine with the members the game calls.
// Tweens are stepped once per frame by UnityEngine.Frame.OnUpdate with scaled time (Time.deltaTime).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening.Core.Enums
{
    // Nothing of this namespace is called; src/ only names it in a using directive.
    internal enum Unused { }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease { Linear, OutQuad, OutSine, OutExpo }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }
    public enum LogBehaviour { ErrorsOnly }

    /// <summary>A tween or a sequence: a timeline of Duration seconds, played Loops times.</summary>
    public abstract class Tween
    {
        internal float mDuration, mElapsed;
        internal Ease mEase;
        internal int mLoops = 1;
        internal LoopType mLoopType;
        internal bool mRelative, mStarted, mCompleted, mKilled;
        internal TweenCallback mOnComplete;
        internal Sequence mOwner;

        public float Duration(bool includeLoops = true) =>
            !includeLoops ? mDuration : mLoops < 0 ? float.PositiveInfinity : mDuration * mLoops;

        internal abstract void Startup();
        internal abstract void Render(float pos);
        internal abstract bool TargetGone();

        float PosIn(int loop, float local) =>
            mLoopType == LoopType.Yoyo && loop % 2 == 1 ? mDuration - local : local;
        int LoopOf(float elapsed) =>
            mDuration <= 0 ? 0 : Math.Min((int)(elapsed / mDuration), mLoops < 0 ? int.MaxValue : mLoops - 1);

        /// <summary>Moves the playhead to elapsed (clamped to the full duration); true once complete.</summary>
        internal bool GoTo(float elapsed)
        {
            float full = Duration();
            if (elapsed > full) elapsed = full;
            if (!mStarted) { mStarted = true; Startup(); }
            int from = LoopOf(mElapsed), to = LoopOf(elapsed);
            for (int li = from; li < to; li++) { Render(PosIn(li, mDuration)); Render(PosIn(li + 1, 0)); }
            mElapsed = elapsed;
            bool done = mLoops >= 0 && elapsed >= full;
            Render(done ? PosIn(to, mDuration) : PosIn(to, elapsed - to * mDuration));
            if (!done) mCompleted = false;   // rewound (a child of a yoyo sequence): may complete again
            if (!done || mCompleted) return done;
            mCompleted = true;
            mOnComplete?.Invoke();
            return true;
        }

        internal static float Evaluate(Ease ease, float s)
        {
            switch (ease)
            {
                case Ease.Linear: return s;
                case Ease.OutSine: return Mathf.Sin(s * Mathf.PI / 2);
                case Ease.OutExpo: return s >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * s);
                default: return s * (2 - s); // OutQuad, the default ease
            }
        }
    }

    /// <summary>A tween of one value: Startup reads the start, Apply writes the eased blend.</summary>
    public class Tweener : Tween
    {
        internal UnityEngine.Object mTarget;     // set by the shortcuts; the tween dies with it
        internal Action<Tweener> mStartup;
        internal Action<float> mApply;

        internal Tweener(float duration, Ease ease = Ease.OutQuad) { mDuration = duration; mEase = ease; DOTween.Add(this); }
        internal override void Startup() => mStartup?.Invoke(this);
        internal override void Render(float pos) => mApply(Evaluate(mEase, mDuration <= 0 ? 1 : pos / mDuration));
        internal override bool TargetGone() => (object)mTarget != null && mTarget == null;
    }

    /// <summary>A timeline of tweens placed by Append, Join and Insert.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float at)> mItems = new List<(Tween, float)>();
        float mLastAppendAt, mLastPos;

        internal Sequence() { mEase = Ease.Linear; DOTween.Add(this); }

        public Sequence Append(Tween t) { mLastAppendAt = mDuration; return Insert(mDuration, t); }
        public Sequence Join(Tween t) => Insert(mLastAppendAt, t);
        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            t.mOwner = this;
            if (t.mLoops < 0) t.mLoops = 1;
            mItems.Add((t, atPosition));
            mDuration = Math.Max(mDuration, atPosition + t.Duration());
            return this;
        }

        internal override void Startup() { }
        internal override bool TargetGone() => mItems.Exists(i => i.tween.TargetGone());

        /// <summary>Plays every child whose span the playhead crossed, in the playhead's direction.</summary>
        internal override void Render(float pos)
        {
            pos = Evaluate(mEase, mDuration <= 0 ? 1 : pos / mDuration) * mDuration;
            float lo = Math.Min(mLastPos, pos), hi = Math.Max(mLastPos, pos);
            bool forward = pos >= mLastPos;
            for (int k = 0; k < mItems.Count; k++)
            {
                var (t, at) = mItems[forward ? k : mItems.Count - 1 - k];
                if (at > hi || at + t.Duration() < lo) continue;
                t.GoTo(Mathf.Clamp(pos - at, 0, t.Duration()));
            }
            mLastPos = pos;
        }
    }

    /// <summary>The engine: the live tweens, stepped each frame.</summary>
    public static class DOTween
    {
        static readonly List<Tween> sTweens = new List<Tween>();
        static int sFrame;

        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly) => Hook();

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 from = default, to = endValue;
            var t = new Tweener(duration);
            t.mStartup = tw => { from = getter(); if (tw.mRelative) to = from + endValue; };
            t.mApply = e => setter(from + (to - from) * e);
            return t;
        }

        /// <summary>Tweens only the alpha of a colour, leaving its RGB as the getter gives it.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            float from = 0, to = endValue;
            var t = new Tweener(duration);
            t.mStartup = tw => { from = getter().a; if (tw.mRelative) to = from + endValue; };
            t.mApply = e => { var c = getter(); c.a = from + (to - from) * e; setter(c); };
            return t;
        }

        /// <summary>Registers the frame hook exactly once (removing first keeps Init repeatable).</summary>
        static void Hook()
        {
            if (Time.frameCount < sFrame) sTweens.Clear();   // Frame.Reset happened: drop the old run's tweens
            sFrame = Time.frameCount;
            Frame.OnUpdate -= Step;
            Frame.OnUpdate += Step;
        }

        internal static void Add(Tween t) { Hook(); sTweens.Add(t); }
        internal static void Remove(Tween t) => sTweens.Remove(t);

        static void Step()
        {
            sFrame = Time.frameCount;
            float dt = Time.deltaTime;
            foreach (var t in sTweens.ToArray())
            {
                if (t.mKilled || t.mOwner != null) continue;
                bool done;
                try { done = t.TargetGone() || t.GoTo(t.mElapsed + dt); }
                catch (Exception ex)
                {
                    Debug.LogWarning("DOTween: a tween was killed after an error: " + ex.Message);
                    done = true;
                }
                if (done) { t.mKilled = true; sTweens.Remove(t); }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.mEase = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.mLoops = loops == 0 ? 1 : loops < 0 ? -1 : loops;
            t.mLoopType = loopType;
            return t;
        }
        public static T SetRelative<T>(this T t) where T : Tween { t.mRelative = true; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.mOnComplete = action; return t; }
    }

    public static class DOVirtual
    {
        /// <summary>Calls onVirtualUpdate each frame with the eased value between from and to.</summary>
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            var t = new Tweener(duration);
            t.mApply = e => onVirtualUpdate(from + (to - from) * e);
            return t;
        }
    }
}
