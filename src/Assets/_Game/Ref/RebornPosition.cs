using UnityEngine;

namespace ALTATIA.Tools
{
    //场景里一个队伍的复活点
    public class RebornPosition : MonoBehaviour
    {
    }
}
