// The fight scene's console-side parts: the guide panel that the tutorial's steps write to (built in FightScene.Guide.cs).
namespace GameHost
{
    public static partial class Scenes
    {
        static partial void AddConsoleParts(GameModeManager manager)
        {
            AddFightGuideParts(manager.UIFightBase.WndGuide);
        }
    }
}
