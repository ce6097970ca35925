// Stand-in for Steamworks.SteamFriends (Steamworks.NET): the signed-in user's Steam identity; the
// persona name is the name of the user running the program unless the host sets another.
using System;

namespace Steamworks
{
    public static class SteamFriends
    {
        /// <summary>Host side: the name GetPersonaName gives (null or empty: no usable user).</summary>
        public static string hostPersonaName { get; set; } = Environment.UserName;

        public static string GetPersonaName()
        {
            return hostPersonaName;
        }

        internal static void HostReset()
        {
            hostPersonaName = Environment.UserName;
        }
    }
}
