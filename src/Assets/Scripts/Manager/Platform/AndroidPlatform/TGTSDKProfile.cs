using UnityEngine;

/// <summary>
/// A default-initialized field holds TGTSexMale, because unknown is 2, not 0.
/// </summary>
public enum TGTUserSex   //性别
{
    TGTSexMale = 0,     //男性
    TGTSexFemale = 1,   //女性
    TGTSexUnknown = 2,  //未知
}

public enum TGTUserType
{
    TGTTypeAnonymous = 0,   //匿名用户
    TGTTypeRegistered = 1,  //注册用户
}
