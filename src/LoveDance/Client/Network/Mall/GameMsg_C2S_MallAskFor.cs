using System.Collections.Generic;

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// Asks the role named to buy the goods (each with the option picked), with a message.
    /// </summary>
    public class GameMsg_C2S_MallAskFor : GameMsgBase
    {
        public string strDestRoleName = string.Empty;
        public string strInfo = string.Empty;
        public List<PeddleGood> m_listGoods = new List<PeddleGood>();

        public GameMsg_C2S_MallAskFor()
            : base((int)GameMsgType.MSG_C2S_MallAskFor)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(strDestRoleName);
            DataOut.PutPerfixString(strInfo);
            DataOut.PutUShort((ushort)m_listGoods.Count);
            for (int i = 0; i < m_listGoods.Count; i++)
            {
                m_listGoods[i].doEncode(DataOut);
            }
            return true;
        }
    }
}
