/*
 * On Start, hides this GameObject and its children, then shows them again after delayTime seconds.
 * Invoke finds DelayFunc by name, so renaming it breaks the call.
 */
using UnityEngine;
namespace XXX
{
    /// <summary>
    /// 表演的效果延后于实际逻辑的效果显示时间
    /// </summary>
    public class Delay : MonoBehaviour
    {
        public float delayTime = 1f;
        void Start()
        {
            gameObject.SetActiveRecursively(false);
            Invoke("DelayFunc", delayTime);
        }
        void DelayFunc()
        {
            gameObject.SetActiveRecursively(true);
        }
    }
}
