// Stand-in for Steamworks.SteamUserStats (Steamworks.NET): the user's achievements and integer
// stats, kept in memory. Any name is accepted: an achievement not yet set reads locked and a stat
// not yet set reads 0. StoreStats only counts its calls.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        private static readonly HashSet<string> unlocked = new HashSet<string>();
        private static readonly Dictionary<string, int> stats = new Dictionary<string, int>();

        /// <summary>Readback: how many times StoreStats was called.</summary>
        public static int storeStatsCount { get; private set; }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = pchName != null && unlocked.Contains(pchName);
            return pchName != null;
        }

        public static bool SetAchievement(string pchName)
        {
            if (pchName == null) return false;
            unlocked.Add(pchName);
            return true;
        }

        public static bool GetStat(string pchName, out int pData)
        {
            pData = 0;
            if (pchName == null) return false;
            stats.TryGetValue(pchName, out pData);
            return true;
        }

        public static bool SetStat(string pchName, int nData)
        {
            if (pchName == null) return false;
            stats[pchName] = nData;
            return true;
        }

        public static bool StoreStats()
        {
            storeStatsCount++;
            return true;
        }

        /// <summary>Readback: the achievements unlocked so far.</summary>
        public static IReadOnlyCollection<string> unlockedAchievements { get { return unlocked; } }

        internal static void HostReset()
        {
            unlocked.Clear();
            stats.Clear();
            storeStatsCount = 0;
        }
    }
}
