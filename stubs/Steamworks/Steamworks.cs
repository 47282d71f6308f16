// Stand-in for the Steam client (Steamworks.NET and the SteamManager helper): an in-memory
// achievement table. It grants nothing and stands in for no purchase.
using System.Collections.Generic;

public static class SteamManager
{
    /// <summary>Whether this stand-in of the Steam client is up.</summary>
    public static bool Initialized => true;
}

namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;
        public override string ToString() => m_AppId.ToString();
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() => new AppId_t { m_AppId = 0 };
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> sUnlocked = new HashSet<string>();
        static readonly HashSet<string> sPending = new HashSet<string>();

        public static bool RequestCurrentStats() => true;
        /// <summary>Achievements are named by their index here.</summary>
        public static string GetAchievementName(uint index) => "ACH_" + index;
        public static bool GetAchievement(string name, out bool achieved)
        {
            achieved = sUnlocked.Contains(name) || sPending.Contains(name);
            return true;
        }
        public static bool SetAchievement(string name) { sPending.Add(name); return true; }
        public static bool ClearAchievement(string name) { sPending.Remove(name); sUnlocked.Remove(name); return true; }
        public static bool StoreStats()
        {
            sUnlocked.UnionWith(sPending);
            sPending.Clear();
            return true;
        }
    }
}
