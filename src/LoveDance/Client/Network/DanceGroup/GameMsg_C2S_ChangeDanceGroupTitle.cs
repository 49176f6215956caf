/*
 * Client request to give a member a new dance group title. It writes the target role ID and then
 * the new title, both as uints.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nNewTitle is the DanceGroupTitle the member gets.
    /// </summary>
    public class GameMsg_C2S_ChangeDanceGroupTitle : GameMsgBase
    {
        public uint m_nTargetRoleID = 0;
        public uint m_nNewTitle = 0;

        public GameMsg_C2S_ChangeDanceGroupTitle()
            : base((int)GameMsgType.MSG_C2S_ChangeDanceGroupTitle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTargetRoleID);
            DataOut.PutUInt(m_nNewTitle);

            return true;
        }
    }
}
