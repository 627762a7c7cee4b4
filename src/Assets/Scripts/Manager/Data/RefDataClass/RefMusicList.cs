/*
 * Loads the music table into refList, appending on each Add and clearing on InitLogout. Unlike
 * most tables here, a failed load is logged through DebugGame.LogError instead of being silently
 * dropped.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

public class RefMusicList : BaseRefDataSingleton<RefMusicList> 
{
    public void InitLogout()
    {
       refList.Clear();
        tempRef = null;
    }

    private RefMusic tempRef;
    protected override string AssetPath { get { return "Music_List"; } }

    public List<RefMusic> refList = new List<RefMusic>();

    protected override void Add(string dt)
    {
        try
        {
            RefMusic[] list = JsonConvert.DeserializeObject<RefMusic[]>(dt);
            refList.AddRange(list);
        }
        catch (Exception exception)
        {
            DebugGame.LogError(exception.ToString());
        }

    }
}

public class RefMusic
{
    public int musicId;
    public string musicName;
}
