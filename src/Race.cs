/*
 * Immutable race description: the fuel a start costs and whether the race belongs to a tournament,
 * both fixed at construction.
 */
namespace cmdShared
{
    public class Race
    {
        private readonly int _fuelCost;
        private readonly bool _isTournament;

        public Race(int fuelCost, bool isTournament)
        {
            _fuelCost = fuelCost;
            _isTournament = isTournament;
        }

        public int FuelCost
        {
            get { return _fuelCost; }
        }

        public bool IsTournament
        {
            get { return _isTournament; }
        }
    }
}
