/*
 * Client request for the online state of players on one temporary list. The list kind travels as a
 * single byte, and the default 0 is sent if it is never set.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_nListType is a FriendTempType.
    /// </summary>
    public class GameMsg_C2S_GetTempListPlayerOnlineInfo : GameMsgBase
    {
        public byte m_nListType = 0;

        public GameMsg_C2S_GetTempListPlayerOnlineInfo()
            : base((int)GameMsgType.MSG_C2S_GetTempListPlayerOnlineInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nListType);

            return true;
        }
    }
}
