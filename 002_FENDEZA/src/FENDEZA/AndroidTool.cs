/*
 * Reads the current Android activity from the Unity player Java class once, on first use of
 * AndroidTool; SoundTool passes it to its Java object.
 */
using UnityEngine;

namespace FENDEZA
{
    public class AndroidTool
    {
        public static AndroidJavaClass unityActivityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        public static AndroidJavaObject activityObj = unityActivityClass.GetStatic<AndroidJavaObject>("currentActivity");
    }
    public class iOSTool
    {

    }
}
