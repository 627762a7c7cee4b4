/*
 * Component for a skill aiming indicator. OnDisable calls SetShowColor(false), which walks
 * needChangeColorImageList and skips null entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillAimShow : MonoBehaviour
{
    public PlayerCtrl fromPC;

    private bool _isTrigger = false;
    public List<Transform> needChangeColorImageList;

    public System.Action<Vector3> onTriggerCollis;


    public void SetShowColor(bool inCancel)
    {
        // needChangeColorImageList must be assigned, since its Count is read without a null check.
        for (int i = 0; i < needChangeColorImageList.Count; i++)
        {
            if (needChangeColorImageList[i] != null)
            {

            }
        }
    }

    void OnDisable()
    {
        SetShowColor(false);
    }

}
