/*
 * Process-wide player state: coins, fuel that starts full at MaxFuel, a race counter, and
 * tournament wins counted per tournament index.
 */
using System.Collections.Generic;
using LabCavePlatform.DesignPatterns;

namespace Game.Managers
{
    public class UserManager : Singleton<UserManager>
    {
        public const int MaxFuel = 10;
        public const int TournamentRaces = 3;

        #region Private Members
        private readonly Dictionary<int, int> _tournamentRacesWon = new Dictionary<int, int>();
        private int _raceCounter;
        private int _coins;
        private int _fuel = MaxFuel;
        #endregion

        public int RaceCounter
        {
            get { return _raceCounter; }
            set { _raceCounter = value; }
        }

        public int Coins
        {
            get { return _coins; }
        }

        public int Fuel
        {
            get { return _fuel; }
        }

        public void ModifyCoins(int amount)
        {
            // Adds the signed amount with no bounds check.
            _coins += amount;
        }

        public bool TryModifyFuel(int amount)
        {
            // Rejects only a change that would go below zero, leaving fuel unchanged; there is no
            // upper cap.
            if (_fuel + amount < 0)
            {
                return false;
            }

            _fuel += amount;
            return true;
        }

        public void CompleteTournamentRace(int index)
        {
            _tournamentRacesWon[index] = _tournamentRacesWon.GetValueOrDefault(index) + 1;
        }

        public int GetCurrentTournamentIndex()
        {
            int index = 0;
            // Returns the first index with fewer than three wins: wins {0:3, 1:1} give 1, and an
            // empty record gives 0.
            while (_tournamentRacesWon.GetValueOrDefault(index) >= TournamentRaces)
            {
                index++;
            }

            return index;
        }
    }
}
