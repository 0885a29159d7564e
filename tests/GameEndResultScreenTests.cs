/*
 * Exercises the race-result screen through the shared singletons with no engine, advancing tweens
 * by hand in 0.1 s steps. The singletons are never reset between tests, so each test reads coins,
 * fuel or the race counter first and asserts changes relative to them. EndRace brings the game to
 * a finished race with the result screen shown, Settle runs all tweens out, and Tap fires a
 * control's click.
 */
using cmdShared;
using Game.Managers;
using Game.UI;
using LabCavePlatform.UI;
using UnityEngine.EventSystems;
using Xunit;

public class GameEndResultScreenTests
{
    #region Helpers
    private static ScreenManager Screens
    {
        get { return ScreenManager.Instance; }
    }

    private static UserManager User
    {
        get { return UserManager.Instance; }
    }

    private static GameEndResultScreenView View
    {
        get { return (GameEndResultScreenView)GameEndResultScreenController.ScreenController.ScreenView; }
    }

    private static void Show(ScreenController screen, Layer layer)
    {
        Screens.ShowScreen(screen, new ScreenManager.ShowParameters(layer, 0f, 0f, true, ScreenManager.ShowMode.ReplaceAll));
    }

    /// <summary>
    /// Shows and settles the circuit first so that the later ReplaceAll closes it, making it the
    /// last closed Screen-layer type the tests check against.
    /// </summary>
    private static void EndRace(bool won, int income, int fuelCost = 1, bool tournament = false)
    {
        Screens.LoadAsyncOrGetScreen<MenuBackground3DScreenController>();
        Show(Screens.LoadAsyncOrGetScreen<GameCircuitScreenController>(), Layer.Screen);
        Settle();
        RaceManager.Instance.CurrentRace = new Race(fuelCost, tournament);
        RaceManager.Instance.UserResult = new UserResult(won, income);
        Show(Screens.LoadAsyncOrGetScreen<MenuHUDScreenController>(), Layer.HUD);
        Show(Screens.LoadAsyncOrGetScreen<GameEndResultScreenController>(), Layer.Screen);
        // Steps only until no screen transition is pending, so tweens the result screen starts,
        // such as the income count-up, are left running.
        do
        {
            TweenManager.Instance.Update(0.1f);
        }
        while (Screens.IsInTransitionOrLoadingState());
    }

    private static void Settle()
    {
        // Also runs tweens added by completions; the 1.5 s count-up takes 15 steps.
        while (TweenManager.Instance.HasTweensActive)
        {
            TweenManager.Instance.Update(0.1f);
        }
    }

    private static void Tap(ControlInput control)
    {
        control.OnPointerClick(new PointerEventData());
    }
    #endregion

    #region Jobs
    [Fact]
    public void RaceEndPaysAndCountsTheIncomeUpUnderTheOldHudBalance()
    {
        int races = User.RaceCounter;
        int coins = User.Coins;

        EndRace(true, 120);
        // Half a second into the count-up, income 120 shows between 1 and 119 and the HUD still
        // shows the old balance, though the coins are already paid.
        TweenManager.Instance.Update(0.5f);

        Assert.Equal(races + 1, User.RaceCounter);
        Assert.Equal(coins + 120, User.Coins);
        Assert.InRange(View.ShownIncome, 1, 119);
        Assert.Equal(coins, MenuHUDScreenController.ScreenController.ShownCoins);
        Settle();
        Assert.Equal(120, View.ShownIncome);
        Assert.Equal(coins + 120, MenuHUDScreenController.ScreenController.ShownCoins);
    }

    [Fact]
    public void UpgradeIsPushedOverTheResultsAndBackFromItPaysNothingAgain()
    {
        EndRace(true, 80);
        // Upgrade is pushed, so the result screen stays shown beneath it and the circuit remains
        // the last closed Screen-layer type.
        Tap(View.ButtonUpgrade);
        Settle();
        int races = User.RaceCounter;
        int coins = User.Coins;

        Assert.Equal(1f, Screens.GetScreen<MenuCarUpgradeScreenController>().ScreenView.Alpha);
        Assert.Equal(typeof(GameCircuitScreenController), Screens.GetTypeOfLastScreenClosed(Layer.Screen));
        // Returning to the results must not pay or count the race again, and must show the full
        // income at once.
        Screens.CloseScreen(Screens.GetScreen<MenuCarUpgradeScreenController>());
        Settle();

        Assert.Equal(races, User.RaceCounter);
        Assert.Equal(coins, User.Coins);
        Assert.Equal(80, View.ShownIncome);
        Assert.Equal(1f, View.Alpha);
    }

