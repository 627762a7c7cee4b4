// Stand-in for UnityEngine.SceneManagement: scenes load at the end of the frame; the host registers what each scene holds (EngineHost.RegisterScene).
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        private static Scene _active = new Scene { name = "", buildIndex = -1 };

        internal static string LoadingScene { get; private set; }

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return _active;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadSceneAsync(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = new AsyncOperation();
            EngineHost.AtEndOfFrame(() =>
            {
                Scene scene = new Scene { name = sceneName, buildIndex = EngineHost.SceneIndex(sceneName) };
                if (mode == LoadSceneMode.Single)
                {
                    EngineHost.UnloadScene(null);
                    _active = scene;
                }
                LoadingScene = sceneName;
                EngineHost.BuildScene(sceneName);
                LoadingScene = null;
                op.Complete();
                if (sceneLoaded != null)
                {
                    sceneLoaded(scene, mode);
                }
            });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            EngineHost.AtEndOfFrame(() =>
            {
                EngineHost.UnloadScene(sceneName);
                op.Complete();
            });
            return op;
        }

    }
}
