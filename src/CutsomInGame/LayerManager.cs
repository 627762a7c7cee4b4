using UnityEngine;

/// <summary>
/// Layer indices. Masks use 1 &lt;&lt; LAYER_X, for example 1 &lt;&lt; 16 = 65536. The values must
/// match the project's layer settings.
/// </summary>
public class LayerManager
{
    public const int LAYER_DEFAULT = 0;
    /// <summary>
    /// 水面
    /// </summary>
    public const int LAYER_WATER = 4;
    /// <summary>
    /// 玩家武器
    /// </summary>
    public const int LAYER_WEAPON = 8;
    /// <summary>
    /// 子弹反射
    /// </summary>
    public const int LAYER_Refelct = 9;
    /// <summary>
    /// 隐形墙
    /// </summary>
    public const int LAYER_AIRWALL = 10;
    /// <summary>
    /// 草丛
    /// </summary>
    public const int LAYER_GRASS = 11;
    /// <summary>
    /// 玩家和怪物
    /// </summary>
    public const int LAYER_PLAYER_MONSTER = 12;
    /// <summary>
    /// 建筑
    /// </summary>
    public const int LAYER_BUILDING = 13;
    /// <summary>
    /// 能量器
    /// </summary>
    public const int LAYER_COLLECTOR = 14;
    /// <summary>
    /// 摄像机墙
    /// </summary>
    public const int LAYER_CAMWALL = 15;
    /// <summary>
    /// 建筑等静态对象（寻路规划）
    /// </summary>
    public const int LAYER_WALL = 16;
    /// <summary>
    /// 激活的士兵换装
    /// </summary>
    public const int LAYER_ACTIVESKIN = 17;
    /// <summary>
    /// 地面（射线检测）
    /// </summary>
    public const int LAYER_GROUND = 18;
    public const int LAYER_PLAYER_IGNOREWALL = 19;
    /// <summary>
    /// 玩家(在静态对象寻路的时候，忽略玩家，防止经常避障)
    /// </summary>
    public const int LAYER_PLAYER_ROLE = 20;
    /// <summary>
    /// 地图边界
    /// </summary>
    public const int LAYER_MAP_BORDER = 21;
}
