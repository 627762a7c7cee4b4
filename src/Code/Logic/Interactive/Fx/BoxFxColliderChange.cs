/*
 * Resets a box collider on enable; after Delay seconds it eases the size toward EndSize and sets
 * the centre's z to half the size's z, so the box grows forward from local z = 0.
 */
using UnityEngine;

public class BoxFxColliderChange : MonoBehaviour
{
    public Vector3 InitCenter;
    public Vector3 InitSize;
    public Vector3 EndSize;
    public float ColliderChange;
    public BoxCollider BoxCollider;
    public float Delay;
    private float _time;

    private void OnEnable()
    {
        BoxCollider.center = InitCenter;
        BoxCollider.size = InitSize;
        _time = 0f;
    }

    private void Update()
    {
        _time += Time.deltaTime;
        if (_time >= Delay)
        {
            BoxCollider.size = Vector3.Lerp(BoxCollider.size, EndSize, Time.deltaTime * ColliderChange);
            Vector3 center = BoxCollider.center;
            center.z = BoxCollider.size.z / 2;
            BoxCollider.center = center;
        }
    }
}
