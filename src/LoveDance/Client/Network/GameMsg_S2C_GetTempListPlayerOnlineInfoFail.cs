namespace LoveDance.Client.Network
{
    /// <summary>
    /// The temporary list asked for (a FriendTempType) could not be had.
    /// </summary>
    public class GameMsg_S2C_GetTempListPlayerOnlineInfoFail : GameMsgBase
    {
        public byte m_nListType = 0;

        public GameMsg_S2C_GetTempListPlayerOnlineInfoFail()
            : base((int)GameMsgType.MSG_S2C_GetTempListPlayerInfoFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nListType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetTempListPlayerOnlineInfoFail();
        }
    }
}
