// Stand-in for DOTween's Transform shortcuts (DOMove, DOShakePosition, ...): tweens that remember
// their transform and die quietly with it. Snapping is accepted and ignored.
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Make(Transform target, float duration, Action<Tweener> startup, Action<float> apply, Ease ease = Ease.OutQuad)
        {
            var t = new Tweener(duration, ease) { mTarget = target, mStartup = startup, mApply = apply };
            return t;
        }

        /// <summary>Tweens one axis (or all) of a vector property from its value at start to end.</summary>
        static Tweener Vec(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end, int axis)
        {
            Vector3 from = default, to = end;
            return Make(target, duration,
                tw => { from = get(); if (tw.mRelative) to = from + end; },
                e =>
                {
                    var v = from + (to - from) * e;
                    if (axis < 0) { set(v); return; }
                    var cur = get();
                    if (axis == 0) cur.x = v.x; else if (axis == 1) cur.y = v.y; else cur.z = v.z;
                    set(cur);
                });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Vec(target, duration, () => target.position, v => target.position = v, endValue, -1);
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            Vec(target, duration, () => target.position, v => target.position = v, new Vector3(endValue, 0, 0), 0);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            Vec(target, duration, () => target.position, v => target.position = v, new Vector3(0, endValue, 0), 1);
        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            Vec(target, duration, () => target.localScale, v => target.localScale = v, new Vector3(0, endValue, 0), 1);

        /// <summary>Turns the Euler angles to endValue, each axis the short way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = default, delta = default;
            float Short(float d) => ((d % 360) + 540) % 360 - 180;
            return Make(target, duration,
                tw =>
                {
                    from = target.eulerAngles;
                    var to = tw.mRelative ? from + endValue : endValue;
                    delta = new Vector3(Short(to.x - from.x), Short(to.y - from.y), Short(to.z - from.z));
                },
                e => target.eulerAngles = from + delta * e);
        }

        /// <summary>Moves to endValue while hopping numJumps arcs jumpPower high.</summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = default, to = endValue;
            int jumps = Math.Max(1, numJumps);
            return Make(target, duration,
                tw => { from = target.position; if (tw.mRelative) to = from + endValue; },
                e =>
                {
                    float hop = e >= 1 ? 0 : e * jumps % 1;
                    var p = from + (to - from) * e;
                    p.y += jumpPower * 4 * hop * (1 - hop);
                    target.position = p;
                });
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            DOShakePosition(target, duration, new Vector3(strength, strength, 0), vibrato, randomness, snapping, fadeOut);

        /// <summary>
        /// Shakes the local position around where it is: vibrato shakes a second, alternating sides,
        /// each turned up to randomness degrees, fading out when asked, from and back to zero offset.
        /// The offset is added to the position, so other movement during the shake is kept.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            var keys = new Vector3[n + 1];
            for (int i = 1; i < n; i++)
            {
                float a = ((i % 2) * 180 + Random.Range(-randomness, randomness)) * Mathf.Deg2Rad;
                float fade = fadeOut ? 1 - (float)i / n : 1;
                keys[i] = Vector3.Scale(strength, new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0)) * fade;
            }
            Vector3 last = Vector3.zero;
            return Make(target, duration, null, e =>
            {
                float k = e * n;
                int i = Math.Min((int)k, n - 1);
                var off = keys[i] + (keys[i + 1] - keys[i]) * (k - i);
                target.localPosition += off - last;
                last = off;
            }, Ease.Linear);
        }

        /// <summary>
        /// Punches the local scale by punch and springs back: vibrato swings that die out, the
        /// swings past the start scaled by elasticity. Added to the scale, ends at zero offset.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 last = Vector3.zero;
            return Make(target, duration, null, e =>
            {
                float w = Mathf.Sin(e * Mathf.PI * Math.Max(1, vibrato) / 2) * (1 - e);
                if (w < 0) w *= Mathf.Clamp01(elasticity);
                var off = punch * w;
                target.localScale += off - last;
                last = off;
            }, Ease.Linear);
        }
    }
}
