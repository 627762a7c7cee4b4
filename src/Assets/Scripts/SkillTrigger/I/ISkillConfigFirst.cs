namespace SkillTrigger
{
    public enum TriggerState
    {
        Ready,
        Running,
        End,
        /// <summary>
        /// Initing aliases Ready (0). ToString on that value may return either name.
        /// </summary>
        Initing = Ready,
    }

    /// <summary>
    /// Only None is explicit. The rest number implicitly from 1 in declaration order, for example
    /// PlayAnimation 1 and HitTarget 7. Inserting a member shifts every later value.
    /// </summary>
    public enum TriggerType
    {
        None = 0,
        PlayAnimation,//播放动画
        PlayStartFx,//播放开始技能特效
        PlayStartFx_CustomDir,//播放开始技能特效，自定义方向
        PlayHitFx,//播放击中特效
        PlayFly,//子弹飞行
        CheckCollider,//检查碰撞区间  ok
        HitTarget,//命中角色  ok
        HitTarget_NullBuff,//百发百中的
        HitTarget_FireSprint,//命中角色的Buff，冲刺
        HitTarget_NormalSprint,//命中角色的Buff，冲刺
        HitTarget_LightningSprint,//命中角色的Buff，冲刺
        HitTarget_FireControl,//命中角色的Buff，火焰支配
        HitTarget_LightningControl,//命中角色的Buff，雷电支配
        HitTarget_LightControl,//命中角色的Buff，光支配
        HitTarget_Landmine,//命中角色的Buff，地雷
        DartHitTarget,//特殊情况的飞镖技能的命中处理方法
        PlayDarkBackFly,//黑暗飞刀返回

        Aim,//瞄准类辅助技能
        PlayCastFx,//播放辅助技能下的普通攻击的火焰开始特效
        PlayCurve,//播放抛物线
        JumpToBegin,//执行传送跳到开始之前的位置
        Jump,//传送到开始之前的位置
        JumpToPosition,//闪现
        HideFx,//隐藏自身特效并销毁
        PlayFxAtAtkPos,//播放攻击位置动画播放
        ActiveSelf,//某个符卡的变形处理
        FlashToPosition,//闪现
        Flash,//闪现辅助技能瞬时效果

        DoubleFxFlyCurve,//投射球类技能：使用两个特效的飞行曲线，支持燃烧弹对自己的伤害
        GoBackCurveDart,//毒飞镖特殊技能效果
        PlayCurveFollow,//播放可跟踪抛物线
        SetUITab,//设置技能tab UI
        PlaySound,//播放音效
        PlayFxByChargeAtk,//播放符卡蓄力普攻的特效
        BuffFly,//紫色投射物Buff和技能分离
        PlayAround,//飞行出去再飞行回来
        LaserHitEnemy,//剑光
        PlayFxByRadius,//扫地僧：按照输入的 timesPerRound 在半径 radius 的区域内随机播放气波特效, 伤害在Player的TriggerInfo上。
    }
}
