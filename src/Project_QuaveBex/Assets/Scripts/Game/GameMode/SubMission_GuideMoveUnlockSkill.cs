/*
 * Guide step that ends once the local player stands near Destination with the joystick released.
 * It then returns its effect to the pool, sends event 127 with false to the local player and hides
 * the guide hand.
 */
using DG.Tweening;
using SkillTrigger;
using UnityEngine;

public class SubMission_GuideMoveUnlockSkill : SubMission_GuideMove
{
    protected override void Update()
    {
        if (_missionState != MissionState.Start)
        {
            return;
        }

        // A squared distance under 2 means within about 1.41 units.
        if (Vector3.SqrMagnitude(Destination.position - PlayerCtrl.LocalPlayerInstance.SelfTrans.position) < 2f && ((PlayerCtrl.LocalPlayerInstance.MoveComponent as PlayerMoveComponent).JoystickStop))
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

        PlayerCtrl.LocalPlayerInstance.Notify.broadcast(127, false);
        GameModeManager.Instance.UIFightBase.WndGuide.ActiveHand(false);
    }
}
