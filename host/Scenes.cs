// The scenes of the build as the host builds them: their root objects, as the editor would have saved them.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        public const string Main = "Main";

        /// <summary>Registers the build's scenes, loads the first one and runs its first frame.</summary>
        public static void Start()
        {
            // Registration comes before LoadScene, which asks for Main by name.
            EngineHost.RegisterScene(Main, 0, BuildMain);
            RegisterFightScenes();
            SceneManager.LoadScene(Main);
            EngineHost.Step();
        }

        /// <summary>
        /// Builds the Main scene: managers first, then the camera and the UI canvas with its six
        /// scroll pages.
        /// </summary>
        private static void BuildMain()
        {
            LaunchManager launch = EngineHost.CreatePlaceholder<LaunchManager>("LaunchManager");
            launch.gameObject.AddComponent<EventReportManager>();
            // GamePool and TimerSystem are made only while their instance is still null.
            if (GamePool.instance == null)
            {
                EngineHost.CreatePlaceholder<GamePool>("GamePool", LaunchManager.instance.transform);
            }
            EngineHost.CreatePlaceholder<MgrMusic>("MgrMusic");
            EngineHost.CreatePlaceholder<MgrUIText>("MgrUIText");
            EngineHost.CreatePlaceholder<McDebug>("McDebug");
            if (TimerSystem.Inst == null)
            {
                new GameObject("TimerSystem").AddComponent<TimerSystem>();
            }
            GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener));
            camera.tag = "MainCamera";
            GameObject canvas = new GameObject("Canvas");
            // The canvas stays inactive until every window part is added, and is switched on last.
            canvas.SetActive(false);
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<GraphicRaycaster>();
            WndNewMono ui = EngineHost.CreatePlaceholder<WndNewMono>("Ui_Offline", canvas.transform);
            MgrNewMain main = canvas.AddComponent<MgrNewMain>();
            main.wndMono = ui;
            EngineHost.FillPlaceholder(main);
            AddPage(main.scrollPanel, "SHOP", ui.wndAdShopMono);
            AddPage(main.scrollPanel, "EQUIP", ui.wndNewEquipMono);
            AddPage(main.scrollPanel, "MAIN", ui.wndNewMainMono);
            AddPage(main.scrollPanel, "TALENT", ui.wndTalentMono);
            AddPage(main.scrollPanel, "TRIAL", ui.wndTimerTaskMono);
            AddPage(main.scrollPanel, "SEASONPASS", ui.wndSeasonPassMono);
            // Index 2 is the third page added, "MAIN".
            main.scrollPanel.defaultIndex = 2;
            // Each public field of WndNewMono is cast to BaseMono and switched on only if a page
            // holds it, so each such field must be a non-null BaseMono, or the cast or the
            // gameObject access throws.
            foreach (System.Reflection.FieldInfo field in typeof(WndNewMono).GetFields())
            {
                BaseMono wnd = (BaseMono)field.GetValue(ui);
                wnd.gameObject.SetActive(main.scrollPanel.items.Exists(page => page.WndMono == wnd));
            }
            AddEditorParts(ui);
            AddEquipmentParts(ui);
            AddShopParts(ui);
            AddRewardParts(ui);
            AddGuideParts(ui);
            canvas.SetActive(true);
        }

        /// <summary>
        /// Pages are appended in call order, which gives them their indexes.
        /// </summary>
        private static void AddPage(ScrollPanel panel, string key, BaseMono wnd)
        {
            panel.items.Add(new ScrollPanelItem { ParamKey = key, WndMono = wnd });
        }
    }
}
