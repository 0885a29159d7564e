/*
 * Screen controller that only names its scene; all other behaviour comes from ScreenController.
 */
using LabCavePlatform.UI;

namespace Game.UI
{
    public class GameCircuitScreenController : ScreenController
    {
        public override string SceneName
        {
            get { return "SCR_GameCircuit"; }
        }
    }
}
