/*
 * Screen controller that only names its scene; all other behaviour is inherited from
 * ScreenController.
 */
using LabCavePlatform.UI;

namespace Game.UI
{
    public class MenuCarUpgradeScreenController : ScreenController
    {
        public override string SceneName
        {
            get { return "SCR_MenuCarUpgrade"; }
        }
    }
}
