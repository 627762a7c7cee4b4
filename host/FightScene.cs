// The fight's scenes as the editor would have saved them: "Fight" (game modes, the fight's UI and joystick, camera, pathfinding, room data), each level's map (its MissionManager, start points and door).
using Newtonsoft.Json;
using Framework;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        public const string Fight = "Fight";
        public const string Endless = "Endless";

        /// <summary>
        /// Main holds index 0 and Fight 1; levels in RefData/Level take 2 onward in file order,
        /// Endless the next index. Three levels get 2, 3 and 4 with Endless at 5; no levels leave
        /// Endless at 2.
        /// </summary>
        private static void RegisterFightScenes()
        {
            EngineHost.RegisterScene(Fight, 1, BuildFight);
            int index = 2;
            foreach (LevelData level in JsonConvert.DeserializeObject<LevelData[]>(Resources.Load<TextAsset>("RefData/Level").text))
            {
                // Copied to a local so each registered builder keeps its own level's name.
                string map = level.ResName;
                EngineHost.RegisterScene(map, index++, () => BuildMap(map));
            }
            EngineHost.RegisterScene(Endless, index, () => BuildMap(Endless));
        }

        private static void BuildFight()
        {
            GameObject canvas = new GameObject("Canvas2D", typeof(Canvas), typeof(GraphicRaycaster));
            RectTransform rect = (RectTransform)canvas.transform;
            // The canvas fills the screen, centred at half its size, e.g. 1920 by 1080 gives
            // position (960, 540).
            rect.sizeDelta = new Vector2(Screen.width, Screen.height);
            rect.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
            UIFightBase ui = EngineHost.CreatePlaceholder<UIFightBase>("UIFightBase", canvas.transform, false);
            // All twelve panels start hidden, before the UI object is switched on below.
            foreach (Component panel in new Component[] { ui.SkillPanel, ui.SkillPanel2, ui.LotteryPanel, ui.pauseMono, ui.RevivePanel, ui.ResultPanel, ui.EndlessResultPanel, ui.SkillDetailPanel, ui.LevelUpPanel, ui.TipPanel, ui.WndEvent, ui.PurchasePanel })
            {
                panel.gameObject.SetActive(false);
            }
            // One confirm panel is shared by both skill panels.
            SkillConfirmPanel confirm = EngineHost.CreatePlaceholder<SkillConfirmPanel>("SkillConfirmPanel", ui.transform, false);
            AddSkillItems(ui.SkillPanel, confirm);
            AddSkillItems(ui.SkillPanel2, confirm);
            EngineHost.CreatePlaceholder<WndItemRewardMono>("WndItemReward", ui.ResultPanel.RewardGrid);
            new GameObject("Warning", typeof(EasyTweenPlus)).transform.SetParent(ui.consoleMono.goWarning.transform, false);
            ui.gameObject.SetActive(true);
            PlayerButtonEventReg buttons = EngineHost.CreatePlaceholder<PlayerButtonEventReg>("PlayerButtonEventReg", canvas.transform, false);
            buttons.playerMoveJS.UseUnityAxis = true;
            ((RectTransform)buttons.playerMoveJS.bgImage.transform).sizeDelta = new Vector2(400f, 400f);
            buttons.gameObject.SetActive(true);
            // The object stays inactive until every field is set and the camera exists, so Unity
            // holds back the manager's Awake and OnEnable until the activation below.
            GameObject mode = new GameObject("GameModeManager");
            mode.SetActive(false);
            mode.transform.SetParent(canvas.transform, false); // not a root: its DontDestroyOnLoad keeps nothing, it goes with the fight's scene and its OnDestroy ends that fight's skill triggers
            GameModeManager manager = mode.AddComponent<GameModeManager>();
            manager.UIFightBase = ui;
            manager.Canvas2D = canvas.GetComponent<Canvas>();
            manager.UIRoot = canvas.transform;
            manager.Extension = EngineHost.CreatePlaceholder<MyGameMgr_Extensions_Normal>("Extension", mode.transform, false);
            EngineHost.FillPlaceholder(manager);
            EngineHost.CreatePlaceholder<RoomDataManager>("RoomDataManager");
            EngineHost.CreatePlaceholder<AstarPath>("AstarPath");
            GameObject camera = new GameObject("GameCamera", typeof(Camera), typeof(AudioListener));
            camera.tag = "MainCamera";
            // Euler (30, 90, 0) makes the camera look along +x, tilted 30 degrees down.
            camera.transform.position = new Vector3(-62.9552f, 35.12973f, -20.15759f);
            camera.transform.rotation = Quaternion.Euler(30f, 90f, 0f);
            GameCamera gameCamera = camera.AddComponent<GameCamera>();
            gameCamera.CamWall = new GameObject("CamWall");
            gameCamera.CamWall.transform.SetParent(camera.transform, false);
            // Set after parenting, so CamWall starts at world (0, 0, -20) with no rotation
            // whatever the camera's rotation; as a child it then moves with the camera.
            gameCamera.CamWall.transform.position = new Vector3(0f, 0f, -20f);
            gameCamera.CamWall.transform.rotation = Quaternion.identity;
            SpawnPointConfig wall = gameCamera.CamWall.AddComponent<SpawnPointConfig>();
            wall.SpawnPoints = new Transform[4];
            for (int i = 0; i < wall.SpawnPoints.Length; i++)
            {
                wall.SpawnPoints[i] = new GameObject("SpawnPoint" + i).transform;
                wall.SpawnPoints[i].SetParent(wall.transform, false);
                // Rotating (0, 0, 12) by 45, 135, 225 and 315 degrees puts four points 12 units
                // out on the diagonals, e.g. i = 0 gives about (8.49, 0, 8.49).
                wall.SpawnPoints[i].localPosition = Quaternion.Euler(0f, 90f * i + 45f, 0f) * new Vector3(0f, 0f, 12f);
            }
            mode.SetActive(true);
            // These run with the manager already active.
            AddModeParts(manager);
            AddPanelParts(manager);
            AddFightGuideParts(ui.WndGuide);
        }

        /// <summary>
        /// Destroys the panel's own confirm panel at once, points the panel at the shared one, and
        /// replaces ItemArr with three new items whose description texts get a TextFieldAdapte.
        /// Pass each panel only once: a second call would destroy the shared panel.
        /// </summary>
        private static void AddSkillItems(SkillPanelBase panel, SkillConfirmPanel confirm)
        {
            Object.DestroyImmediate(panel.SkillConfirmPanel.gameObject);
            panel.SkillConfirmPanel = confirm;
            panel.ItemArr = new UIPassiveItem[3];
            for (int i = 0; i < panel.ItemArr.Length; i++)
            {
                panel.ItemArr[i] = EngineHost.CreatePlaceholder<UIPassiveItem>("UIPassiveItem" + i, panel.transform);
                panel.ItemArr[i].DescTxt.gameObject.AddComponent<TextFieldAdapte>();
            }
        }

        /// <summary>
        /// The root stays inactive until the mode and guide steps have run; ordinary levels keep
        /// the empty FixedPoints and Missions arrays set here.
        /// </summary>
        private static void BuildMap(string name)
        {
            new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
            GameObject root = new GameObject("MissionManager");
            root.SetActive(false);
            MissionManager missions = root.AddComponent<MissionManager>();
            missions.FixedPoints = new Transform[0];
            missions.Missions = new SubMission[0];
            GameObject doorFrame = new GameObject("Map_Door", typeof(Animator));
            doorFrame.transform.SetParent(root.transform, false);
            // The frame with the Animator sits at local x 20 under the root; its child holds the 2
            // by 4 by 6 trigger box and the Door.
            doorFrame.transform.localPosition = new Vector3(20f, 0f, 0f);
            GameObject door = new GameObject("Door", typeof(BoxCollider));
            door.transform.SetParent(doorFrame.transform, false);
            door.GetComponent<BoxCollider>().isTrigger = true;
            door.GetComponent<BoxCollider>().size = new Vector3(2f, 4f, 6f);
            missions.Door = door.AddComponent<Door>();
            EngineHost.FillPlaceholder(missions);
            AddModeMapParts(name, missions);
            // Runs after AddModeMapParts, so on "Level_Guide" its list replaces any set before.
            AddGuideMapParts(name, missions);
            root.SetActive(true);
        }
    }
}
