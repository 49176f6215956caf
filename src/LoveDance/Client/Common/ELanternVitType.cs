/*
 * Lantern vitality direction: 0 none, 1 accept, 2 send.
 */
namespace LoveDance.Client.Common
{
    public enum ELanternVitType
    {
        LANTERN_VIT_NONE = 0,
        //接收
        LANTERN_VIT_ACCEPT,
        //赠送
        LANTERN_VIT_SEND,
    }
}
