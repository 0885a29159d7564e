/*
 * Runs the end-of-race results screen. On activation it clears three request flags and prepares
 * the shared 3D menu background. When its transition in ends, it fills the results view from the
 * race manager's user result; unless it is returning from the upgrade screen, it also counts the
 * race, credits winnings and sends analytics. Each action button first checks that no transition
 * is running and no flag is set, then starts the view's exit tweens and records its choice.
 * OnExitTweensFinished reads that choice to open the main menu, a new race with its HUD, or the
 * upgrade screen.
 */
using cmdShared;
using Game.Managers;
using LabCavePlatform.Audio;
using LabCavePlatform.DesignPatterns;
using LabCavePlatform.UI;
using UnityEngine.EventSystems;

namespace Game.UI
{
    public class GameEndResultScreenController : ScreenController
    {
        #region Private Members
        /// <summary>
        /// Set only in OnScreenLoaded by an `as` cast, so it is null if the base view is another
        /// type; every other method dereferences it without a check.
        /// </summary>
        private GameEndResultScreenView _gameEndResultScreenView;
        /// <summary>
        /// Request flags, set by the button handlers when exit tweens start and cleared in
        /// OnScreenActivate. Any set flag makes the other buttons ignore clicks, and
        /// OnExitTweensFinished reads them to pick the next screen.
        /// </summary>
        private bool _exitRequested;
        private bool _retryRequested;
        private bool _upgradeRequested;
        #endregion

        #region Screen Data Properties
        public override string SceneName
        {
            get { return "SCR_GameEndResult"; }
        }

        public override float AudioVolume
        {
            get { return 1f; }
        }

        public override bool AudioOverrides
        {
            get { return true; }
        }

        public override ScreenManager.PersistenceHint Persistence
        {
            get { return ScreenManager.PersistenceHint.KeepAlways; }
        }

        /// <summary>
        /// Looks the instance up through ScreenManager, so other screens can call this controller
        /// without holding a reference.
        /// </summary>
        public static GameEndResultScreenController ScreenController
        {
            get
            {
                return ScreenManager.Instance.GetScreen<GameEndResultScreenController>();
            }
        }
        #endregion

        #region Screen Lifecycle Methods
        public override void OnScreenLoaded()
        {
            base.OnScreenLoaded();

            _gameEndResultScreenView = _screenView as GameEndResultScreenView;
        }

        public override void OnControlsActivate(bool isEnable)
        {
            base.OnControlsActivate(isEnable);

            if (isEnable)
            {
                // Removing before adding keeps one subscription per handler, so repeated enable
                // calls never make one click run a handler twice; removing a delegate that is not
                // subscribed does nothing.
                _gameEndResultScreenView.PanelSkip.OnInputClickEvent -= OnPanelSkipClick;
                _gameEndResultScreenView.PanelSkip.OnInputClickEvent += OnPanelSkipClick;

                _gameEndResultScreenView.ButtonUpgrade.OnInputClickEvent -= OnButtonUpgradeClick;
                _gameEndResultScreenView.ButtonUpgrade.OnInputClickEvent += OnButtonUpgradeClick;

                _gameEndResultScreenView.ButtonRetryFuel.OnInputClickEvent -= OnButtonRetryFuelClick;
                _gameEndResultScreenView.ButtonRetryFuel.OnInputClickEvent += OnButtonRetryFuelClick;

                _gameEndResultScreenView.ButtonRetryVideo.OnInputClickEvent -= OnButtonRetryVideoClick;
                _gameEndResultScreenView.ButtonRetryVideo.OnInputClickEvent += OnButtonRetryVideoClick;

                _gameEndResultScreenView.ButtonOK.OnInputClickEvent -= OnButtonOKClick;
                _gameEndResultScreenView.ButtonOK.OnInputClickEvent += OnButtonOKClick;
            }
            else
            {
                // With controls disabled all five handlers are detached, so clicks on the skip
                // panel or any button are ignored.
                _gameEndResultScreenView.PanelSkip.OnInputClickEvent -= OnPanelSkipClick;
                _gameEndResultScreenView.ButtonUpgrade.OnInputClickEvent -= OnButtonUpgradeClick;
                _gameEndResultScreenView.ButtonRetryFuel.OnInputClickEvent -= OnButtonRetryFuelClick;
                _gameEndResultScreenView.ButtonRetryVideo.OnInputClickEvent -= OnButtonRetryVideoClick;
                _gameEndResultScreenView.ButtonOK.OnInputClickEvent -= OnButtonOKClick;
            }
        }

