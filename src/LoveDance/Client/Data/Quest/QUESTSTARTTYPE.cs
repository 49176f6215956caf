/*
 * Quest start modes: none 0, system 1, self-accepted 2.
 */
namespace LoveDance.Client.Data.Quest
{
    public enum QUESTSTARTTYPE
    {
        QST_BYNONE = 0,
        QST_BYSYS_SEND,   //系统发送
        QST_BYSELF_ACEPT//玩家接取
    }
}
