/*
 * Finds the nearest living enemy around a controller and turns a transform to face it. Start
 * subscribes SearchImmediatly to event 101 on fromPC.Notify, so fromPC must be set before Start
 * runs. The handler calls GetTarget, then either aims direction_T at the target on the horizontal
 * plane or copies the controller's own rotation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 搜索目标系统
/// </summary>
public class SearchSystem : MonoBehaviour
{
    bool needSearch = false;
    public PlayerCtrl fromPC;
    public Transform direction_T;//需要被改变朝向的
    private List<PlayerCtrl> aroundPlayers = new List<PlayerCtrl>();

    [HideInInspector]
    public Transform temp_T = null;

    void Start()
    {
        fromPC.Notify.add<float>(101, SearchImmediatly);
    }

    private void SearchImmediatly(float dis)
    {
        temp_T = GetTarget(dis);
        if (temp_T != null)
        {
            fromPC.MoveComponent.ResetLastDir();
            Vector3 tempV3 = temp_T.position;
            // Flattening the height makes LookAt rotate around the vertical axis only.
            tempV3.y = direction_T.position.y;
            direction_T.LookAt(tempV3);
        }
        else
        {
            // With no target, direction_T is reset to the controller's rotation, but only when the
            // Animator does not equal null.
            if (!fromPC.Animator.Equals(null))
            {
                direction_T.rotation = fromPC.SelfTrans.rotation;
            }
        }
    }

    int frameCounter = 0;

    /// <summary>
    /// 给出最近目标  获取玩家
    /// </summary>
    public Transform GetTarget(float dis)
    {
        Transform tempTarget = null;
        // The range is capped at 12 and compared as a squared distance: a request of 20 becomes
        // 12, so the limit is 144.
        dis = Mathf.Min(dis, 12);//最远12格

        float tempDis = dis * dis;
        int playerNum = RoomDataManager.instance.GetAllPlayerData().Count;
        for (int i = 0; i < playerNum; i++)
        {
            if (RoomDataManager.instance.GetAllPlayerData()[i] != null)
            {
                CharacterBaseCtrl item = RoomDataManager.instance.GetAllPlayerData()[i].BaseCtrl;
                // Side is compared with the local player's side, while the distance is measured
                // from fromPC. A candidate also needs health above 0 and playerStateNum[4] equal
                // to 0.
                if (item != null && item != PlayerCtrl.LocalPlayerInstance && item.Health > 0 && item.playerStateNum[4] == 0 && PlayerCtrl.LocalPlayerInstance.SideID != item.SideID)
                {
                    Vector3 v3 = this.fromPC.transform.position - item.transform.position;
                    v3.y = 0;
                    float keepTempDis = Vector3.SqrMagnitude(v3);
                    if (keepTempDis < tempDis)
                    {
                        tempDis = keepTempDis;
                        tempTarget = item.transform;
                    }
                }
            }
        }

        return tempTarget;
    }

    /// <summary>
    /// Reassigns the references used by later events; the subscription made in Start stays on the
    /// fromPC that was set at that time.
    /// </summary>
    public void BeginSearch(PlayerCtrl from, Transform dir_t)
    {
        fromPC = from;
        direction_T = dir_t;
        needSearch = true;
    }

}
