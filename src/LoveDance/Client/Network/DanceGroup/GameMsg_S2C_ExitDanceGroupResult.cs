namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nResult 0: the player left its dance group; else the tips number of the failure.
    /// </summary>
    public class GameMsg_S2C_ExitDanceGroupResult : GameMsgBase
    {
        public byte m_nResult = 0;

        public GameMsg_S2C_ExitDanceGroupResult()
            : base((int)GameMsgType.MSG_S2C_ExitDanceGroupResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExitDanceGroupResult();
        }
    }
}
