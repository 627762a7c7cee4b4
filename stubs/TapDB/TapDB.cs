// Stand-in for the TapDB analytics SDK: the reports are written to the log instead of sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TapDBInternal
{
    public static class TapDB
    {
        public static void onStart(string appId, string channel, string version)
        {
            Debug.Log("TapDB start " + appId + " " + channel + " " + version);
        }

        public static void onEvent(string eventName, Dictionary<string, object> properties)
        {
            Debug.Log("TapDB event " + eventName + " " + string.Join(",", properties.Select(p => p.Key + "=" + p.Value)));
        }

        public static void setUser(string userId)
        {
            Debug.Log("TapDB user " + userId);
        }

        public static void setLevel(int level)
        {
            Debug.Log("TapDB level " + level);
        }

        public static void onStop()
        {
            Debug.Log("TapDB stop");
        }

        public static void onResume()
        {
            Debug.Log("TapDB resume");
        }
    }
}
