using System.Collections.Generic;

namespace LoveDance.Client.Network.Player
{
    /// <summary>
    /// The filters of the player search: the first-level names (level, sex, age, constellation) and,
    /// by the index of each, the choices it offers.
    /// </summary>
    public class GameMsg_S2C_FindPlayer : GameMsgBase
    {
        public List<string> m_SearchFirst = new List<string>();
        public Dictionary<byte, List<string>> m_DicSearchSecondLevel = new Dictionary<byte, List<string>>();

        public GameMsg_S2C_FindPlayer()
            : base((int)GameMsgType.MSG_S2C_FindPlayer)
        {
        }

        /// <summary>
        /// The first-level names, then a count of entries, each a byte index and its list of choices.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_SearchFirst.Clear();
            ushort firstCount = DataIn.GetUShort();
            for (int i = 0; i < firstCount; i++)
            {
                m_SearchFirst.Add(DataIn.GetPerfixString());
            }

            m_DicSearchSecondLevel.Clear();
            ushort secondCount = DataIn.GetUShort();
            for (int i = 0; i < secondCount; i++)
            {
                byte index = DataIn.GetByte();
                List<string> choices = new List<string>();
                ushort choiceCount = DataIn.GetUShort();
                for (int n = 0; n < choiceCount; n++)
                {
                    choices.Add(DataIn.GetPerfixString());
                }
                m_DicSearchSecondLevel[index] = choices;
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FindPlayer();
        }
    }
}
