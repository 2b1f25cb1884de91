/*
 * Ignores msg and calls FENDEZA.Photo.SaveCompleted through TCross whenever invoked.
 */
using UnityEngine;

namespace FENDEZA
{
    public class SDKCallBack : MonoBehaviour
    {
        public void SavePhotoCallBack(string msg)
        {
            TCross.RunStaticMethod("FENDEZA.Photo", "SaveCompleted");
        }
    }
}
