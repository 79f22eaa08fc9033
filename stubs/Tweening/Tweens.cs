// Stand-in for the tween package: each tween moves its value in a straight line over its duration,
// on the engine's scaled frames, and ends exactly at the target. The tweens run on one hidden
// object of the loaded scene, so they go with it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast
    }

    public class Tweener
    {
        internal Component target;
        internal float duration, elapsed;
        internal Action<float> apply;
    }

    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Run(Component target, float duration, Action<float> apply)
        {
            if (runner == null || runner.gameObject.destroyed)
            {
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            Tweener tween = new Tweener { target = target, duration = duration, apply = apply };
            runner.tweens.Add(tween);
            return tween;
        }

        internal static int Complete(Component target)
        {
            if (runner == null)
            {
                return 0;
            }
            List<Tweener> done = runner.tweens.FindAll(tween => tween.target == target);
            foreach (Tweener tween in done)
            {
                tween.apply(1f);
                runner.tweens.Remove(tween);
            }
            return done.Count;
        }

        void Update()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                tween.elapsed += Time.deltaTime;
                // Progress goes to apply unchanged, so there is no easing, while DOTween eases
                // with OutQuad by default.
                float t = tween.duration <= 0 ? 1f : Mathf.Clamp01(tween.elapsed / tween.duration);
                tween.apply(t);
                if (t >= 1f)
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored here, while in DOTween it rounds the moved values to
        /// whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = target.localPosition;
            return TweenRunner.Run(target, duration, t => target.localPosition = t >= 1f ? endValue : start + (endValue - start) * t);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = target.localPosition.y;
            return TweenRunner.Run(target, duration, t =>
            {
                Vector3 position = target.localPosition;
                position.y = t >= 1f ? endValue : Mathf.Lerp(start, endValue, t);
                target.localPosition = position;
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion start = target.localRotation;
            Quaternion end = Quaternion.Euler(endValue);
            return TweenRunner.Run(target, duration, t => target.localRotation = t >= 1f ? end : Quaternion.Slerp(start, end, t));
        }

        /// <summary>
        /// Ends the target's running tweens at once, each at its end value.
        /// </summary>
        public static int DOComplete(this Component target)
        {
            return TweenRunner.Complete(target);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float start = target.fillAmount;
            return TweenRunner.Run(target, duration, t => target.fillAmount = t >= 1f ? endValue : Mathf.Lerp(start, endValue, t));
        }
    }
}
