/*
 * Client request to claim an achievement reward; the only payload is the achievement ID written as
 * one unsigned 16-bit value, which stays 0 unless the caller sets it.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Common;

namespace LoveDance.Client.Network.Achieve
{
    public class GameMsg_C2S_GetAchieveReward : GameMsgBase
    {
        public ushort m_nAchieveID;
    
        public GameMsg_C2S_GetAchieveReward()
            : base((int)GameMsgType.MSG_C2S_GetAchieveReward)
        {
            m_nAchieveID = 0;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nAchieveID);

            return true;
        }
    }
}
