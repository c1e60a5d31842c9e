// Stand-in for DOTween (DG.Tweening), a Unity tweening plug-in that cannot be had here: tweens run
// with game time, linearly, and call OnComplete at their end.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
    public delegate void TweenCallback();

    public class Tween {
        internal static readonly List<Tween> running = new List<Tween>();
        internal object target;
        float duration, elapsed;
        Action<float> apply;
        TweenCallback onComplete;

        internal static Tween Run(object target, float duration, Action<float> apply) {
            Tween tween = new Tween { target = target, duration = duration, apply = apply };
            running.Add(tween);
            return tween;
        }

        public Tween OnComplete(TweenCallback action) {
            onComplete = action;
            return this;
        }

        internal static void StepAll(float deltaTime) {
            foreach (Tween tween in running.ToArray()) {
                if (!running.Contains(tween)) continue;
                tween.elapsed += deltaTime;
                // Progress here grows linearly with elapsed time, while DOTween's default ease is
                // OutQuad.
                float done = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
                tween.apply(done);
                if (done < 1 - 1e-5f) continue;
                running.Remove(tween);
                if (tween.onComplete != null) tween.onComplete();
            }
        }
    }

    public static class ShortcutExtensions {
        public static Tween DOFade(this Image target, float endValue, float duration) {
            float start = target.color.a;
            return Tween.Run(target, duration, done => {
                Color c = target.color;
                c.a = start + (endValue - start) * done;
                target.color = c;
            });
        }

        /// <summary>
        /// vibrato is ignored here, though in DOTween it sets how much the shake vibrates; each
        /// step here jumps to a fresh random offset.
        /// </summary>
        public static Tween DOShakePosition(this Transform target, float duration, float strength, int vibrato) {
            Vector3 origin = target.localPosition;
            return Tween.Run(target, duration, done => {
                Vector3 shake = new Vector3(UnityEngine.Random.Range(-strength, strength), UnityEngine.Random.Range(-strength, strength), 0);
                target.localPosition = done >= 1 ? origin : origin + shake;
            });
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration) {
            float start = target.localPosition.x;
            return Tween.Run(target, duration, done => target.localPosition = new Vector3(start + (endValue - start) * done, target.localPosition.y, target.localPosition.z));
        }

        public static int DOKill(this Component target) {
            return Tween.running.RemoveAll(tween => tween.target == (object)target);
        }
    }
}
