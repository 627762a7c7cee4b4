// Stand-in for the GCenter network library: one offline room, this player its master and owner of every object, its custom properties held in memory; leaving it returns to the scene its game was loaded from.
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
        private static string _startScene;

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

        // Leaving tells every object (OnLeftRoom) and goes back to the scene that the room's game was loaded from.
        public static void LeaveRoom()
        {
            _room = null;
            foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
            {
                go.SendMessage("OnLeftRoom", null, SendMessageOptions.DontRequireReceiver);
            }
            if (_startScene != null)
            {
                SceneManager.LoadScene(_startScene);
                _startScene = null;
            }
        }

        public static IEnumerator LoadLevel(string sceneName)
        {
            _startScene = SceneManager.GetActiveScene().name;
            yield return SceneManager.LoadSceneAsync(sceneName);
        }

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
        {
            return Object.Instantiate(Resources.Load<GameObject>(prefabName), position, rotation);
        }
    }
}
