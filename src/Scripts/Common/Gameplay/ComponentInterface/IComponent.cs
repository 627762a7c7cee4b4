//角色身上的功能组件，由角色每帧驱动
public interface IComponent
{
    void OnUpdate();
    /// <summary>
    /// SkillComponent_Abs implements this interface and leaves both methods abstract.
    /// </summary>
    void Clear();
}
