/*
 * Clips child particle systems to a UI rectangle. At Start it collects the material of every
 * ParticleSystemRenderer below this object, then writes the mask's world-space bounds into each of
 * them. It writes them again whenever the linked scroll view moves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParticleMask : MonoBehaviour
{
    [SerializeField]
    List<Material> materials = new List<Material>();
    public RectTransform maskRect;
    public ScrollRect scrollRect;

    protected void Start()
    {
        if (scrollRect)
        {
            scrollRect.onValueChanged.AddListener((Vector2 e) =>
            {
                setClip();
            });
        }
        var renderers = GetComponentsInChildren<ParticleSystemRenderer>();
        foreach (var render in renderers)
        {
            if (render != null && render.material != null)
            {
                // Reading render.material returns this renderer's own material instance, so the
                // clip values set later affect only these particles.
                materials.Add(render.material);
            }
        }
        setClip();
    }

    void setClip()
    {
        if (maskRect == null)
        {
            return;
        }

        var corners = new Vector3[4];
        maskRect.GetWorldCorners(corners);

        var clipRect = new Vector4(corners[0].x, corners[0].y, corners[2].x, corners[2].y);

        for (var i = 0; i < materials.Count; i++)
        {
            materials[i].SetVector("_ClipRect", clipRect);
            materials[i].SetFloat("_UseClipRect",1);
        }
    }
}
