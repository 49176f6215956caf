namespace LoveDance.Client.Data.Quest
{
    /// <summary>
    /// UF_None is 0 and the default; the rest take their value from position, up to
    /// UF_ClothEffectLevelUp at 32. Because client and server must agree on these values, add new
    /// functions after the last member, never between existing ones.
    /// </summary>
    public enum CompleteUseFunction
    {
        UF_None,            // 未知的功能
        UF_ChangeName,      // 改名
        UF_ChangeDescribe, // 属性描述
        UF_ChangeTitle, // 称号
        UF_ChangeSpecialTitle, // 特殊称号(怪盗之类的)
        UF_BuyItem, // 购买物品
        UF_UseLucky, // 购物幸运
        UF_ChargeTurntable, // 福袋抽奖
        UF_TenLucky, // 福袋十连抽
        UF_SaveImage, // 摄影棚保存图片
        UF_ReceiveVIP, // 领取VIP奖励
        UF_CreateRoom, // 创建房间
        UF_PhotographSingle, // 单人照
        UF_PhotographLover,  // 双人照-情侣
        UF_PhotographMuti,  // 团队照
        UF_SharePhoto,  // 分享图片到微博等
        UF_PhotographSuccess,   // 摄影棚创建图片成功
        UF_UploadPhotograph,    // 上传图片
        UF_SendDanceRequire,    // 发送跳舞邀请
        UF_RewardSevenDay,      // 连登奖励
        UF_RewardCheckIn,       // 签到奖励
        UF_RewardReCheckIn,     // 补签奖励
        UF_OpenMall,    // 打开或进入商城
        UF_AddFriend,   // 添加好友
        UF_WatchGuideTradition, // 看传统舞蹈的舞台指引
        UF_WatchGuideOsu,   // 看Osu的舞台指引
        UF_WatchGuideRhythm,// 看节拍器的舞台指引
        UF_WatchGuideADB,   // 看Audition的舞台指引
        UF_WatchGuideRainBow,   // 看Rainbow的舞台指引
        UF_WatchGuideSuperOsu,   // 看SuperOsu的舞台指引
        UF_OpenClothEffect, // 打开衣服特效列表界面
        UF_ClothEffectReplace, // 替换衣服特效
        UF_ClothEffectLevelUp, // 衣服特效升级
    }
}
