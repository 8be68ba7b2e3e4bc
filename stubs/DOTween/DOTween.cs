// Stand-in for DOTween (DG.Tweening): scale tweens and sequences played leg after leg over the
// frames, on scaled time, looping as asked.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal bool autoKill = true;
        internal abstract bool Advance(float dt);
    }

    public class Tweener : Tween
    {
        internal Transform transform;
        internal Vector3 from, to;
        internal float duration, elapsed;
        bool begun;

        internal override bool Advance(float dt)
        {
            if (!begun) { from = transform.localScale; begun = true; }
            elapsed += dt;
            // The scale moves linearly here, while DOTween's default ease is OutQuad.
            transform.localScale = Vector3.Lerp(from, to, duration > 0 ? elapsed / duration : 1f);
            return elapsed >= duration;
        }
        internal void Rewind() { elapsed = 0; begun = false; }
    }

    public class Sequence : Tween
    {
        internal readonly List<Tweener> legs = new List<Tweener>();
        internal int loops = 1, leg, loop;
        internal bool playing;

        public Sequence Append(Tweener t) { DOTween.active.Remove(t); legs.Add(t); return this; }

        internal override bool Advance(float dt)
        {
            if (!playing || legs.Count == 0) return false;
            if (!legs[leg].Advance(dt)) return false;
            if (++leg < legs.Count) return false;
            leg = 0;
            foreach (var t in legs) t.Rewind();
            return ++loop >= loops && loops >= 0;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked) { Engine.Tick += Update; hooked = true; }
            active.Add(t);
        }

        static void Update()
        {
            foreach (var t in active.ToList())
                if (t.Advance(Time.deltaTime) && t.autoKill) active.Remove(t);
        }

        public static Sequence Sequence(object target)
        {
            var s = new Sequence { target = target, playing = true };
            Add(s);
            return s;
        }

        public static int Kill(object target)
        {
            return active.RemoveAll(t => t.target == target);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform transform, Vector3 endValue, float duration)
        {
            var t = new Tweener { target = transform, transform = transform, to = endValue, duration = duration };
            DOTween.Add(t);
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            // Only sequences take the loop count here; DOTween also loops a single tweener.
            if (t is Sequence s) s.loops = loops;
            return t;
        }
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween { t.autoKill = autoKill; return t; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t is Sequence s) s.playing = true;
            return t;
        }
    }
}
