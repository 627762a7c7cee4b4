// The scenes of the build as the host builds them: their root objects, as the editor would have saved them.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameHost
{
    public static class Scenes
    {
        public const string Main = "Main";

        /// <summary>Registers the build's scenes, loads the first one and runs its first frame.</summary>
        public static void Start()
        {
            EngineHost.RegisterScene(Main, 0, BuildMain);
            SceneManager.LoadScene(Main);
            EngineHost.Step();
        }

        private static void BuildMain()
        {
            EngineHost.CreatePlaceholder<LaunchManager>("LaunchManager");
            GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener));
            camera.tag = "MainCamera";
            GameObject canvas = new GameObject("Canvas");
            canvas.SetActive(false);
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<GraphicRaycaster>();
            WndNewMono ui = EngineHost.CreatePlaceholder<WndNewMono>("Ui_Offline", canvas.transform);
            MgrNewMain main = canvas.AddComponent<MgrNewMain>();
            main.wndMono = ui;
            EngineHost.FillPlaceholder(main);
            canvas.SetActive(true);
        }
    }
}
