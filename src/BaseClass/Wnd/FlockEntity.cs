/*
 * Set records the world offset from the target at that moment. LateUpdate reapplies it after the
 * target has moved, and target rotation is ignored.
 */
using UnityEngine;

//跟随目标移动，保持初始的相对位置
public class FlockEntity : MonoBehaviour
{
    private Transform _target;
    private Vector3 _offset;

    public void Set(Transform target)
    {
        _target = target;
        _offset = transform.position - target.position;
    }

    void LateUpdate()
    {
        if (_target != null)
        {
            transform.position = _target.position + _offset;
        }
    }
}
