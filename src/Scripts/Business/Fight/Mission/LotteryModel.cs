/*
 * Init tweens the object over 0.5 seconds to the ground point for pos. Update then waits until the
 * local player is within 3 units horizontally (squared distance under 9), opens the lottery panel
 * once and returns the object to the pool.
 */
using DG.Tweening;
using UnityEngine;

//Boss关后从天而降的转盘：玩家走近时打开转盘抽奖
public class LotteryModel : MonoBehaviour
{
    private Vector3 _groundPos;
    private bool _opened;

    public void Init(Vector3 pos)
    {
        _opened = false;
        _groundPos = CommonFunction.GetGroundPoint(pos);
        transform.DOMove(_groundPos, 0.5f);
    }

    private void Update()
    {
        if (_opened || PlayerCtrl.LocalPlayerInstance == null)
        {
            return;
        }

        Vector3 v = PlayerCtrl.LocalPlayerInstance.SelfTrans.position - _groundPos;
        v.y = 0;
        if (Vector3.SqrMagnitude(v) < 9f)
        {
            _opened = true;
            GameModeManager.Instance.UIFightBase.LotteryPanel.OnOpen(false);
            GamePool.instance.RecycleGO(name, transform);
        }
    }
}
