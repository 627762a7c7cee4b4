/*
 * Changes a sphere collider's radius each frame by ColliderChange units per second, clamped
 * between InitRaudis and EndRadius. The radius is reset to InitRaudis each time the component is
 * enabled.
 */
using UnityEngine;

public class SphereFxColliderChange : MonoBehaviour
{
    public float InitRaudis;
    public float EndRadius;
    public float ColliderChange;
    public SphereCollider SphereCollider;

    private void OnEnable()
    {
        SphereCollider.radius = InitRaudis;
    }

    private void Update()
    {
        SphereCollider.radius = Mathf.Clamp(SphereCollider.radius + ColliderChange * Time.deltaTime, InitRaudis, EndRadius);
    }
}
