// The fight's mode parts as the editor saved them: the endless skill panel prefab's nine skill items, the popup that shows a skill combined from chosen ones, the endless map's wave mission, and a gold map's rows of monsters (its spawn grid file under Resources/GoldMission) and the clearing after them.
using UnityEngine;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// Resources.Load returns the prefab asset itself, so the items are added to the prefab.
        /// The loop tops skillToggleItems up to nine, e.g. with 3 it adds SkillToggleItem3 to
        /// SkillToggleItem8; with nine or more it adds none.
        /// </summary>
        private static void AddModeParts(GameModeManager manager)
        {
            NineSkillsPanel panel = Resources.Load<GameObject>("NineSkillsPanel").GetComponent<NineSkillsPanel>();
            for (int i = panel.skillToggleItems.Count; i < 9; i++)
            {
                panel.skillToggleItems.Add(EngineHost.CreatePlaceholder<SkillToggleItem>("SkillToggleItem" + i, panel.transform));
            }
            // The skill detail panel gets a HudText that hides rather than destroys itself, with a
            // 2-second AnimTime.
            HudText popup = manager.UIFightBase.SkillDetailPanel.gameObject.AddComponent<HudText>();
            popup.Destroy = HudText.DestroyType.Hide;
            popup.AnimTime = 2f;
        }

        /// <summary>
        /// Endless needs the exact name, a gold map any name containing "_Gold"; other maps keep
        /// BuildMap's empty mission list.
        /// </summary>
        private static void AddModeMapParts(string map, MissionManager missions)
        {
            if (map == Endless)
            {
                SubMission_Endless endless = EngineHost.CreatePlaceholder<SubMission_Endless>("Mission1", missions.transform);
                endless.SpawnRangeTime = new Vector2(0.5f, 1f);
                endless.MaxRange = 20f;
                endless.TotalHp = 20000;
                missions.Missions = new SubMission[] { endless };
            }
            else if (map.Contains("_Gold"))
            {
                // Moving the manager root also moves everything BuildMap put under it, the door
                // included, to z -20.
                missions.transform.position = new Vector3(0f, 0f, -20f);
                SubMission_GoldMission gold = EngineHost.CreatePlaceholder<SubMission_GoldMission>("Mission1", missions.transform);
                gold.IsGoldMission = true;
                // Each gold map needs its own TextAsset at Resources/GoldMission/<map name>.
                gold.MonsterSpawnConfig = Resources.Load<TextAsset>("GoldMission/" + map);
                gold.SpawnRangeTime = new Vector2(2f, 2f);
                gold.TotalHp = 1000;
                gold.StartAxisY = 270f;
                gold.RegionIds = new[] { new RegionId { MonsterId = 1 } };
                gold.SpawnPoints = new Transform[5];
                for (int i = 0; i < gold.SpawnPoints.Length; i++)
                {
                    gold.SpawnPoints[i] = new GameObject("SpawnPoint" + i).transform;
                    gold.SpawnPoints[i].SetParent(gold.transform, false);
                    // The five points sit at local z -8, -4, 0, 4 and 8 (i * 4 - 8), all at x 14
                    // and height 0.8.
                    gold.SpawnPoints[i].localPosition = new Vector3(14f, 0.8f, i * 4f - 8f);
                }
                SubMission_ClearAllMonster clear = EngineHost.CreatePlaceholder<SubMission_ClearAllMonster>("Mission2", missions.transform);
                clear.IsGoldMission = true;
                // The clear-all step is listed second, after the gold step.
                missions.Missions = new SubMission[] { gold, clear };
            }
        }
    }
}
