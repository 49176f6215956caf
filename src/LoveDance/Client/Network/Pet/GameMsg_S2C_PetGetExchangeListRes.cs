/*
 * Decodes one page of the pet exchange list together with the overall total.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Pet
{
    /// <summary>
    /// All pets on the exchange, and those of the page asked for.
    /// </summary>
    public class GameMsg_S2C_PetGetExchangeListRes : GameMsgBase
    {
        public int m_nPetCount = 0;
        public List<PetExchangeInfo> m_listExchangeInfos = new List<PetExchangeInfo>();

        public GameMsg_S2C_PetGetExchangeListRes()
            : base((int)GameMsgType.MSG_S2C_PetGetExchangeListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // This int total can be larger than the number of entries that follow, which cover
            // only the requested page.
            m_nPetCount = DataIn.GetInt();
            // Cleared before reading so a reused object holds only this page.
            m_listExchangeInfos.Clear();
            // A ushort count, then each PetExchangeInfo decodes its own bytes in turn.
            ushort listExchangeInfosCount = DataIn.GetUShort();
            for (int i = 0; i < listExchangeInfosCount; i++)
            {
                PetExchangeInfo item = new PetExchangeInfo();
                item.doDecode(DataIn);
                m_listExchangeInfos.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PetGetExchangeListRes();
        }
    }
}
