/*
 * Each enable resets the material's _Offset to zero; Update then raises it by MaxValue / FadeTime
 * per second until it reaches MaxValue.
 */
using UnityEngine;

public class MeshFade : MonoBehaviour
{
    public Renderer FadeRenderer;
    public float FadeTime = 1f;
    public float MaxValue = 3f;
    private float _value;
    private Material _mat;

    // Use this for initialization
    private void Start()
    {
        _mat = FadeRenderer.material;
    }

    private void OnEnable()
    {
        _value = 0f;
        // The first enable runs before Start, so _mat is still null then and the reset is skipped.
        if (_mat != null)
        {
            _mat.SetFloat("_Offset", _value);
        }
    }

    private void Update()
    {
        if (_value < MaxValue)
        {
            _value += MaxValue / FadeTime * Time.deltaTime;
            _mat.SetFloat("_Offset", _value);
        }
    }
}
