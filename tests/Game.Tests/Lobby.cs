using GameHost;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game started from the host's main scene, as a player sees it once the lobby is up.</summary>
    internal static class Lobby
    {
        public static void Start()
        {
            Scenes.Start();
            Assert.True(EngineHost.RunUntil(() => BaseMgrSingleton<MgrNewUI>.Instance.InitDown, 600));
            EngineHost.Run(60);
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>Taps a button as the event system would, then runs the frames asked.</summary>
        public static void Click(GameObject button, int frames = 0)
        {
            button.GetComponent<Button>().OnPointerClick(new PointerEventData());
            EngineHost.Run(frames);
        }

        public static void Click(Component button)
        {
            Click(button.gameObject);
        }
    }
}
