/*
 * Server notice that the player has entered a group, registered under
 * MSG_S2C_RequestEnterDanceGroupSuccess and carrying only the 32-bit group id.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_S2C_EnterDanceGroupSuccess : GameMsgBase
    {
        public uint m_nGroupID = 0;

        public GameMsg_S2C_EnterDanceGroupSuccess()
            : base((int)GameMsgType.MSG_S2C_RequestEnterDanceGroupSuccess)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterDanceGroupSuccess();
        }
    }
}
