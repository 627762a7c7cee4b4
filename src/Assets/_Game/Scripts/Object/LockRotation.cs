/*
 * Each frame it can force the local or world rotation to EulerAngle and copy BipTrans's world
 * position onto this object.
 */
using UnityEngine;

public class LockRotation : MonoBehaviour
{
    public Transform BipTrans;
    public bool Local;
    public bool FollowPos;
    public bool FollowRotate;
    public Vector3 EulerAngle;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (FollowRotate)
        {
            // With Local set, the angle is relative to the parent; otherwise it is a world
            // rotation.
            if (Local)
                transform.localRotation =
                    EulerAngle == Vector3.zero ? Quaternion.identity : Quaternion.Euler(EulerAngle);
            else
                transform.rotation = EulerAngle == Vector3.zero ? Quaternion.identity : Quaternion.Euler(EulerAngle);
        }

        if (FollowPos && BipTrans != null)
            transform.position = BipTrans.transform.position;
    }
}
