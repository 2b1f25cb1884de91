/*
 * Gives each MonoBehaviour subclass T one lazily obtained instance. The first read of Instance
 * searches the scene for an existing T, and only if none is found creates a new GameObject
 * carrying T.
 */
using UnityEngine;

namespace CloudVoiceVideoTroops
{
    public abstract class CvMonoSingleton<T> : MonoBehaviour where T : CvMonoSingleton<T>
    {
        private static T m_Instance = null;

        protected CvMonoSingleton() { }

        public static T Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = GameObject.FindObjectOfType(typeof(T)) as T;
                    // Init runs only for an instance created here, not for one found in the scene.
                    if (m_Instance == null)
                    {
                        m_Instance = new GameObject("YvSingleton of " + typeof(T).ToString(), typeof(T)).GetComponent<T>();
                        m_Instance.Init();
                    }
                }

                return m_Instance;
            }
        }

        public virtual void Init() { }

        private void OnApplicationQuit()
        {
        }
    }
}
