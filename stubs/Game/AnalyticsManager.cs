// Stand-in for the analytics service.
using cmdShared;
using LabCavePlatform.DesignPatterns;
using UnityEngine;

namespace Game.Managers
{
    public class AnalyticsManager : Singleton<AnalyticsManager>
    {
        public void SendScreen(string screen)
        {
            Debug.Log("Analytics: screen " + screen);
        }

        public void SendEventCoinsBalance(string reason, int coins)
        {
            Debug.Log("Analytics: coins " + coins + " for " + reason);
        }

        public void SendEventFuelBalance(string reason, int fuel)
        {
            Debug.Log("Analytics: fuel " + fuel + " for " + reason);
        }

        public void SendEventFinishRace(Race race, UserResult result)
        {
            Debug.Log("Analytics: race won " + result.Won + ", income " + result.RaceIncome);
        }
    }
}
