// The tutorial's editor-built parts: the tutorial map's guide sub-missions in order (walk to a point, meet an enemy, two waves, the boss) with their points, and the fight UI's guide panel (its tip box and hand, hidden until a guide step shows them).
using Framework;
using UnityEngine;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// Does nothing unless the map name is exactly "Level_Guide"; otherwise it builds five
        /// steps and replaces missions.Missions with them in step order. BuildMap calls it after
        /// AddModeMapParts, so on this map its list is the one that stays.
        /// </summary>
        private static void AddGuideMapParts(string map, MissionManager missions)
        {
            if (map != "Level_Guide")
            {
                return;
            }
            // The walk target sits at x 8 and the meet target at x 14, with the meet's one spawn
            // point further along at x 22.
            SubMission_GuideMove move = GuideStep<SubMission_GuideMove>(missions, 1, 1048);
            move.Destination.position = new Vector3(8f, 0f, 0f);
            SubMission_GuideMoveKillEnemy meet = GuideStep<SubMission_GuideMoveKillEnemy>(missions, 2, 1049);
            meet.Destination.position = new Vector3(14f, 0f, 0f);
            meet.SpawnPoints = new[] { Point(meet.transform, new Vector3(22f, 0f, 0f)) };
            meet.MonsterId = 1;
            meet.MonsterHp = 30;
            // Steps 3 to 5 get fixed totals of 90, 90 and 300 hp from monster ids 1, 2 and 3; the
            // last is a SubMission_GuideFinish.
            SubMission_GuideSpawn wave2 = Wave<SubMission_GuideSpawn>(missions, 3, 90, 1);
            SubMission_GuideSpawn wave3 = Wave<SubMission_GuideSpawn>(missions, 4, 90, 2);
            SubMission_GuideFinish boss = Wave<SubMission_GuideFinish>(missions, 5, 300, 3);
            missions.Missions = new SubMission[] { move, meet, wave2, wave3, boss };
        }

        /// <summary>
        /// Names the object after its step, e.g. step 3 becomes "Mission3", under the manager's
        /// transform.
        /// </summary>
        private static T GuideStep<T>(MissionManager missions, int step, int languageId) where T : SubMission_GuideBase
        {
            T mission = EngineHost.CreatePlaceholder<T>("Mission" + step, missions.transform);
            mission.GuideStep = step;
            mission.LanguageId = languageId;
            return mission;
        }

        /// <summary>
        /// Waves pass language id 0, turn random hp off, set SpawnRangeTime to (1, 2) with one
        /// region id, and share two points at x 24, z 6 and -6.
        /// </summary>
        private static T Wave<T>(MissionManager missions, int step, int totalHp, int monsterId) where T : SubMission_GuideBase
        {
            T wave = GuideStep<T>(missions, step, 0);
            wave.RandomHp = false;
            wave.TotalHp = totalHp;
            wave.RegionIds = new[] { new RegionId { MonsterId = monsterId } };
            wave.SpawnRangeTime = new Vector2(1f, 2f);
            wave.SpawnPoints = new[] { Point(wave.transform, new Vector3(24f, 0f, 6f)), Point(wave.transform, new Vector3(24f, 0f, -6f)) };
            return wave;
        }

        private static Transform Point(Transform parent, Vector3 position)
        {
            Transform point = new GameObject("SpawnPoint").transform;
            point.SetParent(parent, false);
            // Set after parenting with worldPositionStays false, so the value is a world position
            // whatever the parent's transform is.
            point.position = position;
            return point;
        }

        /// <summary>
        /// Both texts go under a new inactive "Tips" object and the hand is hidden, so neither
        /// shows until something activates them; then the guide window is switched on.
        /// </summary>
        private static void AddFightGuideParts(WndGuide guide)
        {
            GameObject tips = new GameObject("Tips");
            tips.SetActive(false);
            tips.transform.SetParent(guide.transform, false);
            guide.TitleTxt.transform.SetParent(tips.transform, false);
            guide.TipsTxt.transform.SetParent(tips.transform, false);
            guide.TipsTxt.gameObject.AddComponent<ActivateOnEnable>();
            guide.Hand.gameObject.SetActive(false);
            guide.gameObject.SetActive(true);
        }
    }
}
