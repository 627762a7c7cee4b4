/*
 * Picks a sidestep direction for a moving agent when its trigger sphere meets walls, and scales
 * skill ranges by passive skill copies. BeginMoveSearch arms the search and stores the PlayerCtrl
 * that FinalSkillRange and EndMoveSearch later read, so it must run before either of them. While
 * armed, the first wall contact casts rays toward the right and left marker points and stores the
 * chosen side in tempDirType. Later wall contacts only add to a counter. Exits subtract from it,
 * and the smart-move flag clears once no walls overlap. EndMoveSearch disarms the search and
 * resets the shared state.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class InductorManager : MonoBehaviour
{
    public Transform playerPoint_T;
    public Transform flashDistancePoint_T;
    public Transform flashTargetPoint_T;
    public Transform AiPointRight_T;
    public Transform AiPointLeft_T;
    public SphereCollider AiCollider;

    /// <summary>
    /// Gates both trigger handlers; wall contacts are ignored unless a search is armed.
    /// </summary>
    private bool moveSmart;
    /// <summary>
    /// Ray length for both side probes, measured once in Start from this object to the right
    /// marker.
    /// </summary>
    private float smartAiDistance = 1f;
    private float randomMoveTimeCounter = 2f;
    [HideInInspector] public bool inSmartMove;
    /// <summary>
    /// Number of Wall/BoundWall colliders currently overlapping the trigger sphere.
    /// </summary>
    private int triggerWallCount;
    /// <summary>
    /// 0 = none chosen, 1 = right is clear, 2 = left is clear, 3 = both sides blocked.
    /// </summary>
    private int tempDirType;
    [HideInInspector] public PlayerCtrl playerCtrl;
    private float lastPosCounter = 0f;

    private void Start()
    {
        smartAiDistance = Vector3.Distance(this.transform.position, this.AiPointRight_T.position);
    }

    /// <summary>
    /// Must be called before EndMoveSearch or FinalSkillRange, because both dereference the
    /// playerCtrl stored here. It also enables the trigger sphere so wall contacts start arriving.
    /// </summary>
    public void BeginMoveSearch(PlayerCtrl pc)
    {
        pc.isAttack = false;
        this.moveSmart = true;
        this.inSmartMove = false;
        this.AiCollider.enabled = true;
        this.playerCtrl = pc;
        randomMoveTimeCounter = 0f;
        this.triggerWallCount = 0;
        this.tempDirType = 0;
    }

    /// <summary>
    /// Counts how often the skill's id appears in the passive list and uses that count as a 1-based
    /// index into the '|' separated multiplier string. For example, with "1.1|1.2|1.3", the id
    /// appearing twice and a base range of 300, the result is 1.2 × 300 = 360, clamped to 0..600. A
    /// string with a single entry, or no matching passive, leaves the base range unchanged.
    /// </summary>
    private float FinalSkillRange(RefSkillInfo _refSkillInfo)
    {
        float range = _refSkillInfo.skillRange;
        int count = 0;
        for (int i = 0; i < playerCtrl.ppData.passiveSkillIdList.Count; i++)
        {
            if (playerCtrl.ppData.passiveSkillIdList[i] == _refSkillInfo.skillId)
            {
                count++;
            }
        }
        if (count > 0)
        {
            if (_refSkillInfo.skillLevelUpDistance != null)
            {
                var str = _refSkillInfo.skillLevelUpDistance.Split('|');
                if (str.Length > 1)
                {
                    DebugGame.Log("触发技能距离加成，加成比例为：" + str[count - 1], DebugColor.Yellow);
                    range = Mathf.Clamp(float.Parse(str[count - 1]) * range, 0f, 600f);
                }
            }
        }
        return range;
    }

    /// <summary>
    /// Disarms the search. It reads playerCtrl, so BeginMoveSearch must have run first.
    /// </summary>
    public void EndMoveSearch()
    {
        playerCtrl.isAttack = false;
        this.moveSmart = false;
        this.inSmartMove = false;
        this.triggerWallCount = 0;
        this.tempDirType = 0;
        this.randomMoveTimeCounter = 2f;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (this.moveSmart)
        {
            if (other.CompareTag("Wall") || other.CompareTag("BoundWall"))
            {
                this.triggerWallCount++;
                // Only the first overlapping wall chooses a direction; further walls entered while
                // inSmartMove is set just raise the count.
                if (!this.inSmartMove)
                {
                    List<int> dirRanList = new List<int>();
                    this.inSmartMove = true;
                    RaycastHit hit;
                    // The rays use a mask for the layer named "Wall" only, so a BoundWall-tagged
                    // collider blocks a side only if it sits on that layer.
                    if (!Physics.Raycast(this.transform.position,
                            (this.AiPointRight_T.position - this.transform.position).normalized,
                            out hit,
                            smartAiDistance,
                            1 << LayerMask.NameToLayer("Wall")))
                    {
                        dirRanList.Add(1);
                    }
                    if (!Physics.Raycast(this.transform.position,
                            (this.AiPointLeft_T.position - this.transform.position).normalized,
                            out hit,
                            smartAiDistance,
                            1 << LayerMask.NameToLayer("Wall")))
                    {
                        dirRanList.Add(2);
                    }
                    // No clear side gives 3, one clear side is taken as is, and two clear sides
                    // are picked at random.
                    switch (dirRanList.Count)
                    {
                        case 0:
                            this.tempDirType = 3;
                            break;
                        case 1:
                            this.tempDirType = dirRanList[0];
                            break;
                        case 2:
                            // The integer Random.Range excludes its upper bound, so this yields
                            // index 0 or 1.
                            var ran = UnityEngine.Random.Range(0, dirRanList.Count);
                            this.tempDirType = dirRanList[ran];
                            break;
                        default:
                            DebugGame.LogError("随机方向不正常，请检查");
                            break;
                    }
                }
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
    }

    private void OnTriggerExit(Collider other)
    {
        if (this.moveSmart)
        {
            if (other.CompareTag("Wall") || other.CompareTag("BoundWall"))
            {
                this.triggerWallCount--;
                if (this.triggerWallCount <= 0)
                {
                    // Clamped at zero because an exit can arrive for a wall that was entered
                    // before BeginMoveSearch reset the count. That would otherwise push the
                    // counter to -1 and keep later contacts out of balance.
                    this.triggerWallCount = 0;
                    this.inSmartMove = false;
                }
            }
        }
    }
}
