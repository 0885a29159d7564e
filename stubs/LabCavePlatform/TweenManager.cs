// Platform library replacement.
using System;
using System.Collections.Generic;
using LabCavePlatform.DesignPatterns;

namespace LabCavePlatform.UI
{
    public class TweenManager : Singleton<TweenManager>
    {
        private class Tween
        {
            public float Duration;
            public float Elapsed;
            public Action<float> OnProgress;
            public Action OnComplete;
        }

        private readonly List<Tween> _tweens = new List<Tween>();

        public bool HasTweensActive
        {
            get { return _tweens.Count > 0; }
        }

        public void Add(float duration, Action<float> onProgress, Action onComplete)
        {
            _tweens.Add(new Tween { Duration = duration, OnProgress = onProgress, OnComplete = onComplete });
        }

        public void Update(float deltaTime)
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                tween.Elapsed += deltaTime;
                if (tween.Elapsed >= tween.Duration)
                {
                    Finish(tween);
                }
                else
                {
                    tween.OnProgress?.Invoke(tween.Elapsed / tween.Duration);
                }
            }
        }

        public void StopAll()
        {
            Array.ForEach(_tweens.ToArray(), Finish);
        }

        private void Finish(Tween tween)
        {
            if (_tweens.Remove(tween))
            {
                tween.OnProgress?.Invoke(1f);
                tween.OnComplete?.Invoke();
            }
        }
    }
}
