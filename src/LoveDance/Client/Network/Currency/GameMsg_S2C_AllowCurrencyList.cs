/*
 * Decodes the list of allowed currencies: a ushort count followed by that many ints, stored in
 * m_ListCurrency.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Currency
{
    /// <summary>
    /// The currencies the player may pay in.
    /// </summary>
    public class GameMsg_S2C_AllowCurrencyList : GameMsgBase
    {
        public List<int> m_ListCurrency = new List<int>();

        public GameMsg_S2C_AllowCurrencyList()
            : base((int)GameMsgType.MSG_S2C_AllowCurrencyList)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first makes each decode replace the list. A count of 0 leaves it empty, and
            // at most 65535 entries can follow.
            m_ListCurrency.Clear();
            ushort listCurrencyCount = DataIn.GetUShort();
            for (int i = 0; i < listCurrencyCount; i++)
            {
                m_ListCurrency.Add(DataIn.GetInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AllowCurrencyList();
        }
    }
}
