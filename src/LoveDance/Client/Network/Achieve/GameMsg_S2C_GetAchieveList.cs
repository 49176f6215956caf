/*
 * Decodes the server's achievement list into AchieveItemInfo records. AchieveListInfo is a
 * container that groups such records by category with totals; it is not filled in this file. The
 * message reads a 16-bit count and then that many fixed-size records. CreateMsg supplies the empty
 * instance that doDecode fills.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Achieve
{
    public class AchieveItemInfo
    {
        public ushort m_nID = 0;              //成就ID
        public uint m_nCompleteTime = 0;
        /// <summary>
        /// Not assigned when decoding GameMsg_S2C_GetAchieveList, so it stays 0 for items built
        /// there.
        /// </summary>
        public uint m_nItemTotalCondition = 0;
        public uint m_nItemCompleteCondition = 0;
        public byte m_nStat = 0;              //成就完成状态
    }
    /// <summary>
    /// 成就信息
    /// </summary>
    public class AchieveListInfo
    {
        public ushort m_nTotalCount = 0;   //总成就个数
        public uint m_nTotalScore = 0;      //获得的总成就点
        public List<AchieveItemInfo> m_ListGrow = new List<AchieveItemInfo>();     //成长  
        public List<AchieveItemInfo> m_ListTech = new List<AchieveItemInfo>();     //才艺
        public List<AchieveItemInfo> m_ListSocial = new List<AchieveItemInfo>();     //社交     
        public List<AchieveItemInfo> m_ListOther = new List<AchieveItemInfo>();    //比赛+探险
        public List<AchieveItemInfo> m_ListTotal = new List<AchieveItemInfo>();    //total achieves
    }

    /// <summary>
    /// 服务端发送请求到客户端列表，客户端解析
    /// </summary>
    public class GameMsg_S2C_GetAchieveList : GameMsgBase
    {
        public List<AchieveItemInfo> m_AchieveList = new List<AchieveItemInfo>();

        public GameMsg_S2C_GetAchieveList()
            : base((int)GameMsgType.MSG_S2C_GetAchieveList)
        {

        }

        /// <summary>
        /// Appends to m_AchieveList without clearing it, so decoding into an instance that already
        /// has items adds to them.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (m_AchieveList != null)
            {
                // The count is 16-bit, so one message carries at most 65535 records.
                ushort length = DataIn.GetUShort();

                for (int n = 0; n < length; n++)
                {
                    AchieveItemInfo item = new AchieveItemInfo();
                    if (item != null)
                    {
                        // Each record is read as ID (2 bytes), completion time (4), completed
                        // condition count (4) and status (1), which is 11 bytes per record.
                        item.m_nID = DataIn.GetUShort();
                        item.m_nCompleteTime = DataIn.GetUInt();
                        item.m_nItemCompleteCondition = DataIn.GetUInt();
                        item.m_nStat = DataIn.GetByte();
                    }
                    m_AchieveList.Add(item);
                }
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetAchieveList();
        }
    }
}
