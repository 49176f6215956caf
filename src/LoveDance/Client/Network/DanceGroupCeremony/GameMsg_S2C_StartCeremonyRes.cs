using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// The answer to starting the ceremony: error 0 and the rookies to praise, or the error (tips
    /// key "Ceremony_StartRes_" and the number).
    /// </summary>
    public class GameMsg_S2C_StartCeremonyRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public List<CeremonyRookieInfo> m_ListRookieInfos = new List<CeremonyRookieInfo>();

        public GameMsg_S2C_StartCeremonyRes()
            : base((int)GameMsgType.MSG_S2C_StartCeremonyRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                CeremonyRookieInfo rookie = new CeremonyRookieInfo();
                rookie.doDecode(DataIn);
                m_ListRookieInfos.Add(rookie);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StartCeremonyRes();
        }
    }
}