        public override void OnScreenActivate()
        {
            base.OnScreenActivate();

            // The flags are instance fields that nothing else clears, so a flag left set from an
            // earlier showing would otherwise block every button on this one.
            _exitRequested = false;
            _retryRequested = false;
            _upgradeRequested = false;

            MenuBackground3DScreenController.ScreenController.ShowCarNamePanel(false, true);
            MenuBackground3DScreenController.ScreenController.RemoveCarVersus();

            // The car plays its entry animation only when the last Screen-layer screen closed was
            // the circuit or the race HUD, which means the player arrived straight from a race.
            if (ScreenManager.Instance.GetTypeOfLastScreenClosed(Layer.Screen) == typeof(GameCircuitScreenController) || ScreenManager.Instance.GetTypeOfLastScreenClosed(Layer.Screen) == typeof(GameHUDScreenController))
            {
                MenuBackground3DScreenController.ScreenController.ShowCarWithAnimation(true);
            }

            // The motor loop is stopped again by OK, the fuel retry and the video retry; the
            // upgrade button leaves it playing.
            AudioManager.Instance.PlayAudio(Sounds.AudioLoopMotor, true, 1f, 0f);

            AnalyticsManager.Instance.SendScreen("EndResult");
        }

        public override void OnTransitionEnd(bool isTransitionIn)
        {
            base.OnTransitionEnd(isTransitionIn);

            if (isTransitionIn)
            {
                MenuBackground3DScreenController.ScreenController.EnableCarRotationDragInput(false, 0f);

                // This branch handles a return from the upgrade screen, which the upgrade button
                // pushes over this one. The view is rebuilt from the same UserResult and its
                // tweens start with false. The race is not counted again and coins are not
                // credited again, so each race pays out only once.
                if (ScreenManager.Instance.GetTypeOfLastScreenClosed(Layer.Screen) == typeof(MenuCarUpgradeScreenController))
                {
                    _gameEndResultScreenView.Setup(RaceManager.Instance.UserResult);
                    _gameEndResultScreenView.StartTweens(false);

                    MenuBackground3DScreenController.ScreenController.ShowBackGround2D(true, true, 0.5f);
                    MenuBackground3DScreenController.ScreenController.SwitchCameraAngle(MenuBackground3DScreenController.CameraAngle.Results, true, true);
                    MenuBackground3DScreenController.ScreenController.ShowCarNamePanel(false, true);
                }
                else
                {
                    // The race counter goes up only on the first arrival after a race, never on a
                    // return from the upgrade screen.
                    UserManager.Instance.RaceCounter++;
                    _gameEndResultScreenView.Setup(RaceManager.Instance.UserResult);

                    // Coin updates on the HUD are stopped before ModifyCoins is called, so
                    // the result tweens can show the income; the results view restarts them when
                    // its income count ends.
                    MenuHUDScreenController.ScreenController.StopUpdatingCoins();

                    // Tournament progress and coins apply only on a win. A loss still counts the
                    // race and still sends the finish-race event below.
                    if (RaceManager.Instance.UserResult.Won)
                    {
                        if (RaceManager.Instance.CurrentRace.IsTournament)
                        {
                            UserManager.Instance.CompleteTournamentRace(UserManager.Instance.GetCurrentTournamentIndex());
                        }

                        // Coins are added before the result tweens start. For example, a
                        // RaceIncome of 500 adds 500 coins and reports 500 under "WinRace".
                        UserManager.Instance.ModifyCoins(RaceManager.Instance.UserResult.RaceIncome);

                        AnalyticsManager.Instance.SendEventCoinsBalance("WinRace", RaceManager.Instance.UserResult.RaceIncome);
                    }

                    // StartTweens takes true here, on a fresh result, and false on a return from
                    // the upgrade screen.
                    _gameEndResultScreenView.StartTweens(true);

                    MenuBackground3DScreenController.ScreenController.ShowBackGround2D(true, true);
                    MenuBackground3DScreenController.ScreenController.SwitchCameraAngle(MenuBackground3DScreenController.CameraAngle.Results, true, false);

                    // Sent after every fresh result, won or lost, with the current race and the
                    // user's result.
                    AnalyticsManager.Instance.SendEventFinishRace(RaceManager.Instance.CurrentRace, RaceManager.Instance.UserResult);
                }
            }
        }
        #endregion

