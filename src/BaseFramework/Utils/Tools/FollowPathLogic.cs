/*
 * Moves this object to the mouse's ground hit while the left button is held, and otherwise parks
 * it beside Follow and spins Follow so the object orbits it. Every frame each List entry eases its
 * detached transform toward a point fixed to its Parent, so the entries trail one another like a
 * chain.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class FollowPathLogic : MonoBehaviour
{
    public Transform Follow;
    public float FollowLerp = 0.1f;
    public float RotateLerp = 0.2f;
    public float RotateAngle = 720;
    public List<FollowItem> List;
    private void Start()
    {
        for (int i = 0, max = List.Count; i < max; i++)
        {
            // After detaching, position and localPosition coincide, which the lerps in Update rely
            // on.
            List[i].trans.parent = null;
        }

    }
    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
            transform.parent = null;
            RaycastHit hit;
            // Casts from the main camera through the cursor against layer 18 only, up to 999
            // units, and pins the hit point to height 0.5.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 999, 1 << 18))
            {
                Vector3 v = hit.point;
                v.y = 0.5f;
                if (v - transform.position != Vector3.zero)//如果方向变化了，即按下点变化了的时候，摄像机转正一下，给玩家看到出征方向
                {
                    Quaternion _q = Quaternion.LookRotation(v - transform.position);
                    transform.rotation = Quaternion.Lerp(transform.rotation, _q, 0.4f);
                }
                transform.position = v;
            }
        }
        else
        {
            transform.position = Follow.position;
            //转到主角相对位置  
            transform.parent = Follow;
            transform.localRotation = Quaternion.identity;
            transform.localPosition = new Vector3(-6.5f, 0f, 5.2f);
            // With RotateAngle 720, Follow turns two full circles per second and carries this
            // child around with it.
            Follow.Rotate(Vector3.up * Time.deltaTime * RotateAngle);//相机围绕主角旋转
        }

        int count = List.Count;
        for (int i = 0; i < count; i++)
        {
            var item = List[i];
            // Entries past the midpoint follow at half rate: with 10 entries, indices 6 to 9 use
            // 0.05 and 0.1, while index 5 is not above 5 and keeps the full rate.
            if (i > count * 0.5f)
            {
                item.trans.position = Vector3.Lerp(item.trans.localPosition, item.Parent.TransformPoint(item.ParentOffset), FollowLerp * 0.5f);
                item.trans.rotation = Quaternion.Lerp(item.trans.rotation, item.Parent.rotation, RotateLerp * 0.5f);
            }
            else
            {
                item.trans.position = Vector3.Lerp(item.trans.localPosition, item.Parent.TransformPoint(item.ParentOffset), FollowLerp);
                item.trans.rotation = Quaternion.Lerp(item.trans.rotation, item.Parent.rotation, RotateLerp);
            }
        }
    }

    private void GetPoint(Transform parent)
    {
        int count = parent.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform inTrans = parent.GetChild(i);

            // Collects children whose names contain "109", records their current local position as
            // the offset, and recurses only into those matches.
            if (inTrans.name.Contains("109"))
            {
                FollowItem follow = new FollowItem(inTrans, parent, inTrans.localPosition, inTrans.rotation);
                List.Add(follow);
                GetPoint(inTrans);
            }
        }
    }
}

/// <summary>
/// One chain link: the transform that moves, the transform it trails, and the offset in that
/// Parent's local space.
/// </summary>
[Serializable]
public class FollowItem
{
    public Transform trans;
    public Transform Parent;
    public Vector3 ParentOffset;
    public Quaternion Rotation;
    public FollowItem(Transform trans, Transform parent, Vector3 offset, Quaternion rotation)
    {
        this.Parent = parent;
        this.trans = trans;
        this.Rotation = rotation;
        this.ParentOffset = offset;
    }
}
