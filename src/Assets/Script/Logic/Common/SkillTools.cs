/*
 * Static helpers for skill targeting. Each picker takes its candidates from RoomDataManager by the
 * attacker's team, owner and target type. It drops null or dead units, and most pickers also drop
 * units whose screen point lies outside the Canvas2D rect. The survivors are compared by XZ
 * distance, health, health ratio or a random draw. Distances are compared squared, so each radius
 * is squared once. Other helpers cover flat XZ math, target-type matching, placing effects at a
 * collider's top, and pulling a flash destination back off blocked ground.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using ACTBATTLE;

#region 通用技能工具
/// <summary>
/// 技能工具类
/// 技能相关通用方法
/// </summary>
public class SkillTools
{
    #region 基础方法
    #region 数值不能接触0
    /// <summary>
    /// Only values within ±float.Epsilon, the smallest positive float, become 0. Any larger
    /// magnitude, such as 1e-30, is returned unchanged.
    /// </summary>
    public static float CompareZero(float result)
    {
        if (result >= -float.Epsilon && result <= float.Epsilon)
            return 0;
        return result;
    }
    #endregion
    #region XZ轴平铺距离的平方
    /// <summary> 两点XZ轴平铺距离的平方</summary>
    public static float XZSqrMagnitude(Vector3 a, Vector3 b)
    {
        // The y difference is ignored, so points at different heights but the same x and z give 0.
        float disX = b.x - a.x;
        float disZ = b.z - a.z;
        return disX * disX + disZ * disZ;
    }
    #endregion

    #region XZ轴平铺距离
    /// <summary> 两点XZ轴平铺距离</summary>
    public static float XZMagnitude(Vector3 a, Vector3 b)
    {
        float disX = b.x - a.x;
        float disZ = b.z - a.z;
        return Mathf.Sqrt(disX * disX + disZ * disZ);
    }
    #endregion

    #region XZ轴平铺方向
    /// <summary> 两点XZ轴平铺方向</summary>
    public static Vector3 XZDir(Vector3 start, Vector3 end)
    {
        // The result is not normalized; its length equals XZMagnitude of the same two points.
        Vector3 dir = end - start;
        dir.y = 0;
        return dir;
    }
    #endregion
    #endregion

    #region 获取目标
    #region 通过技能目标找目标的方法
    /// <summary>通过技能目标找目标的方法</summary>
    /// <param name="atker">攻击者(注意这里是不一定是当前的攻击者)</param>
    /// <param name="skillTargetEnum">目标类型</param>
    /// <param name="type">查找敌人类型</param>
    /// <returns>查找得到的目标</returns>
    public static CharacterBaseCtrl GetTargetBySeachType(CharacterBaseCtrl atker, RuneSkillData.SearchEnemyType type, SkillTargetEnum skillTargetEnum, bool isRobot, float dis, bool checkCollider = false, bool ignoreRepeat = false)
    {
        // Dispatches on the search type. The distance pickers use dis as their maximum radius
        // around the attacker.
        CharacterBaseCtrl target = null;
        switch (type)
        {
            case RuneSkillData.SearchEnemyType.MinDis:
                target = GetSkillTarget_MinDis(atker, skillTargetEnum, ignoreRepeat, dis, checkCollider);
                break;
            case RuneSkillData.SearchEnemyType.MaxDis:
                target = GetSkillTarget_MaxDis(atker, skillTargetEnum, ignoreRepeat, dis, checkCollider);
                break;
            case RuneSkillData.SearchEnemyType.MinHp:
                // The health and random pickers are centred on atker.SelfTrans.position and use
                // dis as the radius.
                target = GetSkillTarget_MinHp(atker, atker.SelfTrans.position, skillTargetEnum, ignoreRepeat, dis);
                break;
            case RuneSkillData.SearchEnemyType.MaxHp:
                target = GetSkillTarget_MaxHp(atker, atker.SelfTrans.position, skillTargetEnum, ignoreRepeat, dis);
                break;
            case RuneSkillData.SearchEnemyType.Random:
                target = GetSkillTarget_Random(atker, atker.SelfTrans.position, skillTargetEnum, ignoreRepeat, dis);
                break;
            case RuneSkillData.SearchEnemyType.MinHpPercent:
                // checkCollider is passed on as MinHpPercent's removeMaxHealth argument, whereas
                // the distance pickers use it as a line-of-sight switch.
                target = GetSkillTarget_MinHpPercent(atker, atker.SelfTrans.position, skillTargetEnum, ignoreRepeat, dis, checkCollider);
                break;
        }
        // A search type without a case leaves target null.
        return target;
    }
    #endregion

    #region 修改特效位置
    /// <summary>
    /// 修改特效位置
    /// </summary>
    /// <param name="fx">Fx.</param>
    /// <param name="worldPos">World position.</param>
    /// <param name="isAtGround">Is at ground.</param>
    public static Vector3 GetFxPos(GameObject fx, Vector3 worldPos, bool isAtGround)
    {
        // The offset is subtracted from the collider's top: 0.4 for ground effects and 0.2
        // otherwise.
        float offset = isAtGround ? -0.4f : -0.2f;
        // Each branch replaces worldPos.y with the collider's top in local y scaled by
        // localScale.y; the incoming y is not added. Colliders of other types leave y as it was.
        if (fx.GetComponent<Collider>() is BoxCollider)
        {
            BoxCollider collider = fx.GetComponent<BoxCollider>();
            // Example: a box with center.y 0.5, size.y 1 and localScale.y 2, on the ground, gives
            // −0.4 + (0.5 + 0.5) × 2 = 1.6.
            worldPos.y = offset + (collider.center.y + collider.size.y * 0.5f) * fx.transform.localScale.y;
        }
        else if (fx.GetComponent<Collider>() is SphereCollider)
        {
            SphereCollider collider = fx.GetComponent<SphereCollider>();
            worldPos.y = offset + (collider.radius + collider.center.y) * fx.transform.localScale.y;
        }
        else if (fx.GetComponent<Collider>() is CapsuleCollider)
        {
            CapsuleCollider collider = fx.GetComponent<CapsuleCollider>();
            worldPos.y = offset + (collider.height * 0.5f + collider.center.y) * fx.transform.localScale.y;
        }
        // Whatever the branch, y ends at no less than 0.6, so a result of 0.3 becomes 0.6.
        worldPos.y = Mathf.Max(0.6f, worldPos.y);
        return worldPos;
    }
    #endregion

    #region 除name的参数之外找目标
    /// <summary>
    /// 除name的参数之外找目标
    /// </summary>
    /// <param name="atker">攻击者(注意这里是不一定是当前的攻击者)</param>
    /// <param name="removePlayers">排除参数</param>
    /// <param name="dis">距离</param>
    /// <returns>查找得到的目标</returns>
    public static CharacterBaseCtrl GetSkillTarget_RemoveSomedies(Vector3 atkPos, CharacterBaseCtrl atker, SkillTargetEnum targetType, CharacterBaseCtrl[] removePlayers = null, float dis = 7)
    {
        // Candidates are fetched with ignoreRepeat set to true. A null or empty list returns null
        // straight away.
        List<PlayerPrivateData> playerList = RoomDataManager.instance.GetPlayersBySkillTarget(atker.ppData.TeamID, atker.OwnerID, targetType, true);
        if (playerList == null || playerList.Count == 0)
            return null;

        // Excluded units are matched by their ppData entry; null entries in removePlayers are
        // skipped.
        if (removePlayers != null)
        {
            for (int i = 0, cnt = removePlayers.Length; i < cnt; ++i)
            {
                if (null != removePlayers[i])
                {
                    playerList.Remove(removePlayers[i].ppData);
                }
            }
        }

        int playerCount = playerList.Count;
        // With the default dis of 7, the limit is 49, compared against squared XZ distances.
        float maxDistance = dis * dis;
        CharacterBaseCtrl target = null;
        for (int i = 0; i < playerCount; i++)
        {
            CharacterBaseCtrl item = playerList[i].BaseCtrl;
            // Units that are null, dead, or have a nonzero ST_STONE state count are never chosen.
            if (item == null || item.HasDead || item.playerStateNum[(int)PlayerState.ST_STONE] > 0)
                continue;

            #region 跳出屏幕的人不作为目标
            Vector3 screenPos = Camera.main.WorldToScreenPoint(item.SelfTrans.position);
            // A unit is considered only if its screen point falls inside the Canvas2D rect.
            if (RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, screenPos))
            #endregion
            {
                Vector3 targetPos = item.transform.position;
                float tempDis = Vector2.SqrMagnitude(new Vector2(targetPos.x, targetPos.z) - new Vector2(atkPos.x, atkPos.z));
                // Requiring strictly less than the current best means that the nearest unit wins
                // and that, on a tie, the earlier unit in the list is kept.
                if (maxDistance > tempDis)
                {
                    target = playerList[i].BaseCtrl;
                    maxDistance = tempDis;
                }
            }
        }
        return target;
    }
    #endregion

    #region 得到最小距离的目标
    /// <summary>
    /// 得到最小距离的目标
    /// </summary>
    /// <param name="atker">谁释放</param>
    /// <returns>距离最近的目标</returns>
    public static CharacterBaseCtrl GetSkillTarget_MinDis(CharacterBaseCtrl atker, SkillTargetEnum targetType, bool ignoreRepeat = true, float minDis = 200, bool checkCollider = false)
    {
        List<PlayerPrivateData> playerList = RoomDataManager.instance.GetPlayersBySkillTarget(atker.ppData.TeamID, atker.OwnerID, targetType, ignoreRepeat);
        int playerCount = playerList.Count;
        // The default of 200 becomes 40000, compared against squared XZ distances.
        minDis = minDis * minDis;
        CharacterBaseCtrl target = null;
        for (int i = 0; i < playerCount; i++)
        {
            CharacterBaseCtrl item = playerList[i].BaseCtrl;
            if (item == null || item.HasDead || item.playerStateNum[(int)PlayerState.ST_STONE] > 0)
                continue;

            #region 跳出屏幕的人不作为目标
            Vector3 screenPos = Camera.main.WorldToScreenPoint(item.SelfTrans.position);
            if (RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, screenPos))
            #endregion
            {
                Vector3 targetPos = item.SelfTrans.position;
                float dis = Vector2.SqrMagnitude(new Vector2(targetPos.x, targetPos.z) - new Vector2(atker.transform.position.x, atker.transform.position.z));
                if (minDis > dis)
                {
                    if (checkCollider)
                    {
                        // With checkCollider set, a candidate counts only if no MASK_FIGHT3D
                        // collider lies on the line between the attacker and the target. A blocked
                        // candidate leaves minDis unchanged, so a farther unblocked unit can still
                        // win.
                        if (!Physics.Linecast(atker.transform.position, targetPos, (int)LayerMaskData.MASK_FIGHT3D))
                        {
                            target = playerList[i].BaseCtrl;
                            minDis = dis;
                        }
                    }
                    else
                    {
                        target = playerList[i].BaseCtrl;
                        minDis = dis;
                    }
                }
            }
        }
        return target;
    }
    #endregion

    #region 得到最大距离的目标
    /// <summary>
    /// 得到最大距离的目标
    /// </summary>
    /// <param name="atker">谁释放</param>
    /// <returns>距离最大的目标</returns>
    public static CharacterBaseCtrl GetSkillTarget_MaxDis(CharacterBaseCtrl atker, SkillTargetEnum targetType, bool ignoreRepeat = true, float maxDis = 200, bool checkCollider = false)
    {
        List<PlayerPrivateData> playerList = RoomDataManager.instance.GetPlayersBySkillTarget(atker.ppData.TeamID, atker.OwnerID, targetType, ignoreRepeat);
        // The best distance starts at 0 and the comparison is strictly greater, so a unit at
        // exactly the attacker's XZ position is never picked.
        float dis = 0;
        int playerCount = playerList.Count;
        maxDis = maxDis * maxDis;
        CharacterBaseCtrl target = null;
        for (int i = 0; i < playerCount; i++)
        {
            CharacterBaseCtrl item = playerList[i].BaseCtrl;
            if (item == null || item.HasDead || item.playerStateNum[(int)PlayerState.ST_STONE] > 0)
                continue;

            #region 跳出屏幕的人不作为目标
            Vector3 screenPos = Camera.main.WorldToScreenPoint(item.SelfTrans.position);
            if (RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, screenPos))
            #endregion
            {
                Vector3 targetPos = item.transform.position;
                float tdis = Vector2.SqrMagnitude(new Vector2(targetPos.x, targetPos.z) - new Vector2(atker.transform.position.x, atker.transform.position.z));
                // Example: with maxDis 10 the limit is 100; among squared distances 25, 81 and
                // 144, 144 is out of range and 81 wins. The upper bound is inclusive.
                if (tdis > dis && tdis <= maxDis)
                {
                    if (checkCollider)
                    {
                        if (!Physics.Linecast(atker.transform.position, targetPos, (int)LayerMaskData.MASK_FIGHT3D))
                        {
                            target = playerList[i].BaseCtrl;
                            dis = tdis;
                        }
                    }
                    else
                    {
                        target = playerList[i].BaseCtrl;
                        dis = tdis;
                    }
                }
            }
        }
        return target;
    }

    #endregion

    #region 获取范围内的目标
    /// <summary>获取范围内的目标</summary>
    /// <param name="atker">攻击者</param>
    /// <param name="pos">中心点</param>
    /// <param name="targetType">目标类型</param>
    /// <returns>范围内的目标</returns>
    public static CharacterBaseCtrl[] GetSkillTargets(CharacterBaseCtrl atker, Vector3 pos, SkillTargetEnum targetType, float range, bool checkScreen = false)
    {
        // Unlike the single-target pickers, this collects every unit in range, keeps stone-state
        // units, and applies the screen test only when checkScreen is set.
        List<PlayerPrivateData> playerList = RoomDataManager.instance.GetPlayersBySkillTarget(atker.ppData.TeamID, atker.OwnerID, targetType, true);
        int playerCount = playerList.Count;
        List<CharacterBaseCtrl> targets = new List<CharacterBaseCtrl>();
        for (int i = 0; i < playerCount; i++)
        {
            CharacterBaseCtrl item = playerList[i].BaseCtrl;
            if (item == null || item.HasDead)
                continue;
            if (checkScreen)
            {
                #region 跳出屏幕的人不作为目标
                Vector3 screenPos = Camera.main.WorldToScreenPoint(item.SelfTrans.position);
                if (!RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, screenPos))
                    continue;
                #endregion
            }
            // Units exactly at range are included.
            if (Vector2.SqrMagnitude(new Vector2(pos.x, pos.z) - new Vector2(item.transform.position.x, item.transform.position.z)) <= range * range)
            {
                targets.Add(item);
            }
        }
        // When nothing matches, an empty array is returned rather than null.
        return targets.ToArray();
    }
    #endregion

    #region 得到血量最少的目标
    /// <summary>
    /// 得到血量最少的目标
    /// </summary>
    /// <param name="atker">谁释放</param>
    /// <param name="pos">谁释放</param>
    /// <returns>血量最少的目标</returns>
    public static CharacterBaseCtrl GetSkillTarget_MinHp(CharacterBaseCtrl atker, Vector3 pos, SkillTargetEnum targetType, bool ignoreRepeat, float range)
    {
        List<PlayerPrivateData> playerList = RoomDataManager.instance.GetPlayersBySkillTarget(atker.ppData.TeamID, atker.OwnerID, targetType, ignoreRepeat);
        int playerCount = playerList.Count;
        // Health starts at a high sentinel, so a unit whose Health is 99999999 or more cannot win.
        int minHp = 99999999;
        CharacterBaseCtrl target = null;
        for (int i = 0; i < playerCount; i++)
        {
            CharacterBaseCtrl item = playerList[i].BaseCtrl;
            if (item == null || item.HasDead)
                continue;
            #region 跳出屏幕的人不作为目标
            Vector3 screenPos = Camera.main.WorldToScreenPoint(item.SelfTrans.position);
            if (!RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, screenPos))
                continue;
            #endregion
            if (Vector2.SqrMagnitude(new Vector2(pos.x, pos.z) - new Vector2(item.transform.position.x, item.transform.position.z)) <= range * range)
            {
                // The comparison is strictly less, so on equal health the earlier unit in the list
                // stays chosen.
                if (item.Health < minHp)
                {
                    target = item;
                    minHp = item.Health;
                }
            }
        }
        return target;
    }

    /// <summary>
    /// 得到血量百分比最少的目标(注意执行前可以处理一次对比数据)
    /// </summary>
    /// <param name="atker">谁释放</param>
    /// <param name="pos">谁释放</param>
    /// <returns>血量百分比最少的目标</returns>
    public static CharacterBaseCtrl GetSkillTarget_MinHpPercent(CharacterBaseCtrl atker, Vector3 pos, SkillTargetEnum targetType, bool ignoreRepeat, float range, bool removeMaxHealth)
    {
        List<PlayerPrivateData> playerList = RoomDataManager.instance.GetPlayersBySkillTarget(atker.ppData.TeamID, atker.OwnerID, targetType, ignoreRepeat);
        int playerCount = playerList.Count;
        // The ratio must fall strictly below 1 to replace this starting value, so a unit at full
        // health never wins.
        float minHpPercent = 1f;
        CharacterBaseCtrl target = null;
        for (int i = 0; i < playerCount; i++)
        {
            CharacterBaseCtrl item = playerList[i].BaseCtrl;
            if (item == null || item.HasDead)
                continue;
            #region 跳出屏幕的人不作为目标
            Vector3 screenPos = Camera.main.WorldToScreenPoint(item.SelfTrans.position);
            if (!RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, screenPos))
                continue;
            #endregion
            //血量是满的则不加入待选栏
            if (removeMaxHealth && (item.Health * 1.0f) / item.MaxHealth == 1)
                continue;
            //不在攻击范围内的也不加入待选
            if (Vector2.SqrMagnitude(new Vector2(pos.x, pos.z) - new Vector2(item.transform.position.x, item.transform.position.z)) <= range * range)
            {
                // Example: Health 50 of MaxHealth 200 gives 0.25, which beats another unit at 0.5.
                if ((item.Health * 1.0f) / item.MaxHealth < minHpPercent)
                {
                    target = item;
                    minHpPercent = (item.Health * 1.0f) / item.MaxHealth;
                }
            }
        }
        return target;
    }
    #endregion

    #region 得到血量最多的目标
    /// <summary>
    /// 得到血量最多的目标
    /// </summary>
    /// <param name="atker">谁释放</param>
    /// <param name="pos">谁释放</param>
    /// <returns>血量最多的目标</returns>
    public static CharacterBaseCtrl GetSkillTarget_MaxHp(CharacterBaseCtrl atker, Vector3 pos, SkillTargetEnum targetType, bool ignoreRepeat, float range)
    {
        List<PlayerPrivateData> playerList = RoomDataManager.instance.GetPlayersBySkillTarget(atker.ppData.TeamID, atker.OwnerID, targetType, ignoreRepeat);
        int playerCount = playerList.Count;
        // The starting value of 0 with a strictly greater comparison means a unit at 0 health or
        // below is never picked.
        int hp = 0;
        CharacterBaseCtrl target = null;
        for (int i = 0; i < playerCount; i++)
        {
            CharacterBaseCtrl item = playerList[i].BaseCtrl;
            if (item == null || item.HasDead)
                continue;
            #region 跳出屏幕的人不作为目标
            Vector3 screenPos = Camera.main.WorldToScreenPoint(item.SelfTrans.position);
            if (!RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, screenPos))
                continue;
            #endregion
            if (Vector2.SqrMagnitude(new Vector2(pos.x, pos.z) - new Vector2(item.transform.position.x, item.transform.position.z)) <= range * range)
            {
                if (item.Health > hp)
                {
                    target = item;
                    hp = item.Health;
                }
            }
        }
        return target;
    }
    #endregion

    #region 得到随机目标
    /// <summary>
    /// 得到随机目标
    /// </summary>
    /// <param name="atker">谁释放</param>
    /// <returns>随机目标</returns>
    public static CharacterBaseCtrl GetSkillTarget_Random(CharacterBaseCtrl atker, Vector3 pos, SkillTargetEnum targetType, bool ignoreRepeat, float range = 999, CharacterBaseCtrl[] omit = null)
    {
        List<PlayerPrivateData> playerList = RoomDataManager.instance.GetPlayersBySkillTarget(atker.ppData.TeamID, atker.OwnerID, targetType, ignoreRepeat);
        // Omitted units are removed by their ppData entry before the candidates are scanned; null
        // entries are skipped.
        if (omit != null)
        {
            for (int i = 0, cnt = omit.Length; i < cnt; ++i)
            {
                if (null != omit[i])
                {
                    playerList.Remove(omit[i].ppData);
                }
            }
        }
        int playerCount = playerList.Count;
        List<CharacterBaseCtrl> rangeList = new List<CharacterBaseCtrl>();
        for (int i = 0; i < playerCount; i++)
        {
            CharacterBaseCtrl item = playerList[i].BaseCtrl;
            if (item == null || item.HasDead)
                continue;
            #region 跳出屏幕的人不作为目标
            Vector3 screenPos = Camera.main.WorldToScreenPoint(item.SelfTrans.position);
            if (!RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, screenPos))
                continue;
            #endregion
            if (Vector2.SqrMagnitude(new Vector2(pos.x, pos.z) - new Vector2(item.transform.position.x, item.transform.position.z)) <= range * range)
            {
                rangeList.Add(item);
            }
        }
        // One index from 0 to Count is drawn through RandomTool.Range; with no candidates in
        // range, the method returns null.
        if (rangeList.Count > 0)
        {
            return rangeList[RandomTool.Range(0, rangeList.Count)];
        }
        return null;
    }
    #endregion

    #region 是否符合目标类型
    /// <summary> 判断是否为某个类型的目标 </summary>
    public static bool IsTargetByTargetEnum(SkillTargetEnum type, string ownerId, int sideId, CharacterBaseCtrl target)
    {
		// When sideId is 0, an empty ownerId or a null target returns false before any type is
		// checked.
		if(sideId==0){
			if(string.IsNullOrEmpty (ownerId)||target==null){
				return false;
			}
		}

        // Self matches on the owner id alone. Teammate requires a different owner on the same
        // side, so it excludes the caster.
        if (type == SkillTargetEnum.Self && ownerId == target.OwnerID)
            return true;
        if (type == SkillTargetEnum.Teammate && ownerId != target.OwnerID && sideId == target.SideID)
            return true;
        // Matches any unit on the same side, the caster included.
        if (type == SkillTargetEnum.SeldAndTeammate && sideId == target.SideID)
            return true;
        if (type == SkillTargetEnum.Enemy && sideId != target.SideID)
            return true;
        if (type == SkillTargetEnum.All)
            return true;
        return false;
    }
    #endregion
    #endregion

    #region 攻击特效相关
    #region 创建特效相关
    /// <summary>
    /// 创建特效
    /// </summary>
    /// <param name="fxName">特效名字</param>
    /// <param name="trans">创建成什么trans的子物体(NULL就是没有parent)</param>
    /// <param name="pos">世界坐标位置</param>
    /// <param name="isFollow">位置是否跟随trans</param>
    /// <returns>已创建的GameObject</returns>
    public static GameObject CreateFx(string fxName, Transform trans, Vector3 pos, bool isFollow)
    {
		return new GameObject("Obj");
    }
    #endregion
    #endregion

    #region 位移相关
    /// <summary>
    /// 计算闪现点
    /// 第三个参数表示计算闪现Y轴的射线长度,太长可能会射穿地面到达底部;太短可能会打不到地面
    /// </summary>
    public static Vector3 GetFlashPoint(Vector3 startPos, Vector3 endPos)
    {
        // The direction is flattened after it is normalized, so with a vertical component it is
        // shorter than 1.
        Vector3 startToEndDir = (endPos - startPos).normalized;
        startToEndDir.y = 0;
        // A sphere of radius 0.4 is cast 30 units straight down from 30 units above the
        // destination against MASK_BUFF3D. A hit means the spot is blocked.
        if (Physics.SphereCast(new Ray(endPos + Vector3.up * 30, Vector3.down), 0.4f, 30f, (int)LayerMaskData.MASK_BUFF3D))
        {
            bool hitWall = true;
            do
            {
                // The destination steps back 0.4 toward the start until a cast misses or the point
                // is no longer ahead of the start. Example: starting at (0,0,0) with a blocked end
                // at (2,0,0), it tries 1.6, then 1.2 and so on. A zero flat direction makes the
                // dot product 0, so the loop ends after one step.
                endPos += -startToEndDir * 0.4f;
                hitWall = Physics.SphereCast(new Ray(endPos + Vector3.up * 30, Vector3.down), 0.4f, 30f, (int)(LayerMaskData.MASK_BUFF3D));
            }
            while (hitWall && Vector3.Dot(endPos - startPos, startToEndDir) > 0);
            // After stepping back, the height is reset to the start's y.
            endPos = new Vector3(endPos.x, startPos.y, endPos.z);
        }
        // An unblocked destination is returned unchanged, including its own y.
        return endPos;
    }
    #endregion
}
#endregion
