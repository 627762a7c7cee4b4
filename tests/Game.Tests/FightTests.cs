using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class FightTests
    {
        [Fact]
        public void Probe()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            GameDataManager.HandGuideLevel = 6;
            if (LoadingCanvas.Instance == null) { EngineHost.CreatePlaceholder<LoadingCanvas>("LoadingCanvas"); }
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnBattle.GetComponent<Button>().onClick.Invoke();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 150; i++)
            {
                if (GameModeManager.Instance != null && GameModeManager.Instance.GameMode != null && GameModeManager.Instance.GameMode.ModeState1 == GameModeBase.ModeState.MissionStart && !(GameModeManager.Instance.CurMission.Door && GameModeManager.Instance.CurMission.Door.Open))
                {
                    NORRIVIK_JoyStick js = PlayerButtonEventReg.instance.playerMoveJS;
                    Vector2 pos = new Vector2(300f, 300f);
                    js.OnPointerDown(new UnityEngine.EventSystems.PointerEventData { position = pos });
                    js.OnBeginDrag(new UnityEngine.EventSystems.PointerEventData { position = pos });
                    for (int k = 0; k < 60; k++)
                    {
                        float a = (i * 60 + k) * 0.02f;
                        pos += new Vector2(Mathf.Cos(a), Mathf.Sin(a)) * 4f;
                        js.OnDrag(new UnityEngine.EventSystems.PointerEventData { position = pos });
                        EngineHost.Step();
                    }
                    js.OnPointerUp(new UnityEngine.EventSystems.PointerEventData { position = pos });
                }
                else
                {
                    EngineHost.Run(60);
                }
                UIFightBase ui = GameModeManager.Instance != null ? GameModeManager.Instance.UIFightBase : null;
                if (ui != null && ui.SkillPanel2.gameObject.activeSelf)
                {
                    sb.AppendLine("choose " + ui.SkillPanel2.ItemArr[0].NameTxt.text);
                    ui.SkillPanel2.ItemArr[0].GetComponent<Button>().onClick.Invoke();
                    ui.SkillPanel2.SkillConfirmPanel.NormalGetBtn.GetComponent<Button>().onClick.Invoke();
                    for (int q = 0; q < 8; q++)
                    {
                        EngineHost.Run(5);
                        foreach (SkillCollider c in UnityEngine.Object.FindObjectsOfType<SkillCollider>())
                        {
                            sb.AppendLine("   xblade " + c.name + " " + c.transform.position + " scale=" + c.transform.lossyScale + " rot=" + c.transform.eulerAngles + " active=" + c.gameObject.activeInHierarchy + " mode " + GameModeManager.Instance.GameMode.ModeState1);
                        }
                    }
                }
                if (ui != null && ui.SkillPanel.gameObject.activeSelf)
                {
                    sb.AppendLine("levelup choose " + ui.SkillPanel.ItemArr[0].NameTxt.text);
                    ui.SkillPanel.ItemArr[0].GetComponent<Button>().onClick.Invoke();
                    ui.SkillPanel.SkillConfirmPanel.NormalGetBtn.GetComponent<Button>().onClick.Invoke();
                }
                MissionManager mm = GameModeManager.Instance != null ? GameModeManager.Instance.CurMission : null;
                if (mm != null && mm.Door && mm.Door.Open && PlayerCtrl.LocalPlayerInstance.transform.position.x < 100)
                {
                    NORRIVIK_JoyStick js = PlayerButtonEventReg.instance.playerMoveJS;
                    Vector3 toDoor = mm.Door.transform.position - PlayerCtrl.LocalPlayerInstance.transform.position;
                    sb.AppendLine("walk " + toDoor);
                    Vector2 start = new Vector2(300f, 300f);
                    js.OnPointerDown(new UnityEngine.EventSystems.PointerEventData { position = start });
                    js.OnBeginDrag(new UnityEngine.EventSystems.PointerEventData { position = start });
                    for (int k = 0; k < 60 && mm.Door && PlayerCtrl.LocalPlayerInstance.transform.position.x < 100; k++)
                    {
                        start += new Vector2(-toDoor.z, toDoor.x) * (20f / toDoor.magnitude);
                        js.OnDrag(new UnityEngine.EventSystems.PointerEventData { position = start });
                        EngineHost.Step();
                    }
                    js.OnPointerUp(new UnityEngine.EventSystems.PointerEventData { position = start });
                    sb.AppendLine("after walk " + PlayerCtrl.LocalPlayerInstance.transform.position);
                }
                if (mm != null && mm.CurSubMission is SubMission_Boss)
                {
                    PlayerPrivateData target = null;
                    foreach (PlayerPrivateData e in RoomDataManager.instance.GetPlayersBySkillTarget(PlayerCtrl.LocalPlayerInstance.ppData.TeamID, PlayerCtrl.LocalPlayerInstance.OwnerID, SkillTargetEnum.Enemy))
                    {
                        target = e;
                    }
                    if (target != null)
                    {
                        NORRIVIK_JoyStick js = PlayerButtonEventReg.instance.playerMoveJS;
                        Vector3 to = target.BaseCtrl.transform.position - PlayerCtrl.LocalPlayerInstance.transform.position;
                        to.y = 0;
                        Vector2 start = new Vector2(300f, 300f);
                        js.OnPointerDown(new UnityEngine.EventSystems.PointerEventData { position = start });
                        js.OnBeginDrag(new UnityEngine.EventSystems.PointerEventData { position = start });
                        for (int k = 0; k < 20 && to.magnitude > 1.5f; k++)
                        {
                            start += new Vector2(-to.z, to.x) * (10f / to.magnitude);
                            js.OnDrag(new UnityEngine.EventSystems.PointerEventData { position = start });
                            EngineHost.Step();
                            to = target.BaseCtrl.transform.position - PlayerCtrl.LocalPlayerInstance.transform.position;
                            to.y = 0;
                        }
                        js.OnPointerUp(new UnityEngine.EventSystems.PointerEventData { position = start });
                    }
                }
                if (ui != null && ui.ResultPanel.gameObject.activeSelf)
                {
                    sb.AppendLine("result gold " + ui.ResultPanel.GoldTxt.text + " exp " + ui.ResultPanel.ExpTxt.text + " lvl " + ui.ResultPanel.LevelTxt.text + " cur " + GameDataManager.CurrentLevel + " gd " + GameDataManager.PlayerCurrencyGD);
                    ui.ResultPanel.HomeBtn.GetComponent<Button>().onClick.Invoke();
                    EngineHost.Run(120);
                    sb.AppendLine("after home scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " state " + LaunchManager.instance.gameRoomState + " gd " + GameDataManager.PlayerCurrencyGD + " initdown " + BaseMgrSingleton<MgrNewUI>.Instance.InitDown);
                    break;
                }
                MissionManager m = GameModeManager.Instance != null ? GameModeManager.Instance.CurMission : null;
                PlayerCtrl p = PlayerCtrl.LocalPlayerInstance;
                sb.AppendLine("t=" + Time.time + " mode=" + (GameModeManager.Instance != null && GameModeManager.Instance.GameMode != null ? GameModeManager.Instance.GameMode.ModeState1.ToString() : "-")
                    + " lvl=" + (m != null ? m.LevelId + " sub=" + m.SubMissionIndex + "/" + m.Missions.Length + " " + (m.CurSubMission != null ? m.CurSubMission.GetType().Name + " hp=" + m.CurSubMission.TotalHp : "") : "-")
                    + " enemies=" + (p != null ? RoomDataManager.instance.GetPlayersBySkillTarget(p.ppData.TeamID, p.OwnerID, SkillTargetEnum.Enemy).Count.ToString() : "-")
                    + " player=" + (p != null ? p.Health + " " + p.transform.position : "-")
                    + " gold=" + (WndGameConsole.Instance.mono != null ? WndGameConsole.Instance.mono.txtGold.text : "-")
                    + " door=" + (m != null && m.Door ? m.Door.Open.ToString() : "-")
                    + " exc=" + EngineHost.Exceptions.Count);
                if (p != null && i % 5 == 0)
                {
                    foreach (SkillCollider c in UnityEngine.Object.FindObjectsOfType<SkillCollider>())
                    {
                        sb.AppendLine("   blade " + c.name + " " + c.transform.position + " col=" + c.GetComponent<Collider>().enabled + " dist=" + Vector3.Distance(c.transform.position, p.transform.position));
                    }
                    foreach (PlayerPrivateData e in RoomDataManager.instance.GetPlayersBySkillTarget(p.ppData.TeamID, p.OwnerID, SkillTargetEnum.Enemy))
                    {
                        sb.AppendLine("   enemy " + e.BaseCtrl.name + " " + e.BaseCtrl.transform.position + " hp " + e.BaseCtrl.Health + " ai " + (e.BaseCtrl.AiComponent != null ? e.BaseCtrl.AiComponent.GetType().Name + " pause=" + e.BaseCtrl.AiComponent.Pause : "-"));
                    }
                }
            }
            System.IO.File.WriteAllText("/tmp/jfight/probe.txt", sb + string.Join("\n----\n", System.Linq.Enumerable.Distinct(EngineHost.Exceptions.ConvertAll(e => e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", System.Linq.Enumerable.Take(e.StackTrace.Split('\n'), 8))))));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
