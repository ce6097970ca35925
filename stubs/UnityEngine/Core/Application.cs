// Stand-in for UnityEngine.Application (Unity engine): the persistent data folder (the
// PERSISTENT_DATA_PATH environment variable moves it) and the calls a test can read back.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying { get { return true; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Assembly-CSharp");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Host side: how many times Quit was called.</summary>
        public static int quitCount { get; private set; }

        public static void Quit() { quitCount++; }

        internal static void HostReset()
        {
            targetFrameRate = -1;
            quitCount = 0;
        }
    }
}
