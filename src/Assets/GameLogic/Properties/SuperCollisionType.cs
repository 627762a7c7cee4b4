using UnityEngine;

//挂在碰撞体上，标明它的碰撞类型
public class SuperCollisionType : MonoBehaviour
{
}
