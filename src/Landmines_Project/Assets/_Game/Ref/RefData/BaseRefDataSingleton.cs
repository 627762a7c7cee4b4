/*
 * A per-type singleton for a reference table, created lazily on first access. RefBase.Init passes
 * it the asset text, and Add replaces refList with the items of the JSON array.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public abstract class BaseRefDataSingleton<TList, TData> : RefBase where TList : BaseRefDataSingleton<TList, TData>, new()
{
    private static TList _instance;

    public static TList Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TList();
            }
            return _instance;
        }
    }

    public List<TData> refList = new List<TData>();

    protected override void Add(string dt)
    {
        refList.Clear();
        refList.AddRange(JsonConvert.DeserializeObject<TData[]>(dt));
    }

    public void InitLogout()
    {
        // Empties the data but leaves IsLoaded as it was.
        refList.Clear();
    }
}
