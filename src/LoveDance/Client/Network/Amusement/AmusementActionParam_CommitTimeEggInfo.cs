using System.Collections.Generic;
using LoveDance.Client.Network.Mall;

namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// Put the words and the gift into the time egg; the server answers with the role that did.
    /// </summary>
    public class AmusementActionParam_CommitTimeEggInfo : AmusementActionParam
    {
        public string m_strWords = string.Empty;
        public List<PeddleGood> m_PeddleGoodList = new List<PeddleGood>();
        public uint m_nRoleID = 0;

        public override byte ActionType
        {
            get { return 9; }
        }

        public override void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutPerfixString(m_strWords);
            DataOut.PutUShort((ushort)m_PeddleGoodList.Count);
            for (int i = 0; i < m_PeddleGoodList.Count; i++)
            {
                m_PeddleGoodList[i].doEncode(DataOut);
            }
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
        }
    }
}
