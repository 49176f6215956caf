namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The answer to unlocking a badge or effect (m_nType, a DanceGroupTuanhuiType); m_nErrorCode
    /// is a DanceGroup_TanhuiUnlockResult, 0 on success.
    /// </summary>
    public class GameMsg_S2C_UnlockDanceGroupTuanhuiResult : GameMsgBase
    {
        public byte m_nErrorCode = 0;
        public ushort m_nType = 0;
        public ushort m_nUnlockId = 0;

        public GameMsg_S2C_UnlockDanceGroupTuanhuiResult()
            : base((int)GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetByte();
            m_nType = DataIn.GetUShort();
            m_nUnlockId = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnlockDanceGroupTuanhuiResult();
        }
    }
}
