// Stand-in for SteamManager (the Steamworks.NET helper script, global namespace): the script that
// starts Steam; here Steam counts as started (Initialized true) unless the host says otherwise.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    /// <summary>Whether Steam is running. True by default; the host may set it false to run the game without Steam.</summary>
    public static bool Initialized { get; set; } = true;

    internal static void HostReset()
    {
        Initialized = true;
    }
}
