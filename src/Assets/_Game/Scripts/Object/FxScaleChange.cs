/*
 * Scales the object from StartScale to EndScale, both multiplied by the factor given to SetConfig,
 * over ChangeTime seconds after each enable.
 */
using UnityEngine;

public class FxScaleChange : MonoBehaviour
{
    public float StartScale;
    public float EndScale;

    [HideInInspector] private Vector3 StartSize;

    [HideInInspector] private Vector3 EndSize;

    public float ChangeTime;
    private float _time;

    private void OnEnable()
    {
        // Until SetConfig has run, StartSize is zero, so the object starts at zero scale.
        transform.localScale = StartSize;
        _time = 0;
    }

    public void SetConfig(float fxScale)
    {
        StartSize = Vector3.one * fxScale * StartScale;
        EndSize = Vector3.one * fxScale * EndScale;
        transform.localScale = StartSize;
    }

    private void Update()
    {
        if (_time < ChangeTime)
        {
            _time += Time.deltaTime;
            transform.localScale = Vector3.Lerp(StartSize, EndSize, _time / ChangeTime);
        }
    }
}
