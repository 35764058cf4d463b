// Stand-in for DOTween (DG.Tweening), which no registry serves: real tweens that a [DOTween] object advances each
// frame of the engine, calling OnUpdate each step and OnComplete when their time runs out.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        Linear,
        OutSine,
        InBack,
        OutBack,
        OutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        LocalAxisAdd
    }

    public class Tween
    {
        internal Object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool playing = true, started, autoKill = true;
        internal Action startup;
        internal Action<float> apply;
        internal TweenCallback onUpdate, onComplete;

        // Returns true when the tween is done with and can go.
        internal bool Update(float seconds)
        {
            if (!playing)
                return false;
            elapsed += seconds;
            if (elapsed < delay)
                return false;
            if (!started)
            {
                started = true;
                startup();
            }
            float time = elapsed - delay;
            bool done = time >= duration * loops;
            int loop = done ? loops - 1 : (int)(time / duration);
            float position = done ? 1 : time / duration - loop;
            apply(Evaluate(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - position : position));
            onUpdate?.Invoke();
            if (!done)
                return false;
            playing = false;
            onComplete?.Invoke();
            return autoKill;
        }

        internal void Rewind()
        {
            if (started)
                apply(Evaluate(0));
            elapsed = 0;
            playing = false;
        }

        float Evaluate(float t)
        {
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutSine:
                    return MathF.Sin(t * MathF.PI / 2);
                case Ease.InBack:
                    return t * t * ((back + 1) * t - back);
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((back + 1) * t + back) + 1;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f)
                        return 7.5625f * t * t;
                    if (t < 2 / 2.75f)
                        return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                    if (t < 2.5f / 2.75f)
                        return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                    return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
                default:
                    return t * (2 - t);
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject host;

        /// <summary>
        /// The arguments are ignored here, and the call only creates the object that drives the
        /// tweens. In DOTween they set recycling, safe mode and logging.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, object logBehaviour = null)
        {
            if (host)
                return;
            host = new GameObject("[DOTween]");
            host.AddComponent<DOTweenComponent>();
            Object.DontDestroyOnLoad(host);
        }

        public static int Pause(object target)
        {
            List<Tween> paused = tweens.Where(t => t.target == target && t.playing).ToList();
            paused.ForEach(t => t.playing = false);
            return paused.Count;
        }

        internal static Tweener To(Object target, float duration, Action startup, Action<float> apply)
        {
            Init();
            Tweener tween = new Tweener { target = target, duration = duration, startup = startup, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        // A tween whose target is destroyed goes with it, and one whose callback throws is printed and dropped.
        internal static void Update(float seconds)
        {
            foreach (Tween tween in tweens.ToList())
            {
                try
                {
                    if (!tween.target || tween.Update(seconds))
                        tweens.Remove(tween);
                }
                catch (Exception e)
                {
                    Debug.Log(e.GetType().Name + ": " + e.Message + " in a tween");
                    tweens.Remove(tween);
                }
            }
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        /// <summary>
        /// A loops value of -1, which DOTween plays without end, is used as written here: the
        /// tween's total time becomes negative, so it applies its end value and completes on its
        /// first step after the delay.
        /// </summary>
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T OnUpdate<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onUpdate = action;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        // Tweens a vector from where it is when the tween starts; with an axis, only that one.
        static Tweener Vector(Object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration, int axis)
        {
            Vector3 start = default;
            return DOTween.To(target, duration, () => start = get(), p =>
            {
                Vector3 value = Vector3.LerpUnclamped(start, endValue, p), now = get();
                if (axis >= 0)
                {
                    now[axis] = value[axis];
                    value = now;
                }
                set(value);
            });
        }

        static Tweener Move(Transform target, Vector3 endValue, float duration, int axis)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, axis);
        }

        static Tweener Scale(Transform target, Vector3 endValue, float duration, int axis)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration, axis);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, endValue, duration, -1);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Move(target, new Vector3(endValue, 0), duration, 0);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Move(target, new Vector3(0, endValue), duration, 1);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Scale(target, endValue, duration, -1);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Scale(target, new Vector3(endValue, endValue, endValue), duration, -1);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Scale(target, new Vector3(endValue, 0), duration, 0);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Scale(target, new Vector3(0, endValue), duration, 1);
        }

        // numJumps arcs of jumpPower height on the way to endValue.
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 start = default;
            return DOTween.To(target, duration, () => start = target.localPosition, p =>
                target.localPosition = Vector3.LerpUnclamped(start, endValue, p) + new Vector3(0, jumpPower * Mathf.Abs(Mathf.Sin(Mathf.PI * numJumps * p))));
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Quaternion start = default;
            return DOTween.To(target, duration, () => start = target.localRotation, p => target.localRotation = Quaternion.SlerpUnclamped(start, endValue, p));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            // The mode argument is ignored. The rotation is always added to the start rotation
            // about the object's own axes, as DOTween's LocalAxisAdd does.
            Quaternion start = default;
            return DOTween.To(target, duration, () => start = target.localRotation, p => target.localRotation = start * Quaternion.Euler(endValue * p));
        }

        // Swings about z, vibrato times, by up to strength degrees that die away, and ends where it began.
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            // Randomness is ignored here, so the swing is the same every time. DOTween's shake
            // uses it to vary the direction at random.
            Quaternion start = default;
            return DOTween.To(target, duration, () => start = target.localRotation, p =>
                target.localRotation = start * Quaternion.Euler(0, 0, strength * (1 - p) * Mathf.Sin(2 * Mathf.PI * vibrato * p)));
        }

        public static int DOPause(this Transform target)
        {
            return DOTween.Pause(target);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color start = default;
            return DOTween.To(target, duration, () => start = target.color, p => target.color = Color.LerpUnclamped(start, endValue, p));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            Color start = default;
            return DOTween.To(target, duration, () => start = target.color, p => target.color = Color.LerpUnclamped(start, new Color(start.r, start.g, start.b, endValue), p));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float start = 0;
            return DOTween.To(target, duration, () => start = target.fillAmount, p => target.fillAmount = Mathf.LerpUnclamped(start, endValue, p));
        }
    }
}
