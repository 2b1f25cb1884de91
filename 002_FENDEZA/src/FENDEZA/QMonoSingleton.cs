/*
 * Each closed type, such as QMonoSingleton<AudioController>, has its own static instance, which
 * subclasses assign in Awake and OnDestroy clears. The getter's null test uses Unity's overloaded
 * equality, so a destroyed instance reads as null.
 */
using UnityEngine;


namespace FENDEZA
{
    /// <summary>
    /// 挂到物体上的泛型静态单例
    /// </summary>
    public abstract class QMonoSingleton<T> : MonoBehaviour where T : QMonoSingleton<T>
    {
        static protected T mInstance = default(T);

        public static T I
        {
            get
            {
                if (mInstance == null)
                    return null;
                return mInstance;
            }
            set
            {
                mInstance = value;
            }
        }

        protected virtual void OnDestroy()
        {
            mInstance = default(T);
        }
    }

}
