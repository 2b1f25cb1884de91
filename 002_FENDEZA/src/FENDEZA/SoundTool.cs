/*
 * Passes each call straight to a Java audio object built on first use of SoundTool with the
 * current activity among its constructor arguments. loadSound returns the integer ID that
 * playSound, stopSound and unloadSound take, and the second stopSound argument is passed on as a
 * float.
 */
using UnityEngine;

namespace FENDEZA
{
    public class SoundTool
    {
        static AndroidJavaObject soundObj = new AndroidJavaObject("com.ixvefen.world.AudioCenter", new object[] { 5, AndroidTool.activityObj });
        public static void playSound(int soundId, float volume)
        {
            soundObj.Call("playSound", soundId, volume);
        }

        public static void stopSound(int soundId, float soundID)
        {
            soundObj.Call("stopSound", soundId, soundID);
        }

        public static void stopAllSound()
        {
            soundObj.Call("stopAllSound");
        }

        public static int loadSound(string soundName)
        {
            return soundObj.Call<int>("loadSound", soundName);
        }

        public static void unloadSound(int soundId)
        {
            soundObj.Call("unloadSound", soundId);
        }

        public static void unloadAllSound()
        {
            soundObj.Call("unloadAllSound");
        }
    }
}