    [Fact]
    public void SkipFastForwardsTheTweensAndStays()
    {
        EndRace(true, 60);
        // Skip must finish every tween at once, leaving the result screen open.
        Tap(View.PanelSkip);

        Assert.False(TweenManager.Instance.HasTweensActive);
        Assert.Equal(60, View.ShownIncome);
        Assert.Equal(typeof(GameCircuitScreenController), Screens.GetTypeOfLastScreenClosed(Layer.Screen));
    }

    [Fact]
    public void RetryWithFuelChargesOnceAndStartsTheRace()
    {
        EndRace(true, 10, 4);
        int fuel = User.Fuel;

        Tap(View.ButtonRetryFuel);
        // The second tap must not charge again: fuel drops by the race cost of 4 only once.
        Tap(View.ButtonRetryFuel);
        Settle();

        Assert.Equal(fuel - 4, User.Fuel);
        Assert.Equal(typeof(GameEndResultScreenController), Screens.GetTypeOfLastScreenClosed(Layer.Screen));
        // Retrying closes both the result screen and the menu HUD.
        Assert.Equal(typeof(MenuHUDScreenController), Screens.GetTypeOfLastScreenClosed(Layer.HUD));
    }

    [Fact]
    public void RetryWithVideoStartsTheRaceWithoutFuel()
    {
        EndRace(true, 10, 4);
        int fuel = User.Fuel;

        Tap(View.ButtonRetryVideo);
        // Watching the video must start the race without spending fuel.
        Settle();

        Assert.Equal(fuel, User.Fuel);
        Assert.Equal(typeof(GameEndResultScreenController), Screens.GetTypeOfLastScreenClosed(Layer.Screen));
    }

    [Fact]
    public void OkShowsTheMainMenuAndIgnoresTapsDuringTheExit()
    {
        EndRace(true, 10, 4);
        int fuel = User.Fuel;

        Tap(View.ButtonOK);
        // Tapped during the OK exit, so fuel must stay unchanged.
        Tap(View.ButtonRetryFuel);
        Settle();

        Assert.Equal(fuel, User.Fuel);
        Assert.NotNull(Screens.GetScreen<MenuMainScreenController>());
    }

    [Fact]
    public void TheKeptScreenWorksAgainForTheNextRace()
    {
        EndRace(true, 10);
        Tap(View.ButtonOK);
        Settle();
        // The result screen loads again for a second race and is closed again by OK.
        EndRace(true, 10);
        Tap(View.ButtonOK);
        Settle();

        Assert.Equal(typeof(GameEndResultScreenController), Screens.GetTypeOfLastScreenClosed(Layer.Screen));
    }
    #endregion

    #region Rules
    [Fact]
    public void LostRacePaysNothing()
    {
        int coins = User.Coins;

        EndRace(false, 90);
        Settle();

        Assert.Equal(coins, User.Coins);
        Assert.Equal(0, View.ShownIncome);
        Assert.Equal("YOU LOSE", View.Title);
    }

    [Fact]
    public void TooLittleFuelBuysFuelWhenAffordableAndElseChangesNothing()
    {
        // The cost exceeds a full tank, and the extra -1 leaves the tank below full, so the tap
        // buys a refill but cannot start a race.
        EndRace(true, 100, UserManager.MaxFuel + 1);
        User.TryModifyFuel(-1);
        int coins = User.Coins;

        Tap(View.ButtonRetryFuel);
        Settle();

        Assert.Equal(UserManager.MaxFuel, User.Fuel);
        Assert.True(User.Coins < coins);
        Assert.Equal(typeof(GameCircuitScreenController), Screens.GetTypeOfLastScreenClosed(Layer.Screen));

        // Second round: with the tank one short and no coins, the tap must change nothing.
        User.TryModifyFuel(-1);
        User.ModifyCoins(-User.Coins);
        Tap(View.ButtonRetryFuel);

        Assert.Equal(UserManager.MaxFuel - 1, User.Fuel);
        Assert.Equal(0, User.Coins);
    }

    [Fact]
    public void TournamentIndexMovesOnOnceItsRacesAreWon()
    {
        int tournament = User.GetCurrentTournamentIndex();

        // Each won tournament race must add one win to the current index; after three wins the
        // index moves on.
        for (int race = 1; race <= UserManager.TournamentRaces; race++)
        {
            Assert.Equal(tournament, User.GetCurrentTournamentIndex());
            EndRace(true, 10, 1, true);
            Settle();
        }

        Assert.Equal(tournament + 1, User.GetCurrentTournamentIndex());
    }
    #endregion
}
