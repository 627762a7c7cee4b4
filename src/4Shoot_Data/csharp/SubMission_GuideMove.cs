/*
 * Marks Destination with a pooled effect and the guide hand, and ends when the local player gets
 * close to it.
 */
using UnityEngine;

public class SubMission_GuideMove : SubMission_GuideBase
{
	public Transform Destination;
    public string FxName;

    protected GameObject _fx;

    public override void SubMissionStart()
    {
        base.SubMissionStart();
        //添加指引手势
        _fx = GamePool.instance.GetGO("109103_001", true);
        _fx.transform.position = Destination.position;
        Vector3 pos = Destination.position;
        pos.y = PlayerCtrl.LocalPlayerInstance.SelfTrans.position.y;
        // Moves the Destination transform itself to the player's height, so the distance test
        // ignores height.
        Destination.position = pos;
        GameModeManager.Instance.UIFightBase.WndGuide.GotoPos(Destination.position);
    }

    protected override void Update()
    {
        if (_missionState != MissionState.Start)
        {
            return;
        }

        // A squared distance under 2 means within about 1.41 units.
        if (Vector3.SqrMagnitude(Destination.position - PlayerCtrl.LocalPlayerInstance.SelfTrans.position) < 2f)
        {
            SubMissionEnd();
        }
    }

    public override void SubMissionEnd()
    {
        base.SubMissionEnd();
        if (_fx != null)
        {
            GamePool.instance.RecycleGO(_fx.name, _fx.transform);
        }

        GameModeManager.Instance.UIFightBase.WndGuide.ActiveHand(false);
    }
}
