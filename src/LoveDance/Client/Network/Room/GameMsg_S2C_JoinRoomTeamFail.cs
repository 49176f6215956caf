/*
 * Decodes a failed team join as one byte read into m_ErrorType. It is kept as a raw byte here and
 * is 0 until doDecode runs. CreateMsg returns an empty instance.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// m_ErrorType is an EJoinDanceRoomTeamRes.
    /// </summary>
    public class GameMsg_S2C_JoinRoomTeamFail : GameMsgBase
    {
        public byte m_ErrorType = 0;

        public GameMsg_S2C_JoinRoomTeamFail()
            : base((int)GameMsgType.MSG_S2C_JoinRoomTeamFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_JoinRoomTeamFail();
        }
    }
}
