/*
 * Quest categories; QT_INVALID 0 is the sole member.
 */
namespace LoveDance.Client.Data.Quest
{
    public enum QUEST_CATEGORY
    {                
        QT_INVALID = 0,        //未知类型
    }
}
