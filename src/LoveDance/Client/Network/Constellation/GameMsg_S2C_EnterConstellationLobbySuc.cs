using System.Collections.Generic;

namespace LoveDance.Client.Network.Constellation
{
    /// <summary>
    /// The player entered the constellation lobby: whether for the first time (and the tip then), its
    /// daily uses in all and left, and the item ids of its constellation cards.
    /// </summary>
    public class GameMsg_S2C_EnterConstellationLobbySuc : GameMsgBase
    {
        public bool m_bFirstEnter = false;
        public string m_strFirstEnterTip = string.Empty;
        public int m_nMaxUseCount = 0;
        public int m_nLeftUseCount = 0;
        public List<uint> m_listCard = new List<uint>();

        public GameMsg_S2C_EnterConstellationLobbySuc()
            : base((int)GameMsgType.MSG_S2C_EnterConstellationLobbySuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bFirstEnter = DataIn.GetBool();
            m_strFirstEnterTip = DataIn.GetPerfixString();
            m_nMaxUseCount = DataIn.GetInt();
            m_nLeftUseCount = DataIn.GetInt();
            m_listCard.Clear();
            ushort listCardCount = DataIn.GetUShort();
            for (int i = 0; i < listCardCount; i++)
            {
                m_listCard.Add(DataIn.GetUInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterConstellationLobbySuc();
        }
    }
}
