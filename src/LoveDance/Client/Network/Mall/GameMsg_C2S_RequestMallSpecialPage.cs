namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// Asks for a page (0-based, m_Count goods a page) of the group buying or the limited edition sale
    /// (m_Type, a MallSpecialSearchType), of all goods or of those whose name holds m_Keywords.
    /// </summary>
    public class GameMsg_C2S_RequestMallSpecialPage : GameMsgBase
    {
        public byte m_Type = 0;
        public bool m_IsSearch = false;
        public string m_Keywords = string.Empty;
        public ushort m_Page = 0;
        public ushort m_Count = 0;

        public GameMsg_C2S_RequestMallSpecialPage()
            : base((int)GameMsgType.MSG_C2S_RequestMallSpecialPage)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_Type);
            DataOut.PutBool(m_IsSearch);
            DataOut.PutPerfixString(m_Keywords);
            DataOut.PutUShort(m_Page);
            DataOut.PutUShort(m_Count);

            return true;
        }
    }
}
