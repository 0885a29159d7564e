/*
 * Process-wide holder of the current race and its result. Both stay null until assigned, and the
 * driver and the tests set them before showing the result screen.
 */
using cmdShared;
using LabCavePlatform.DesignPatterns;

namespace Game.Managers
{
    public class RaceManager : Singleton<RaceManager>
    {
        private Race _currentRace;
        private UserResult _userResult;

        public Race CurrentRace
        {
            get { return _currentRace; }
            set { _currentRace = value; }
        }

        public UserResult UserResult
        {
            get { return _userResult; }
            set { _userResult = value; }
        }
    }
}
