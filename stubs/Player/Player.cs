// Stand-in for the host's part of the Unity player: sets the start mode, builds the "Start" scene
// (the object GameController with its GameController and ShareSDK components) and runs commands.
using System;
using System.Globalization;
using UnityEngine;

namespace StandIn
{
    public static class Player
    {
        /// <summary>Resets the engine, sets GameController.Mode (Editor, Android or IOS; default Editor)
        /// and loads "Start".</summary>
        public static void Boot(string mode)
        {
            Engine.Reset();
            FENDEZA.GameController.Mode = Enum.TryParse(mode, true, out AppMode m) && Enum.IsDefined(m) ? m : AppMode.Editor;
            Engine.RegisterScene("Start", () =>
            {
                var go = new GameObject("GameController");
                go.AddComponent<FENDEZA.GameController>();
                go.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
            });
            Engine.LoadScene("Start");
        }

        /// <summary>Runs one command line; returns its output (empty when it prints nothing).</summary>
        public static string Run(string commandLine)
        {
            string[] a = commandLine.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return "";
            string arg = a.Length > 1 ? a[1] : null;
            switch (a[0])
            {
                case "frames" when int.TryParse(arg, out int n): Engine.RunFrames(n); return "";
                case "seconds" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s): Engine.RunSeconds(s); return "";
                case "show": return Engine.Dump(arg);
                case "click" when arg != null: return Engine.Click(arg) ?? "";
                case "slide" when a.Length == 3 && float.TryParse(a[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float v):
                    return Engine.Slide(arg, v) ?? "";
                case "tap" when arg != null: return Press(arg) ?? Release();
                case "press" when arg != null: return Press(arg) ?? "";
                case "release": return Release();
                case "shake":
                    // Unity fills Input.acceleration from the device sensor every frame; here a
                    // shake is a single frame of acceleration (0, 5, 0), of magnitude 5, that is
                    // set and then cleared around one Frame call.
                    Engine.Acceleration = new Vector3(0, 5, 0);
                    Engine.Frame();
                    Engine.Acceleration = Vector3.zero;
                    return "";
                case "focus" when arg == "on" || arg == "off": Engine.Focus(arg == "on"); return "";
                case "quit": Engine.Quit(); return "";
                default: return "unknown command: " + commandLine.Trim();
            }
        }

        static string Press(string name)
        {
            GameObject g = Engine.Find(name);
            if (g == null) return "not found: " + name;
            Engine.Pointer = g;
            Engine.MouseButton = true;
            Engine.Frame();
            return null;
        }

        static string Release()
        {
            Engine.MouseButton = false;
            Engine.Frame();
            return "";
        }
    }
}
