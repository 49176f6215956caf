namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// Item table rows the server adds to the client's, in the item loader's binary layout.
    /// </summary>
    public class GameMsg_S2C_SynExtendItemBinData : GameMsgBase
    {
        public byte[] m_szExtendItemBinData = new byte[0];

        public GameMsg_S2C_SynExtendItemBinData()
            : base((int)GameMsgType.MSG_S2C_SynExtendItemBinData)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_szExtendItemBinData = DataIn.GetBytes(DataIn.GetUShort());

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SynExtendItemBinData();
        }
    }
}
