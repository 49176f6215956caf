/*
 * Server notice that a join request was refused, carrying the group as a DanceGroupInfo from the
 * Logic namespace, which this using directive brings in.
 */
using LoveDance.Client.Logic.DanceGroup;

namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The group m_GroupInfo refused the role's request to join.
    /// </summary>
    public class GameMsg_S2C_DanceGroupBeRefuseRefresh : GameMsgBase
    {
        public DanceGroupInfo m_GroupInfo = new DanceGroupInfo();

        public GameMsg_S2C_DanceGroupBeRefuseRefresh()
            : base((int)GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // All parsing is delegated to DanceGroupInfo.doDecode; this message reads nothing
            // itself.
            m_GroupInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroupBeRefuseRefresh();
        }
    }
}
