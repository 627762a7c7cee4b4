/*
 * Exposes a fixed platform name and a path built from Application.dataPath in the jar:file form
 * that addresses the assets folder inside an Android APK.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

#region 资源管理
/// <summary>
/// 资源管理器
/// 用于加载引用外部资源的东西,但是不包含内存管理
/// </summary>
public class ResourceManager : MonoBehaviour
{
    #region 根据平台默认路径
    /// <summary>获取当前平台资源路径</summary>
    public static string CurrentBuildTargetStr
    {
        get
        {
            return "Android";
        }
    }

    /// <summary>路径</summary>
    public static string PathURL
    {
        get
        {
            return "jar:file://" + Application.dataPath + "!/assets/";
        }
    }
    #endregion
}
#endregion
