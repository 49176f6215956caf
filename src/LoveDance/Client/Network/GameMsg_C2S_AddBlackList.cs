/*
 * Client request that puts one role on the black list. doEncode writes only the uint m_nRoleId, so
 * leaving it at its default sends role 0.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_AddBlackList : GameMsgBase
    {
        public uint m_nRoleId = 0;

        public GameMsg_C2S_AddBlackList()
            : base((int)GameMsgType.MSG_C2S_AddBlackList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);

            return true;
        }
    }
}
