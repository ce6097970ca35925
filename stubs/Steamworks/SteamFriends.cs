// Stand-in for Steamworks.SteamFriends (Steamworks.NET): the signed-in user's Steam identity; the
// persona name is the name of the user running the program.
using System;

namespace Steamworks
{
    public static class SteamFriends
    {
        public static string GetPersonaName()
        {
            return Environment.UserName;
        }
    }
}
