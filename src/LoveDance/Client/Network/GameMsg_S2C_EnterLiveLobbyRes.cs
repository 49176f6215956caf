/*
 * Decodes MSG_S2C_EnterLiveLobbyRes into two lists of item ids, male then female, each sent as a
 * ushort count followed by that many uints.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The item ids of the default clothes of the live lobby, for male and female roles.
    /// </summary>
    public class GameMsg_S2C_EnterLiveLobbyRes : GameMsgBase
    {
        public List<uint> m_MaleDefaultCloth = new List<uint>();
        public List<uint> m_FemaleDefaultCloth = new List<uint>();

        public GameMsg_S2C_EnterLiveLobbyRes()
            : base((int)GameMsgType.MSG_S2C_EnterLiveLobbyRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Clearing first means a reused instance holds only this message's ids.
            m_MaleDefaultCloth.Clear();
            ushort maleDefaultClothCount = DataIn.GetUShort();
            for (int i = 0; i < maleDefaultClothCount; i++)
            {
                m_MaleDefaultCloth.Add(DataIn.GetUInt());
            }
            // Must follow the whole male list: with a male count of 2, the female count is the
            // value read after the second male id.
            m_FemaleDefaultCloth.Clear();
            ushort femaleDefaultClothCount = DataIn.GetUShort();
            for (int i = 0; i < femaleDefaultClothCount; i++)
            {
                m_FemaleDefaultCloth.Add(DataIn.GetUInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterLiveLobbyRes();
        }
    }
}
