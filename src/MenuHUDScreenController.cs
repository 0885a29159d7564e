/*
 * Menu HUD whose coin display either follows the player's live balance or stays frozen at a
 * snapshot, and which sells a full fuel tank for 50 coins. Its persistence hint asks the screen
 * manager to keep it loaded, so the frozen state survives closing.
 */
using Game.Managers;
using LabCavePlatform.UI;

namespace Game.UI
{
    public class MenuHUDScreenController : ScreenController
    {
        private const int FuelPrice = 50;

        #region Private Members
        private bool _updatingCoins = true;
        private int _shownCoins;
        #endregion

        #region Screen Data Properties
        public override string SceneName
        {
            get { return "SCR_MenuHUD"; }
        }

        public override ScreenManager.PersistenceHint Persistence
        {
            get { return ScreenManager.PersistenceHint.KeepAlways; }
        }

        public static MenuHUDScreenController ScreenController
        {
            get { return ScreenManager.Instance.GetScreen<MenuHUDScreenController>(); }
        }

        public int ShownCoins
        {
            get { return _updatingCoins ? UserManager.Instance.Coins : _shownCoins; }
        }
        #endregion

        public void StopUpdatingCoins()
        {
            // Snapshot first: while updating, ShownCoins still reads the live balance; a second
            // call while frozen keeps the old snapshot.
            _shownCoins = ShownCoins;
            _updatingCoins = false;
        }

        public void StartUpdatingCoins()
        {
            _updatingCoins = true;
        }

        public void BuyFuel()
        {
            if (UserManager.Instance.Coins >= FuelPrice)
            {
                UserManager.Instance.ModifyCoins(-FuelPrice);
                // Adds the gap to MaxFuel: fuel 3 gets 7 and fuel 11 gets -1, always ending at 10.
                UserManager.Instance.TryModifyFuel(UserManager.MaxFuel - UserManager.Instance.Fuel);
            }
        }
    }
}