        #region UI Buttons Methods
        /// <summary>
        /// The skip panel checks no flags and no transition state; it stops every active tween on
        /// the tween manager.
        /// </summary>
        private void OnPanelSkipClick(IControlInput controlInput, PointerEventData eventData)
        {
            if (TweenManager.Instance.HasTweensActive)
            {
                TweenManager.Instance.StopAll();
            }
        }

        private void OnButtonUpgradeClick(IControlInput controlInput, PointerEventData eventData)
        {
            // Every action button uses this guard: it does nothing during a screen transition or
            // load, or once any request flag is set.
            if (!ScreenManager.Instance.IsInTransitionOrLoadingState() && !_exitRequested && !_retryRequested && !_upgradeRequested)
            {
                if (TweenManager.Instance.HasTweensActive)
                {
                    TweenManager.Instance.StopAll();
                }

                // Only the 2D background is hidden here; audio keeps running.
                MenuBackground3DScreenController.ScreenController.ShowBackGround2D(false, true, 0.5f);

                _gameEndResultScreenView.StartExitTweens(OnExitTweensFinished);
                _upgradeRequested = true;
            }
        }

        private void OnButtonRetryFuelClick(IControlInput controlInput, PointerEventData eventData)
        {
            if (!ScreenManager.Instance.IsInTransitionOrLoadingState() && !_exitRequested && !_retryRequested && !_upgradeRequested)
            {
                // The fuel cost is passed as a negative amount, so a cost of 10 tries to take 10
                // fuel. If TryModifyFuel fails, no flag is set and no exit starts; the HUD's
                // BuyFuel runs instead and the player can click again.
                if (UserManager.Instance.TryModifyFuel(-RaceManager.Instance.CurrentRace.FuelCost))
                {
                    if (TweenManager.Instance.HasTweensActive)
                    {
                        TweenManager.Instance.StopAll();
                    }

                    AudioManager.Instance.StopAudio(Sounds.AudioLoopMotor);
                    AudioManager.Instance.StopAudio(Sounds.AudioResultPointsLoop);

                    _gameEndResultScreenView.StartExitTweens(OnExitTweensFinished);
                    _retryRequested = true;

                    // The analytics amount is negative as well, for example -10 for a cost of 10.
                    AnalyticsManager.Instance.SendEventFuelBalance("EndResultRetryRace", -RaceManager.Instance.CurrentRace.FuelCost);
                }
                else
                {
                    MenuHUDScreenController.ScreenController.BuyFuel();
                }
            }
        }

        private void OnButtonRetryVideoClick(IControlInput controlInput, PointerEventData eventData)
        {
            if (!ScreenManager.Instance.IsInTransitionOrLoadingState() && !_exitRequested && !_retryRequested && !_upgradeRequested)
            {
                // RewardedRetryRace is passed as the callback, and no flag is set here; only that
                // callback sets _retryRequested.
                AdsManager.Instance.IsVideoRewardAvailable("UNITY-retry-race", RewardedRetryRace);
            }
        }

