/*
 * Decodes one page of handbook costume info: a ushort-counted list of entries, each read by
 * CHandbookMsgInfo.doDecode, followed by an end-of-pages flag. Handlers can gather pages until
 * m_IsEnd is true.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    /// <summary>
    /// A page of the costumes' counts; the last page has m_IsEnd.
    /// </summary>
    public class GameMsg_S2C_RequestHandbookCostumeInfo : GameMsgBase
    {
        /// <summary>
        /// Holds only this page's entries, not the running total.
        /// </summary>
        public List<CHandbookMsgInfo> mListHandbookMsgInfo = new List<CHandbookMsgInfo>();
        public bool m_IsEnd = false;

        public GameMsg_S2C_RequestHandbookCostumeInfo()
            : base((int)GameMsgType.MSG_S2C_RequestHandbookCostumeInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Cleared so a reused instance does not carry entries over from the previous page.
            mListHandbookMsgInfo.Clear();
            // A ushort count caps a page at 65535 entries; 0 gives an empty page that can still be
            // the last.
            ushort mListHandbookMsgInfoCount = DataIn.GetUShort();
            for (int i = 0; i < mListHandbookMsgInfoCount; ++i)
            {
                // A new object per entry, so entries never share state.
                CHandbookMsgInfo item = new CHandbookMsgInfo();
                item.doDecode(DataIn);
                mListHandbookMsgInfo.Add(item);
            }
            // Read after every entry, so the list must be fully consumed first; for example, 3
            // entries then true marks this as the final page.
            m_IsEnd = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestHandbookCostumeInfo();
        }
    }
}
