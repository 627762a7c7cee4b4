using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>A fight started from the lobby as a player starts one, and played as a player plays it: the joystick, the skill choices, the door.</summary>
    internal static class Fight
    {
        public static MissionManager Mission
        {
            get { return GameModeManager.Instance.CurMission; }
        }

        public static UIFightBase UI
        {
            get { return GameModeManager.Instance.UIFightBase; }
        }

        public static PlayerCtrl Player
        {
            get { return PlayerCtrl.LocalPlayerInstance; }
        }

        public static GameModeBase.ModeState State
        {
            get { return GameModeManager.Instance.GameMode.ModeState1; }
        }

        /// <summary>A player past the tutorial (in the lobby, inLobby may set up what the player owns) enters the chapter from the level window.</summary>
        public static void Start(int chapter = 1, Action inLobby = null)
        {
            GameDataManager.RetryInitData = 0;
            GameDataManager.HandGuideLevel = 6;
            Lobby.Start();
            inLobby?.Invoke();
            Enter(chapter);
        }

        /// <summary>From the lobby: enters the chapter from the level window; runs until the level's map is loaded and its first mission is on.</summary>
        public static void Enter(int chapter)
        {
            Lobby.Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.goLevelSelect);
            EngineHost.Run(2);
            WndItemCharpterMono[] chapters = BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>.Instance.mono.GetComponentsInChildren<WndItemCharpterMono>();
            chapters[chapter - 1].btnEnter.GetComponent<ClickEventListener>().OnPointerClick(new PointerEventData());
            Assert.True(EngineHost.RunUntil(() => GameModeManager.Instance != null && GameModeManager.Instance.CurMission != null && State != GameModeBase.ModeState.Start, 600));
            Assert.Empty(EngineHost.Exceptions);
        }

        public static List<CharacterBaseCtrl> Enemies()
        {
            return RoomDataManager.instance.GetPlayersBySkillTarget(Player.ppData.TeamID, Player.OwnerID, SkillTargetEnum.Enemy).ConvertAll(e => e.BaseCtrl);
        }

        /// <summary>Plays on in real time (the fight's mode timers count the clock, as on a phone) until done or five seconds pass.</summary>
        public static bool Wait(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000)
            {
                EngineHost.Step();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>In the lobby: the player owns armour 30001 and wears it.</summary>
        public static void WearArmour()
        {
            CommonFunction.AddNewEquip("3", "30001", 1, false);
            JsonValue worn = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips);
            worn.Add("Armor_1", "3");
            GameDataManager.PlayerEquips = JsonUtilityPlus.ToString(worn);
        }

        /// <summary>Taps the first skill that an open skill panel offers and confirms it.</summary>
        public static PassiveData ChooseSkill(SkillPanelBase panel)
        {
            UIPassiveItem item = panel.ItemArr[0];
            Lobby.Click(item);
            Lobby.Click(panel.SkillConfirmPanel.NormalGetBtn);
            return item.Dt;
        }

        /// <summary>Holds the move joystick and drags it each frame by the world move that step asks, until done. The camera looks along +x: up on the screen is +x, left is +z; 32 pixels of drag move one unit.</summary>
        public static void Drag(Func<Vector3> step, Func<bool> done, int maxFrames)
        {
            NORRIVIK_JoyStick stick = PlayerButtonEventReg.instance.playerMoveJS;
            PointerEventData touch = new PointerEventData { position = new Vector2(300f, 300f) };
            stick.OnPointerDown(touch);
            stick.OnBeginDrag(touch);
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                Vector3 move = step();
                touch = new PointerEventData { position = touch.position + new Vector2(-move.z, move.x) * 32f };
                stick.OnDrag(touch);
                EngineHost.Step();
            }
            stick.OnPointerUp(touch);
        }

        /// <summary>Plays until done: revives by an ad when fallen, takes the skills offered, walks through an open door, and else keeps the nearest enemy where the inner blades circle.</summary>
        public static bool PlayUntil(Func<bool> done, int maxFrames)
        {
            int end = Time.frameCount + maxFrames;
            while (!done() && Time.frameCount < end)
            {
                if (Player == null || Player.HasDead)
                {
                    Thread.Sleep(10);
                    EngineHost.Step();
                    Button revive = UI.RevivePanel.AdBtn.GetComponent<Button>();
                    if (UI.RevivePanel.gameObject.activeSelf && revive != null)
                    {
                        Lobby.Click(revive);
                    }
                }
                else if (UI.SkillPanel2.gameObject.activeSelf || UI.SkillPanel.gameObject.activeSelf)
                {
                    ChooseSkill(UI.SkillPanel2.gameObject.activeSelf ? (SkillPanelBase)UI.SkillPanel2 : UI.SkillPanel);
                }
                else if (Mission.Door.Open && State == GameModeBase.ModeState.MissionStart)
                {
                    MissionManager mission = Mission;
                    Drag(() => Toward(mission.Door.transform.position - Player.transform.position, 0f), () => done() || GameModeManager.Instance.CurMission != mission, 300);
                }
                else
                {
                    Drag(() => Toward(Nearest(), 2.5f), () => done() || UI.SkillPanel.gameObject.activeSelf || UI.SkillPanel2.gameObject.activeSelf || Mission.Door.Open, 60);
                }
            }
            return done();
        }

        private static Vector3 Nearest()
        {
            Vector3 best = Vector3.zero;
            foreach (CharacterBaseCtrl enemy in Enemies())
            {
                Vector3 d = enemy.transform.position - Player.transform.position;
                d.y = 0f;
                if (best == Vector3.zero || d.magnitude < best.magnitude)
                {
                    best = d;
                }
            }
            return best;
        }

        /// <summary>A step of at most 0.15 toward the point at offset, stopping keep short of it.</summary>
        public static Vector3 Toward(Vector3 offset, float keep)
        {
            offset.y = 0f;
            return offset == Vector3.zero ? Vector3.zero : offset.normalized * Mathf.Clamp(offset.magnitude - keep, -0.15f, 0.15f);
        }
    }
}
