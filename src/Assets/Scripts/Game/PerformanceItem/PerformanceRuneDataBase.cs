//符文技能表现数据的基类
public class PerformanceRuneDataBase
{
}
