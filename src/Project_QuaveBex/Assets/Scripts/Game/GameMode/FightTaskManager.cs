//战斗内任务统计：本局的击杀与死亡，交给 LaunchManager 汇总
public class FightTaskManager
{
    public void Init(EventNotifyBase<ushort> notify)
    {
        notify.add<string>(NotifyTypes.PlayerDie, PlayerDie);
    }

    private void PlayerDie(string playerId)
    {
        // Any player's death counts as a kill unless it is the local player's, which counts as a
        // death instead.
        TaskType type = playerId == GameDataManager.PlayerID ? TaskType.DeadOneGame : TaskType.KillTotal;
        LaunchManager.instance.CalculateFightTask(new FightTaskInfoBase(type, 1));
    }
}
