/*
 * Decodes the stamina exchange summary: four signed ints in fixed order (daily maximum, count so
 * far, amount per gift, reset countdown). A ushort count of LanternVitFriendInfo records follows,
 * and each record decodes itself.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// The stamina exchange with friends: today's limits and count, the stamina of one gift, the
    /// seconds until the reset, and each friend's gifts.
    /// </summary>
    public class GameMsg_S2C_GetFriendContactInfoResult : GameMsgBase
    {
        public int m_nDailyMaxGetVitNum = 0;
        public int m_nGetVitNum = 0;
        public int m_nOnceGetVitNum = 0;
        public int m_nGiveGetVitResetTime = 0;
        public List<LanternVitFriendInfo> m_FriendList = new List<LanternVitFriendInfo>();

        public GameMsg_S2C_GetFriendContactInfoResult()
            : base((int)GameMsgType.MSG_S2C_GetFriendContactInfoResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDailyMaxGetVitNum = DataIn.GetInt();
            m_nGetVitNum = DataIn.GetInt();
            m_nOnceGetVitNum = DataIn.GetInt();
            m_nGiveGetVitResetTime = DataIn.GetInt();
            // Only the friend list needs clearing, because the four ints above are overwritten on
            // every decode.
            m_FriendList.Clear();
            // A count of 0 leaves m_FriendList empty; the four ints before it have still been
            // read.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                LanternVitFriendInfo item = new LanternVitFriendInfo();
                item.doDecode(DataIn);
                m_FriendList.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFriendContactInfoResult();
        }
    }
}
