/*
 * Server reply to a reward claim: decodes the achievement ID as a 16-bit value and a one-byte
 * result code, whose meanings are not defined here; CreateMsg returns an empty instance for
 * decoding to fill.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Common;

namespace LoveDance.Client.Network.Achieve
{
    public class GameMsg_S2C_GetAchieveRewardResult : GameMsgBase
    {
        public ushort m_nAchieveID;
        public byte m_nRes;

        public GameMsg_S2C_GetAchieveRewardResult()
            : base((int)GameMsgType.MSG_S2C_GetAchieveRewardResult)
        {

        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetAchieveRewardResult();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nAchieveID = DataIn.GetUShort();
            m_nRes = DataIn.GetByte();
            return true;
        }
    }
}
