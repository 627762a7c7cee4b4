//符文技能数据的基类
public class RuneData
{
}
