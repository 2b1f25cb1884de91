// Stand-in for the Unity engine: AsyncOperation and UnityEngine.SceneManagement. Scenes are not
// written: a scene loaded by name is empty (placeholders fill it); "Start" is built by the host.
using System;
using StandIn;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal bool done;
        internal float prog;
        internal Engine.SceneData scene;
        Action<AsyncOperation> onCompleted;

        public bool isDone => done;
        public float progress => prog;
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>A handler added after completion is called at once, as in Unity.</summary>
        public event Action<AsyncOperation> completed
        {
            add { if (done) value(this); else onCompleted += value; }
            remove { onCompleted -= value; }
        }

        internal void Finish()
        {
            done = true; prog = 1;
            Action<AsyncOperation> c = onCompleted;
            onCompleted = null;
            try { c?.Invoke(this); } catch (Exception e) { Engine.LogException(e); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal Engine.SceneData data;
        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded;
    }

    public static class SceneManager
    {
        public static int sceneCount => Engine.scenes.Count;
        public static Scene GetActiveScene() => new Scene { data = Engine.active };
        public static Scene GetSceneAt(int index) => new Scene { data = Engine.scenes[index] };

        /// <summary>Loads on the next frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadSceneNextFrame(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.LoadSceneAsync(sceneName);
    }
}
