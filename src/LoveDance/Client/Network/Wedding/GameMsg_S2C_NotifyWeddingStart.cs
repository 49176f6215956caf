namespace LoveDance.Client.Network.Wedding
{
    /// <summary>
    /// The wedding of the room began: groom and bride, the wedding date, the blessing gathered.
    /// </summary>
    public class GameMsg_S2C_NotifyWeddingStart : GameMsgBase
    {
        public uint m_GroomId = 0;
        public uint m_Brideid = 0;
        public uint m_WeddingDate = 0;
        public uint m_BlessValue = 0;

        public GameMsg_S2C_NotifyWeddingStart()
            : base((int)GameMsgType.MSG_S2C_NotifyWeddingStart)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_GroomId = DataIn.GetUInt();
            m_Brideid = DataIn.GetUInt();
            m_WeddingDate = DataIn.GetUInt();
            m_BlessValue = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyWeddingStart();
        }
    }
}
