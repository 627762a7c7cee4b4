//战斗中排行榜的一行：玩家
public class WndPlayerRankMono : BaseMono
{
}
