//技能镜头震动配置
public class CamShakeItem
{
    public GameCamera.SkillShakeType Type;
    public float Delay;
    public float Duration;
    public float Power;

    /// <summary>
    /// Copies the four arguments into public fields exactly as given, with no range checks on
    /// delay, duration or power.
    /// </summary>
    public CamShakeItem(GameCamera.SkillShakeType type, float delay, float duration, float power)
    {
        Type = type;
        Delay = delay;
        Duration = duration;
        Power = power;
    }
}
