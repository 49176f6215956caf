namespace LoveDance.Client.Data.Quest
{
    /// <summary>
    /// QFR_Unknown is 0 and the default; the rest follow by position up to QFR_HonorNotEnough at 9.
    /// </summary>
    public enum QUEST_FAIL_REASON
    {
        QFR_Unknown = 0/*! 未知原因*/,
        QFR_WrongRoleID     /*! 没有该角色的ID*/,
        QFR_WrongQuestID,   /*! 没有该任务的ID*/
        QFR_HasAccepted,    /*! 任务已接*/
        QFR_HasDone,        /*! 该任务已完成*/
        QFR_NoStartItem,    /*! 接取任务NPC没找到*/
        QFR_BagFull,        /*! 身上已满*/
        QFR_LevelWrong,     /*! 等级错误*/
        QFR_TeammateLevelWrong,   /*! 队友等级错误*/
        QFR_HonorNotEnough, /*! 贡献点不足*/
    }   
}
