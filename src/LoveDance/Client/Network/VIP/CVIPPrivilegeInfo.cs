/*
 * Holds one VIP level's settings as decoded from a server buffer. DoDecode reads every field in a
 * fixed order and calls DecodeItems for the two item lists it contains. The order of reads is the
 * wire layout, so adding or moving a field means changing the sender too. DoDecode is not an
 * override and has to be called explicitly on the buffer.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.VIP
{
    /// <summary>
    /// What one VIP level gives: the growth exp it needs, its daily rewards, its privileges and the
    /// rewards of reaching it.
    /// </summary>
    public class CVIPPrivilegeInfo
    {
        public ushort m_nLevel = 0;
        public int m_nExp = 0;
        public int m_nBindMB = 0;
        public List<RewardItemElem> m_DailyRewards = new List<RewardItemElem>();
        public bool m_bSpeakerFontEffe = false;
        public ushort m_nExpRateBonus = 0;
        public int m_nRoleNameColor = 0;
        public bool m_bCanKickRoomPlayer = false;
        public bool m_bExclusiveRoomAction = false;
        public bool m_bEnterRoomSoundEffe = false;
        public string m_strEnterRoomViewEffe = string.Empty;
        public bool m_bExclusiveSelfInfoBoard = false;
        public bool m_bVIPOnlineAnnounce = false;
        public ushort m_nMaxFriendCount = 0;
        public ushort m_nBuyVitCount = 0;
        public ushort m_nChallengeChance = 0;
        public int m_nMoney = 0;
        public List<RewardItemElem> m_listItem = new List<RewardItemElem>();

        /// <summary>
        /// Reads a ushort count and then that many RewardItemElem entries. A count of 0 yields an
        /// empty list, and a fresh list is always returned, so the field it is assigned to loses
        /// its previous contents.
        /// </summary>
        static List<RewardItemElem> DecodeItems(NetReadBuffer DataIn)
        {
            List<RewardItemElem> list = new List<RewardItemElem>();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                list.Add(item);
            }
            return list;
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetUShort();
            m_nExp = DataIn.GetInt();
            m_nBindMB = DataIn.GetInt();
            // The daily reward list sits between m_nBindMB and m_bSpeakerFontEffe: with a count of
            // 2, two items are decoded here before that bool is read.
            m_DailyRewards = DecodeItems(DataIn);
            m_bSpeakerFontEffe = DataIn.GetBool();
            m_nExpRateBonus = DataIn.GetUShort();
            m_nRoleNameColor = DataIn.GetInt();
            m_bCanKickRoomPlayer = DataIn.GetBool();
            m_bExclusiveRoomAction = DataIn.GetBool();
            m_bEnterRoomSoundEffe = DataIn.GetBool();
            m_strEnterRoomViewEffe = DataIn.GetPerfixString();
            m_bExclusiveSelfInfoBoard = DataIn.GetBool();
            m_bVIPOnlineAnnounce = DataIn.GetBool();
            m_nMaxFriendCount = DataIn.GetUShort();
            m_nBuyVitCount = DataIn.GetUShort();
            m_nChallengeChance = DataIn.GetUShort();
            m_nMoney = DataIn.GetInt();
            // The second item list is the last field read.
            m_listItem = DecodeItems(DataIn);
        }
    }
}
