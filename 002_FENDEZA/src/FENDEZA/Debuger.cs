/*
 * Forwards log, warning and error messages to Unity's Debug only while the private isDebug flag is
 * true; the flag starts true and nothing shown changes it. The one-argument overloads pass a null
 * context.
 */
using UnityEngine;

namespace FENDEZA
{
    public class Debuger
    {
        static bool isDebug = true;


        public static void Log(object message)
        {
            Log(message, null);
        }

        /// <summary>
        /// Object here is UnityEngine.Object, since only UnityEngine is imported.
        /// </summary>
        public static void Log(object message, Object context)
        {
            if (isDebug)
            {
                Debug.Log(message, context);
            }
        }

        public static void LogError(object message)
        {
            LogError(message, null);
        }

        public static void LogError(object message, Object context)
        {
            if (isDebug)
            {
                Debug.LogError(message, context);
            }
        }

        public static void LogWarning(object message)
        {
            LogWarning(message, null);
        }

        public static void LogWarning(object message, Object context)
        {
            if (isDebug)
            {
                Debug.LogWarning(message, context);
            }
        }

    }
}
