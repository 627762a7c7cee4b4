/*
 * Base for components that build their own mesh in Build; SetColor tints the shared material, so
 * every renderer using that material changes.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public abstract class DrawMeshBase : MonoBehaviour
{
    protected Mesh m_mesh;

    protected MeshFilter meshFilter;

    public abstract void Build();

    /// <summary>
    /// 设置颜色,暂时直接用材质颜色
    /// </summary>
    public void SetColor(Color color)
    {
        GetComponent<MeshRenderer>().sharedMaterial.color = color;
    }

}
