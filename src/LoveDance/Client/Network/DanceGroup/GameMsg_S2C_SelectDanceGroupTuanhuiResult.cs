/*
 * Server reply listing the group's badges and effects as two counted lists of 16-bit numbers after
 * an error byte.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The badges and effects the group has unlocked (error 0).
    /// </summary>
    public class GameMsg_S2C_SelectDanceGroupTuanhuiResult : GameMsgBase
    {
        public byte m_nErrorCode = 0;
        public List<ushort> m_listBadge = new List<ushort>();
        public List<ushort> m_listEffect = new List<ushort>();

        public GameMsg_S2C_SelectDanceGroupTuanhuiResult()
            : base((int)GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetByte();
            // Both lists are read whatever the error byte is; each 16-bit count caps its list at
            // 65535 values.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_listBadge.Add(DataIn.GetUShort());
            }
            // The count is read again here; without this, the effect loop would reuse the badge
            // count and misread the buffer.
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_listEffect.Add(DataIn.GetUShort());
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectDanceGroupTuanhuiResult();
        }
    }
}
