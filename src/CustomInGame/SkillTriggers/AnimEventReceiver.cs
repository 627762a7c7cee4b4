/*
 * Broadcasts the event name as a string AnimEvent (401) on the parent's CharacterBaseCtrl, which
 * must be present.
 */
using UnityEngine;

//模型上动画片段的事件（如召唤 Summon），转成模型所属角色的 AnimEvent 消息
public class AnimEventReceiver : MonoBehaviour
{
    public void OnAnimEvent(string funcName)
    {
        transform.parent.GetComponent<CharacterBaseCtrl>().Notify.broadcast<string>((ushort)NotifyIdDefine.AnimEvent, funcName);
    }
}
