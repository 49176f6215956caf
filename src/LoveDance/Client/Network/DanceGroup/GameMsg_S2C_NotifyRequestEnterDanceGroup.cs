/*
 * Incoming notice, registered under MSG_S2C_RequestEnterDanceGroup, whose whole payload is one
 * application.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// A role asks to join the player's dance group.
    /// </summary>
    public class GameMsg_S2C_NotifyRequestEnterDanceGroup : GameMsgBase
    {
        public ApplyMemberInfo m_ApplyInfo = new ApplyMemberInfo();

        public GameMsg_S2C_NotifyRequestEnterDanceGroup()
            : base((int)GameMsgType.MSG_S2C_RequestEnterDanceGroup)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // ApplyMemberInfo.doDecode reads every field itself; this message reads nothing more.
            m_ApplyInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyRequestEnterDanceGroup();
        }
    }
}
