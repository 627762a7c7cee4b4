/*
 * OnUpdate sets the renderer colour by lerping the hue between StartColorH and EndColorH on a
 * 0–255 scale, with fixed saturation and full brightness.
 */
using UnityEngine;

public class FxProperty : MonoBehaviour
{
    public Renderer Renderer;
    public float StartColorH;
    public float EndColorH;
    float _curColorH;

    public void OnUpdate(float percent)
    {
        _curColorH = Mathf.Lerp(StartColorH, EndColorH, percent);
        Renderer.material.color = Color.HSVToRGB(_curColorH / 255.0f, 152 / 255.0f, 255 / 255.0f);
    }
}
