using System;
using System.Collections;
using System.IO;
using System.Reflection;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FENDEZA.Tests
{
    /// <summary>
    /// Boots the game as the player does, with persistent data in one temporary folder for the
    /// whole run (the game keeps its save paths in statics), emptied before each boot.
    /// </summary>
    public static class Game
    {
        public static readonly string Data = Path.Combine(Path.GetTempPath(), "fendeza-tests-" + Environment.ProcessId) + "/";

        public static void Boot(string mode, Action<string> prepare = null)
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Data);
            if (Directory.Exists(Data))
                Directory.Delete(Data, true);
            Directory.CreateDirectory(Data);
            prepare?.Invoke(Data);
            Player.Boot(mode);
        }

        public static string Run(params string[] commands)
        {
            string output = "";
            foreach (string command in commands)
                output += Player.Run(command) + "\n";
            return output;
        }

        /// <summary>A static field of the running game's class, read the way the main assembly reads the hot-fix dll's.</summary>
        public static object Static(string className, string field) => TCross.GetStaticField("FENDEZA." + className, field);

        /// <summary>The running game's AudioManager clip cache: an effect is in it once the game has played it.</summary>
        public static IDictionary Effects => (IDictionary)(GameController.Mode == AppMode.Editor ? typeof(AudioManager) : GameController.I.Assembly.GetType("FENDEZA.AudioManager"))
            .GetField("loadedClip", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }
}
