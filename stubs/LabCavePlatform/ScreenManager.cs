// Platform library replacement.
using System;
using System.Collections.Generic;
using LabCavePlatform.Audio;
using LabCavePlatform.DesignPatterns;
using UnityEngine;

namespace LabCavePlatform.UI
{
    public class ScreenManager : Singleton<ScreenManager>
    {
        public enum PersistenceHint
        {
            DestroyOnClose,
            KeepAlways
        }

        public enum ShowMode
        {
            ReplaceAll,
            Push
        }

        public record ShowParameters(Layer Layer, float DelayIn, float DelayOut, bool ActivateControls, ShowMode ShowMode, float TransitionTime = 0f, ScreenTransition TransitionIn = null, ScreenTransition TransitionOut = null);

        #region Private Members
        private readonly Dictionary<Type, ScreenController> _loaded = new();
        private readonly Dictionary<Layer, List<ScreenController>> _shown = new() { [Layer.Screen] = new(), [Layer.HUD] = new() };
        private readonly Dictionary<Layer, Type> _lastClosed = new();
        private readonly Dictionary<ScreenController, ShowParameters> _shownWith = new();
        private int _busy;
        #endregion

        public T LoadAsyncOrGetScreen<T>(bool forceReload = false) where T : ScreenController, new()
        {
            if (!forceReload && _loaded.ContainsKey(typeof(T)))
            {
                return (T)_loaded[typeof(T)];
            }

            _busy++;
            T screen = new T();
            Type viewType = typeof(T).Assembly.GetType(typeof(T).FullName.Replace("Controller", "View"));
            screen.ScreenView = (ScreenView)Activator.CreateInstance(viewType ?? typeof(ScreenView));
            _loaded[typeof(T)] = screen;
            screen.OnScreenLoaded();
            _busy--;
            return screen;
        }

        public T GetScreen<T>() where T : ScreenController
        {
            return _loaded.GetValueOrDefault(typeof(T)) as T;
        }

        public Type GetTypeOfLastScreenClosed(Layer layer)
        {
            return _lastClosed.GetValueOrDefault(layer);
        }

        public bool IsInTransitionOrLoadingState()
        {
            return _busy > 0;
        }

        public void ShowScreen(ScreenController screen, ShowParameters parameters)
        {
            List<ScreenController> shown = _shown[parameters.Layer];
            List<ScreenController> closing = parameters.ShowMode == ShowMode.ReplaceAll ? new(shown) : new();
            shown.ForEach(covered => covered.OnControlsActivate(false));
            _shownWith[screen] = parameters;

            Transition(closing, parameters.DelayOut, closing.Count > 0 ? parameters.TransitionTime : 0f, parameters.TransitionOut, false, () =>
            {
                closing.ForEach(Close);
                shown.Add(screen);
                Debug.Log("Screen shown: " + screen.SceneName);
                if (screen.AudioOverrides)
                {
                    AudioManager.Instance.Volume = screen.AudioVolume;
                }

                screen.OnScreenActivate();
                Transition(new[] { screen }, parameters.DelayIn, parameters.TransitionTime, parameters.TransitionIn, true, () =>
                {
                    screen.OnTransitionEnd(true);
                    if (parameters.ActivateControls)
                    {
                        screen.OnControlsActivate(true);
                    }
                });
            });
        }

        public void CloseScreen(ScreenController screen)
        {
            ShowParameters parameters = _shownWith[screen];
            screen.OnControlsActivate(false);

            Transition(new[] { screen }, parameters.DelayOut, parameters.TransitionTime, parameters.TransitionOut, false, () =>
            {
                Close(screen);
                List<ScreenController> shown = _shown[parameters.Layer];
                if (shown.Count > 0)
                {
                    ScreenController beneath = shown[shown.Count - 1];
                    beneath.OnScreenActivate();
                    beneath.OnTransitionEnd(true);
                    beneath.OnControlsActivate(true);
                }
            });
        }

        private void Close(ScreenController screen)
        {
            Layer layer = _shownWith[screen].Layer;
            _shown[layer].Remove(screen);
            screen.OnTransitionEnd(false);
            _lastClosed[layer] = screen.GetType();
            if (screen.Persistence != PersistenceHint.KeepAlways)
            {
                _loaded.Remove(screen.GetType());
            }

            Debug.Log("Screen closed: " + screen.SceneName);
        }

        private void Transition(IEnumerable<ScreenController> screens, float delay, float time, ScreenTransition transition, bool isTransitionIn, Action onFinished)
        {
            _busy++;
            TweenManager.Instance.Add(delay, null, () => TweenManager.Instance.Add(time, progress =>
            {
                foreach (ScreenController screen in screens)
                {
                    transition?.Apply(screen.ScreenView, isTransitionIn, progress);
                }
            }, () =>
            {
                _busy--;
                onFinished();
            }));
        }
    }
}
