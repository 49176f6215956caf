/*
 * Server reply with one group's details, whose decoding is left wholly to the DanceGroupInfo type
 * imported from the Logic namespace.
 */
using LoveDance.Client.Logic.DanceGroup;

namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The group found by GameMsg_C2S_GetDanceGroupInfo.
    /// </summary>
    public class GameMsg_S2C_SendSimpleDanceGroupInfo : GameMsgBase
    {
        public DanceGroupInfo m_GroupInfo = new DanceGroupInfo();

        public GameMsg_S2C_SendSimpleDanceGroupInfo()
            : base((int)GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_GroupInfo.doDecode(DataIn);

            return true;
        }

        /// <summary>
        /// Factory; every new instance owns a new DanceGroupInfo.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendSimpleDanceGroupInfo();
        }
    }
}
