// Stand-in for the GCenter network library: one offline room, this player its master and owner of every object, its custom properties held in memory.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GCenter
{
    public class Room
    {
        public readonly Dictionary<string, string> CustomProperties = new Dictionary<string, string>();

        public int MaxPlayers
        {
            get { return 1; }
        }

        public void SetJson(string key, string json)
        {
            CustomProperties[key] = json;
        }
    }
}

namespace GCenter.Pun
{
    public enum RpcTarget
    {
        All,
    }

    public static class GCenterNetwork
    {
        private static Room _room;

        public static Room CurrentRoom
        {
            get { return _room ?? (_room = new Room()); }
        }

        public static bool InRoom
        {
            get { return _room != null; }
        }

        public static bool IsMasterClient
        {
            get { return true; }
        }

        public static bool IsMine
        {
            get { return true; }
        }

        public static void LeaveRoom()
        {
            _room = null;
        }

        public static IEnumerator LoadLevel(string sceneName)
        {
            yield return SceneManager.LoadSceneAsync(sceneName);
        }

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
        {
            return Object.Instantiate(Resources.Load<GameObject>(prefabName), position, rotation);
        }
    }
}