        /// <summary>
        /// This is the rewarded-video callback. Like the fuel retry, it stops the motor and points
        /// loop audio; unlike it, it does not check the flags again.
        /// </summary>
        public void RewardedRetryRace()
        {
            UnityEngine.Debug.Log("Show Retry Race Video Success");
            if (TweenManager.Instance.HasTweensActive)
            {
                TweenManager.Instance.StopAll();
            }

            AudioManager.Instance.StopAudio(Sounds.AudioLoopMotor);
            AudioManager.Instance.StopAudio(Sounds.AudioResultPointsLoop);

            _gameEndResultScreenView.StartExitTweens(OnExitTweensFinished);
            // From here the outcome matches the fuel retry: OnExitTweensFinished starts a new
            // race. No fuel is deducted on this path.
            _retryRequested = true;
        }

        private void OnButtonOKClick(IControlInput controlInput, PointerEventData eventData)
        {
            if (!ScreenManager.Instance.IsInTransitionOrLoadingState() && !_exitRequested && !_retryRequested && !_upgradeRequested)
            {
                if (TweenManager.Instance.HasTweensActive)
                {
                    TweenManager.Instance.StopAll();
                }

                AudioManager.Instance.StopAudio(Sounds.AudioLoopMotor);
                AudioManager.Instance.StopAudio(Sounds.AudioResultPointsLoop);

                // OK is the only action that both stops the audio loops and hides the 2D
                // background.
                MenuBackground3DScreenController.ScreenController.ShowBackGround2D(false, true, 0.5f);

                _gameEndResultScreenView.StartExitTweens(OnExitTweensFinished);
                _exitRequested = true;
            }
        }

        private void OnExitTweensFinished()
        {
            // Runs once the exit tweens end. Exit is checked first, then retry; no two flags are
            // ever set, because every button requires all to be clear before it acts.
            if (_exitRequested)
            {
                // The main menu replaces everything on the Screen layer.
                MenuMainScreenController exitScreen = ScreenManager.Instance.LoadAsyncOrGetScreen<MenuMainScreenController>();
                ScreenManager.Instance.ShowScreen(exitScreen, new ScreenManager.ShowParameters(Layer.Screen,
                                                                                                0f,
                                                                                                0f,
                                                                                                true,
                                                                                                ScreenManager.ShowMode.ReplaceAll));
            }
            else if (_retryRequested)
            {
                // The circuit and its HUD are both fetched with true and shown with ReplaceAll,
                // each on its own layer: the circuit on Screen, the HUD on HUD.
                GameCircuitScreenController exitScreen = ScreenManager.Instance.LoadAsyncOrGetScreen<GameCircuitScreenController>(true);
                GameHUDScreenController hudScreen = ScreenManager.Instance.LoadAsyncOrGetScreen<GameHUDScreenController>(true);
                ScreenManager.Instance.ShowScreen(exitScreen, new ScreenManager.ShowParameters(Layer.Screen,
                                                                                                0f,
                                                                                                0f,
                                                                                                true,
                                                                                                ScreenManager.ShowMode.ReplaceAll));
                ScreenManager.Instance.ShowScreen(hudScreen, new ScreenManager.ShowParameters(Layer.HUD,
                                                                                               0f,
                                                                                               0f,
                                                                                               true,
                                                                                               ScreenManager.ShowMode.ReplaceAll));
            }
            else
            {
                // The upgrade screen is pushed, not shown with ReplaceAll, and uses alpha
                // transitions with a 0.3 value. When it closes, it is the last Screen-layer screen
                // closed, which sends OnTransitionEnd into its return branch.
                MenuCarUpgradeScreenController exitScreen = ScreenManager.Instance.LoadAsyncOrGetScreen<MenuCarUpgradeScreenController>();
                ScreenManager.Instance.ShowScreen(exitScreen, new ScreenManager.ShowParameters(Layer.Screen,
                                                                                                0f,
                                                                                                0f,
                                                                                                true,
                                                                                                ScreenManager.ShowMode.Push,
                                                                                                0.3f, new ScreenTransitionAlpha(),
                                                                                                new ScreenTransitionAlpha()));
            }
        }
        #endregion
    }
}
