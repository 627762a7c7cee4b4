using UnityEngine;

/// <summary>
/// Build场景的时候，挂载读表加载
/// </summary>
public class BuildSceneTool : MonoBehaviour
{
}
