using Newtonsoft.Json;
using System.Text;
using UnityEngine;

#region 枚举类型
namespace IO.Operations
{
/// <summary>
/// NONE is 0, so a default value means no hero.
/// </summary>
public enum HeroType
{
    NONE = 0,   //无英雄
    NORMAL = 1, //普通英雄
    SKIN = 2,   //英雄皮肤
};

/// <summary>
/// None is 0, so an unset item type means no item.
/// </summary>
public enum ItemType
{
    None = 0,           //空，无道具
    Currency = 1,       //货币类
    HeroChip = 2,       //英雄碎片
    SkillChip = 3,      //符卡碎片
    FaceChip = 4,       //表情碎片
    SummonBook = 5,     //召唤类可使用道具
    OtherItem = 6,      //没有分类的可以使用的道具
}

public enum ExpressionType
{
    Default = 0,        //普通表情
}

public enum MySkillType
{
    ACTIVE = 0,   //技能
    PASSIVE = 1,  //符卡
    HERO = 2,     //英雄
}

public enum SkillTagType
{
    Skill,
    Rune,
}

public enum SkillTag
{
    All = 0,     //符卡全图
    Damage = 1,  //符卡攻击
    Defense = 2, //符卡防御
    Buff = 3,    //符卡增益
    Move = 4,    //符卡移动
    Projectile = 5,  //符卡投射类
    Channel = 6,   //符卡引导类
    Aoe = 7,   //符卡范围
    Self = 8,   //符卡自我
}

public enum SkillActiveType
{
    NONE = 0,       //符卡属性无
    NATURAL = 1,    //符卡属性自然
    DARK = 2,   //暗属性
    LIGHT = 3,  //光属性
    THUNDER = 4,    //符卡属性雷
    WATER = 5,  //符卡属性水
    FIRE = 6,   //符卡属性火
};

public enum PrivateChatCode
{
    AddFriend = 0,      //添加新好友
    UpdateFriend = 1,   //好友信息更新
    InviteGroup = 2,    //加入队伍请求
    UpdateFriendStatus = 3,  //好友在线状态改变
    AcceptInvite = 4,   //接受进队伍请求
    RejectInvite = 5,   //拒绝进队伍请求
    ErrorInvite = 6,    //进入队伍编码不存在
    UpdateTeamInfoStasus = 7, //更新队伍状态
    UpdateTeamInfoTeamGroupId = 8, //更新队伍房间号
    UpdateTeamInfoBattleJson = 9, //更新战斗状态
    LeaveTeam = 10, //离开队伍
    UpdateTeamListJson = 11, //更新玩家信息
    PersonMsg = 12, //私聊消息
    RoomCommand_Remind = 13,    //催一下
    RoomCommand_JustWaiting = 14,    //请稍等
    RoomCommand_EnterRoom = 15,    //请进入房间

    Guild_SendMsg = 16, //工会消息发送
    Guild_EvengMsg = 17, //工会消息事件
};

/// <summary>
/// BlackList is 0, so a default-initialized relation reads as blacklisted.
/// </summary>
public enum RelationType
{
    BlackList = 0,  //黑名单
    Follow = 1, //关注
    Fans = 2,   //粉丝
    EachFollow = 3, //相互关注的好友
};

/// <summary>
/// Unknown is 0 here, while in TGTUserSex 0 is male, so casting between them changes meaning.
/// </summary>
public enum UserSexType
{
    Unknown = 0,    //未知
    Man = 1,    //男
    Women = 2,  //女
}

/// <summary>
/// World is 0, so an unset channel is World.
/// </summary>
public enum SendType
{
    World=0,    //世界频道
    Person=1,   //私聊
    Team=2,     //组队
    Room=3,      //房间
    Guild = 4, //工会
};
}

#endregion
