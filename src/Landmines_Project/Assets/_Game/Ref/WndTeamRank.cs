using UnityEngine;

//战斗中排行榜的一行：队伍
public class WndTeamRank : MonoBehaviour
{
}
