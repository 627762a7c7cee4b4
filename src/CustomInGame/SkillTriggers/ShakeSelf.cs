/*
 * While shaking is on, each Update puts the object at a random point within Range of its saved
 * local position.
 */
using UnityEngine;

//开启时自身原地抖动
public class ShakeSelf : MonoBehaviour
{
    public float Range = 0.05f;

    private bool _shake;
    private Vector3 _origin;

    public void ActiveShake(bool active)
    {
        // The rest position is saved only when shaking turns on and restored only when it turns
        // off, so repeated calls don't overwrite it.
        if (active && !_shake)
        {
            _origin = transform.localPosition;
        }
        else if (!active && _shake)
        {
            transform.localPosition = _origin;
        }
        _shake = active;
    }

    void Update()
    {
        if (_shake)
        {
            transform.localPosition = _origin + Random.insideUnitSphere * Range;
        }
    }
}
