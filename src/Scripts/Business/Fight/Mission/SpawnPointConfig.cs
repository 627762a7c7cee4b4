/*
 * Holds only an array of spawn point transforms set in the inspector.
 */
using UnityEngine;

//场景里的一组刷怪点：挂在地图碰撞体和相机墙上，子任务从中挑选出生点
public class SpawnPointConfig : MonoBehaviour
{
    public Transform[] SpawnPoints;
}
