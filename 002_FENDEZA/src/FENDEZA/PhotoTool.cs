using UnityEngine;

namespace FENDEZA
{
    public class PhotoTool
    {
        /// <summary>
        /// Built on first use from AndroidTool.activityObj; ScanMedia passes path straight to
        /// Java.
        /// </summary>
        static AndroidJavaObject photoObj = new AndroidJavaObject("com.ixvefen.world.Photo", AndroidTool.activityObj);
        public static void ScanMedia(string path)
        {
            photoObj.Call("scanMedia", path);
        }

        public static void SavePhoto(string path)
        {

        }
    }
}
