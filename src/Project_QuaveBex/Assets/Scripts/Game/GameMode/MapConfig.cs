using System.Collections.Generic;
using UnityEngine;

// This is a configure list for the whole game, a singleton game object. contains objects which can be draged in hierachy window
public class MapConfig : ScriptableObject
{
    public string Name;
    [SerializeField]
    public List<MissionConfigItem> Chapters = new List<MissionConfigItem>();

    /// <summary>
    /// Assigns a new empty list, so anything holding the old list still sees its items.
    /// </summary>
    public void Clear()
    {
        Chapters = new List<MissionConfigItem>();
    }

}

/// <summary>
/// One chapter's prefab lists: small bosses, angels, bosses, and one random pick list per mission.
/// </summary>
[System.Serializable]
public class MissionConfigItem
{
    public List<GameObject> SmallBoss = new List<GameObject>();

    public List<GameObject> Angel = new List<GameObject>();

    public List<GameObject> Boss = new List<GameObject>();

    public List<MissionRandoms> MissionList = new List<MissionRandoms>();
}

[System.Serializable]
public class MissionRandoms
{
    public List<GameObject> RandomList = new List<GameObject>();
}
