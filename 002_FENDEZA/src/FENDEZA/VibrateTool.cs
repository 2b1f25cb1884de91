/*
 * Forwards Start and Stop to a Java object built with no constructor arguments on first use of
 * VibrateTool; Start also logs each call.
 */
using UnityEngine;

namespace FENDEZA
{
    public class VibrateTool
    {
        static AndroidJavaObject vibrateObj = new AndroidJavaObject("com.ixvefen.world.Vibrate", new object[] { });
        public static void Start(int time)
        {
            Debug.Log("震动");
            vibrateObj.Call("Start", time);
        }
        public static void Stop()
        {
            vibrateObj.Call("Stop");
        }
    }
}
