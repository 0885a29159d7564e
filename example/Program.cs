/*
 * Drives the race-result flow from the console: it loads the menu screens, shows the circuit and
 * its HUD, then reads one command per line. A race command stores the race and its result in
 * RaceManager and shows the menu HUD and the result screen. Other commands tap a result-view
 * control or close the upgrade screen. After each command all tweens are run out and the balances
 * are printed.
 */
using System;
using cmdShared;
using Game.Managers;
using Game.UI;
using LabCavePlatform.UI;
using UnityEngine.EventSystems;

namespace Game.Example
{
    public static class Program
    {
        public static void Main()
        {
            ScreenManager screens = ScreenManager.Instance;
            UserManager user = UserManager.Instance;
            screens.LoadAsyncOrGetScreen<MenuBackground3DScreenController>();
            screens.LoadAsyncOrGetScreen<MenuHUDScreenController>();
            Show(screens.LoadAsyncOrGetScreen<GameCircuitScreenController>(), Layer.Screen);
            Show(screens.LoadAsyncOrGetScreen<GameHUDScreenController>(), Layer.HUD);
            RunFrames();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // The padding guarantees at least five words, so the indexes below stay in range:
                // "race won 120 4" gives words[4] "-", a non-tournament race, and an empty line
                // gives "-", which prints the help.
                string[] words = (line + " - - - -").Split(' ', StringSplitOptions.RemoveEmptyEntries);
                GameEndResultScreenView view = GameEndResultScreenController.ScreenController?.ScreenView as GameEndResultScreenView;
                // Null when the result screen is not loaded or the word names no control.
                ControlInput control = view == null ? null : words[0] switch
                {
                    "skip" => view.PanelSkip,
                    "upgrade" => view.ButtonUpgrade,
                    "retry-fuel" => view.ButtonRetryFuel,
                    "retry-video" => view.ButtonRetryVideo,
                    "ok" => view.ButtonOK,
                    _ => null
                };
                // GetScreen only looks up, so this is null unless the upgrade screen is loaded.
                MenuCarUpgradeScreenController upgrade = screens.GetScreen<MenuCarUpgradeScreenController>();

                // A non-numeric income or fuel cost fails here and falls through to the help text.
                if (words[0] == "race" && int.TryParse(words[2], out int income) && int.TryParse(words[3], out int fuelCost))
                {
                    RaceManager.Instance.CurrentRace = new Race(fuelCost, words[4] == "tournament");
                    RaceManager.Instance.UserResult = new UserResult(words[1] == "won", income);
                    // ReplaceAll on the HUD layer closes the game HUD before the menu HUD appears.
                    Show(MenuHUDScreenController.ScreenController, Layer.HUD);
                    Show(screens.LoadAsyncOrGetScreen<GameEndResultScreenController>(), Layer.Screen);
                }
                else if (control != null)
                {
                    // Raises the control's click event as a real tap would.
                    control.OnPointerClick(new PointerEventData());
                }
                else if (words[0] == "back" && upgrade != null)
                {
                    screens.CloseScreen(upgrade);
                }
                else
                {
                    Console.WriteLine("Commands: race won|lost INCOME FUELCOST [tournament], skip, upgrade, retry-fuel, retry-video, ok, back");
                }

                RunFrames();
                // Fetched again because the command may have closed the screen; a missing view
                // prints income 0.
                view = GameEndResultScreenController.ScreenController?.ScreenView as GameEndResultScreenView;
                Console.WriteLine("coins " + user.Coins + ", fuel " + user.Fuel + ", races " + user.RaceCounter + ", tournament " + user.GetCurrentTournamentIndex()
                                  + ", HUD coins " + MenuHUDScreenController.ScreenController.ShownCoins + ", result income " + (view?.ShownIncome ?? 0));
            }
        }

        private static void Show(ScreenController screen, Layer layer)
        {
            ScreenManager.Instance.ShowScreen(screen, new ScreenManager.ShowParameters(layer, 0f, 0f, true, ScreenManager.ShowMode.ReplaceAll));
        }

        private static void RunFrames()
        {
            // Steps 1/30 s at a time until no tween remains, including tweens added by completion
            // callbacks.
            while (TweenManager.Instance.HasTweensActive)
            {
                TweenManager.Instance.Update(1f / 30f);
            }
        }
    }
}
