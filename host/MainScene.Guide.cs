// The main scene's editor-built parts for the tutorial and for starting a fight: the level window's chapter template (a prefab, not a shown chapter), and the loading screen that entering a room opens (it stays across scenes, so it is built once).
using UnityEngine;

namespace GameHost
{
    public static partial class Scenes
    {
        private static void AddGuideParts(WndNewMono ui)
        {
            ui.WndSelectLevelMono.charpterMono.gameObject.SetActive(false);
            if (LoadingCanvas.Instance == null)
            {
                EngineHost.CreatePlaceholder<LoadingCanvas>("LoadingCanvas");
            }
        }
    }
}
