/*
 * Loads guidance cost rows and returns how many times a guide is given for a given energy cost and
 * announce flag.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


public class RefTeacherList : BaseRefDataSingleton<RefTeacherList>
{
    public void InitLogout()
    {
        refList.Clear();
        tempRef = null;
    }

    private RefTeacher tempRef;
    protected override string AssetPath { get { return "refTeacherList"; } }

    public List<RefTeacher> refList = new List<RefTeacher>();

    protected override void Add(string dt)
    {
        // A parse error is not caught, and rows from repeated loads are appended unless InitLogout
        // ran in between.
        RefTeacher[] list = JsonConvert.DeserializeObject<RefTeacher[]>(dt);
        refList.AddRange(list);

    }

    /// <summary>
    /// 获得指定消耗精力的指南次数
    /// </summary>
    /// <param name="_consumEnergy"></param>
    /// <returns></returns>
    public int GetTimesByConsumEnergy(int _consumEnergy, bool _hasAnnouce)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            // Both ReduceEnergy and hasAnnounce must match. The first matching row wins and -1
            // means no row, so a cost that exists only with the other flag value still returns -1.
            if (refList[i].ReduceEnergy == _consumEnergy && refList[i].hasAnnounce == _hasAnnouce)
            {
                return refList[i].Times;
            }
        }
        return -1;
    }
}
[System.Serializable]
public class RefTeacher
{
    public int Id;
    public int Times;
    public int ReduceEnergy;
    public bool hasAnnounce;
}
