/*
 * Holds what the race-result screen displays: five tappable controls, a title and an income set by
 * Setup, and an income counter that a tween runs up. StartTweens makes the view visible and, when
 * asked, counts the income up from 0 over 1.5 s with a looping sound. When the count ends it stops
 * the sound and lets the menu HUD show the live balance again. StartExitTweens fades the view out
 * over 0.3 s before calling back. Setup must run before StartTweens, which reads the income Setup
 * stores.
 */
using System;
using cmdShared;
using LabCavePlatform.Audio;
using LabCavePlatform.UI;

namespace Game.UI
{
    public class GameEndResultScreenView : ScreenView
    {
        private const float IncomeCountTime = 1.5f;
        private const float ExitTime = 0.3f;

        public readonly ControlInput PanelSkip = new ControlInput();
        public readonly ControlInput ButtonUpgrade = new ControlInput();
        public readonly ControlInput ButtonRetryFuel = new ControlInput();
        public readonly ControlInput ButtonRetryVideo = new ControlInput();
        public readonly ControlInput ButtonOK = new ControlInput();

        #region Private Members
        private string _title;
        private int _income;
        private int _shownIncome;
        #endregion

        public string Title
        {
            get { return _title; }
        }

        public int ShownIncome
        {
            get { return _shownIncome; }
        }

        public void Setup(UserResult result)
        {
            _title = result.Won ? "YOU WIN" : "YOU LOSE";
            // A lost race shows 0 whatever income it carries.
            _income = result.Won ? result.RaceIncome : 0;
        }

        public void StartTweens(bool countIncome)
        {
            Alpha = 1f;
            _shownIncome = countIncome ? 0 : _income;
            if (countIncome)
            {
                AudioManager.Instance.PlayAudio(Sounds.AudioResultPointsLoop, true, 1f, 0f);
                // Truncates, so income 120 at progress 1/3 shows 40.
                TweenManager.Instance.Add(IncomeCountTime, progress => _shownIncome = (int)(_income * progress), () =>
                {
                    AudioManager.Instance.StopAudio(Sounds.AudioResultPointsLoop);
                    MenuHUDScreenController.ScreenController.StartUpdatingCoins();
                });
            }
        }

        public void StartExitTweens(Action onFinished)
        {
            TweenManager.Instance.Add(ExitTime, progress => Alpha = 1f - progress, onFinished);
        }
    }
}
