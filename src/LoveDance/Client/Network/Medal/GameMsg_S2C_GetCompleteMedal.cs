using System.Collections.Generic;

namespace LoveDance.Client.Network.Medal
{
    /// <summary>
    /// The ids of the medals whose condition is met and whose reward is still to be taken.
    /// </summary>
    public class GameMsg_S2C_GetCompleteMedal : GameMsgBase
    {
        public List<int> m_CompleteMedalIDList = new List<int>();

        public GameMsg_S2C_GetCompleteMedal()
            : base((int)GameMsgType.MSG_S2C_GetCompleteMedal)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CompleteMedalIDList.Clear();
            ushort completeMedalIDListCount = DataIn.GetUShort();
            for (int i = 0; i < completeMedalIDListCount; i++)
            {
                m_CompleteMedalIDList.Add(DataIn.GetInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCompleteMedal();
        }
    }
}
