using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 事件射线检测不绘制任何内容.
/// </summary>
public class NoDrawingRayCast : Graphic
{
    /// <summary>
    /// Never marking dirty means no canvas rebuild is queued, yet raycasts still hit.
    /// </summary>
    public override void SetMaterialDirty() { return; }
    public override void SetVerticesDirty() { return; }

    /// <summary>
    /// Probably the most efficient mesh you can create :p
    /// </summary>
    protected override void OnFillVBO(List<UIVertex> vbo)
    {
        vbo.Clear();
    }
}
