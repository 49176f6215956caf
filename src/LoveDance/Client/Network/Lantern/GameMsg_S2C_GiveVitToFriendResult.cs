/*
 * Decodes the outcome of giving stamina to friends as two id lists, succeeded first and failed
 * second. Each list is sent as a ushort count followed by that many uint ids.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// The friends stamina was given to, and those it could not be given to.
    /// </summary>
    public class GameMsg_S2C_GiveVitToFriendResult : GameMsgBase
    {
        public List<uint> m_SendSucIdList = new List<uint>();
        public List<uint> m_SendFailIdList = new List<uint>();

        public GameMsg_S2C_GiveVitToFriendResult()
            : base((int)GameMsgType.MSG_S2C_GiveVitToFriendResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_SendSucIdList.Clear();
            ushort sucCount = DataIn.GetUShort();
            for (int i = 0; i < sucCount; i++)
            {
                m_SendSucIdList.Add(DataIn.GetUInt());
            }
            // The fail list starts only after every success id has been read. For example, two
            // successes and one failure arrive as: count 2, two ids, count 1, one id.
            m_SendFailIdList.Clear();
            ushort failCount = DataIn.GetUShort();
            for (int i = 0; i < failCount; i++)
            {
                m_SendFailIdList.Add(DataIn.GetUInt());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GiveVitToFriendResult();
        }
    }
}
