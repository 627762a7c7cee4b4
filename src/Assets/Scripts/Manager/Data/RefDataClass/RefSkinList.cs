/*
 * Loads skin rows and finds one by itemId. Each row carries display data plus three float lists
 * for scale, rotation and position.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System;

public class RefSkinList : BaseRefDataSingleton<RefSkinList>
{
	public void InitLogout()
	{
		refList.Clear();
	}
	
	protected override string AssetPath { get { return "Skin_List"; } }
	
	public List<RefSkin> refList = new List<RefSkin>();

	protected override void Add(string dt)
	{
		// No try/catch, so a parse error, including a value that cannot fill a List<float>, throws
		// out of Add.
		RefSkin[] list = JsonConvert.DeserializeObject<RefSkin[]>(dt);
		refList.AddRange(list);
	}

	public RefSkin GetRefRefSkinByItemId(int _itemId)
	{
		// Exact itemId match, first loaded wins, null when absent.
		foreach (RefSkin r in refList)
		{
			if (r.itemId == _itemId)
			{
				return r;
			}
		}
		return null;
	}
}
[Serializable]
public class RefSkin
{
    public int itemId;//皮肤Id
    public string displayName;//皮肤名称
    public string needItem;//需要物品ID和数量 如：3052=1
    public string itemcost;			//购买装扮的费用	
    public string getType;
    public string description;//描述
    public string skinTag;//饰品类型
    public int selectRange;//可选范围
    public bool isSelf;//是否自己使用	
    public string skinFbxName;
    public string skinPic;//装扮图片
    public int sourceQuality;//装扮稀有度
    /// <summary>
    /// These lists stay null when the JSON row has no such key, so they must be checked before
    /// indexing.
    /// </summary>
    public List<float> skinScale;//缩放
    public List<float> skinRotation;//旋转
    public List<float> skinPosition;//位置
    public string spriteAtlasPath;//装扮图片
    public string spriteName;//装扮图片
    public int status;//1生效卡 2失效卡
}	
