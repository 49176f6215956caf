/*
 * Client request that renames one group title. doEncode puts m_nTitle as an unsigned 16-bit value,
 * then m_strTitleName through PutPerfixString, and the receiver must read them in that same order.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The name the group gives to the title m_nTitle.
    /// </summary>
    public class GameMsg_C2S_UpdateDanceGroupTitleName : GameMsgBase
    {
        public ushort m_nTitle = 0;
        public string m_strTitleName = string.Empty;

        public GameMsg_C2S_UpdateDanceGroupTitleName()
            : base((int)GameMsgType.MSG_C2S_UpdateDanceGroupTitleName)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nTitle);
            DataOut.PutPerfixString(m_strTitleName);

            return true;
        }
    }
}
