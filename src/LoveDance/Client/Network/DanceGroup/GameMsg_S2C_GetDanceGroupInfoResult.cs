namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nResult is not 0 when the group looked up was not found.
    /// </summary>
    public class GameMsg_S2C_GetDanceGroupInfoResult : GameMsgBase
    {
        public byte m_nResult = 0;

        public GameMsg_S2C_GetDanceGroupInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetDanceGroupInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetDanceGroupInfoResult();
        }
    }
}
