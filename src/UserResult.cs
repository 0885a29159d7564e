/*
 * Immutable race outcome: whether the player won and the income earned; the result view pays the
 * income only on a win.
 */
namespace cmdShared
{
    public class UserResult
    {
        private readonly bool _won;
        private readonly int _raceIncome;

        public UserResult(bool won, int raceIncome)
        {
            _won = won;
            _raceIncome = raceIncome;
        }

        public bool Won
        {
            get { return _won; }
        }

        public int RaceIncome
        {
            get { return _raceIncome; }
        }
    }
}
