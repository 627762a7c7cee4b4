//符文技能动作数据的基类
public class ActionRuneDataBase
{
    private int id;

    /// <summary>
    /// id is set only here, and Id only reads it.
    /// </summary>
    public ActionRuneDataBase(int id)
    {
        this.id = id;
    }

    public int Id
    {
        get { return id; }
    }
}
