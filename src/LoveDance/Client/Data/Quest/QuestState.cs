namespace LoveDance.Client.Data.Quest
{
    /// <summary>
    /// Explicit values 0 to 5; None is the default, and reordering members keeps their numbers.
    /// </summary>
    public enum QuestState
    {
        None = 0,
        UnRead = 1,
        HaveRead = 2,
        Doing = 3,
        UnAward = 4,
        HaveAward = 5,

        // The names the quest window and the guide use for the same states: each is compared with the
        // one state byte the server sends for a quest, QS_FINISH and QS_REWARD as the done and the
        // rewarded quest (PersonalBoard_MainControl), Finish as the reward taken (FresherQuestLogic
        // sets it on the reward, NewGuideData ends the guide step on it, apart from UnAward).
        Qs_Accept = Doing,
        Qs_End = UnAward,
        Qs_HaveReward = HaveAward,
        QS_FINISH = UnAward,
        QS_REWARD = HaveAward,
        Finish = HaveAward,
    }

    /// <summary>
    /// Common kinds run from 0 to Quest_Complete_CommonMax at 24. Music kinds restart at 50,
    /// leaving room for 25 more common kinds before CommonMax would reach 50 and equal
    /// Music_Complete_None.
    /// </summary>
    public enum Quest_Complete_Type
    {
        Quest_Complete_None = 0,
        Quest_Complete_Level,
        Quest_Complete_FriendCount,
        Quest_Complete_VipLevel,

        Quest_Complete_HasLover,//情侣 
        Quest_Complete_HasMarried,//结婚
        Quest_Complete_Intimacy, //亲密度
        Quest_Complete_HasDanceGroup,
        Quest_Complete_DanceGroupContribution, //舞团贡献度
        Quest_Complete_DanceGroupTotalContribution,//舞团总积累贡献度
        Quest_Complete_DanceGroupTotalHonor/*! 舞团贡献点*/,

        Quest_Complete_UseCloth,
        Quest_Complete_UseItem,
        Quest_Complete_ObtainItem,
        Quest_Complete_OpenWeb,

        Quest_Complete_UseFunction,
        Quest_Complete_UseMusic,   //用过xx歌曲 
        Quest_Complete_Item,   //物品任务
        Quest_Complete_OpenComponent, //开启某界面
        Quest_Complete_MatchMusicEnd, //音乐结束
        Quest_Complete_Magiclamp,    //神灯状态
        Quest_Complete_BuyItem,    //购买 
        Quest_Complete_ClothEffectReplace,   // 替换衣服特效
        Quest_Complete_ClothEffectLevelUp,   // 衣服特效升级
        Quest_Complete_CommonMax,

        /// <summary>
        /// Setting 50 explicitly keeps music kinds fixed however many common kinds are added;
        /// Music_Complete_MusicMax works out to 67.
        /// </summary>
        Music_Complete_None = 50,
        Music_Complete_Scene  /*! 指定场景*/,
        Music_Complete_Diff   /*! 难度*/,
        Music_Complete_SceneHuman  /*! 场景人数*/,
        Music_Complete_SceneFriend  /*! 场景好友*/,
        Music_Complete_HasLover  /*! 拥有情侣*/,
        Music_Complete_DanceGroup,  //是否在舞团中
        Music_Complete_Rank,  //超越排行榜第几名
        Music_Complete_EvalLevel/*"评级BC"*/,
        Music_Complete_Free/*! 自由模式*/,
        Music_Complete_Team/*! 组队模式*/,
        Music_Complete_Score/*! 得分*/,
        Music_Complete_Perfect /*! 完美*/,
        Music_Complete_ConPerfect/*! 连击*/,
        Music_Complete_Combo /*! 理论Combo*/,
        Music_Complete_MissMax /*! Miss>*/,
        Music_Complete_Model /*! 模型 */,
        Music_Complete_MusicMax,

        /// <summary>
        /// The bound of every kind, common and music, for loops over them.
        /// </summary>
        Quest_Complete_MAX = Music_Complete_MusicMax,
    }

    /// <summary>
    /// MUSIC 0 is the default; values follow position up to COUPLECOUNT at 12, with no max member.
    /// </summary>
    public enum QuestTargetType
    {
        MUSIC = 0,
        /// <summary>
        /// 使用物品过程
        /// </summary>
        ITEM_USE,
        /// <summary>
        /// 收集物品数量
        /// </summary>
        ITEM_COLLECTION,
        LEVEL,
        /// <summary>
        /// 人气
        /// </summary>
        HOTVALUE,
        /// <summary>
        /// 好友数量
        /// </summary>
        FRIEND_COUNT,
        /// <summary>
        /// 结婚
        /// </summary>
        MARRIAGE_LEVEL,
        /// <summary>
        /// 舞团
        /// </summary>
        GROUP_LEVEL,
        /// <summary>
        /// 学院
        /// </summary>
        SCHOOL,
        /// <summary>
        /// 歌曲评级
        /// </summary>
        MUSICGRADE,
        /// <summary>
        /// 购买物品
        /// </summary>
        BUYITEMCOUNT,
        /// <summary>
        /// 舞团任务1
        /// </summary>
        DANCEGROUPCOUNT,
        /// <summary>
        /// 婚房任务1
        /// </summary>
        COUPLECOUNT
    }
}
