/*
 * Decodes a full lantern stage record that an enclosing message reads from a shared buffer.
 * doDecode reads ten fixed fields in order, then three counted lists: reward items, lantern pieces
 * and target strings. Each list is cleared first, so a reused record holds only the new data. The
 * reads must match the sender's layout exactly, or every later value is misread.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.Lantern;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A lantern stage in full: its song (name, mode, level), the stars gained, whether a boss holds
    /// it, the crystals it costs, the item (and how many) that skips it, its rewards (diamonds, items,
    /// lantern pieces) and its targets.
    /// </summary>
    public class LanternStageInfo
    {
        public byte m_StageIndex = 0;
        public string m_SongName = string.Empty;
        public byte m_SongMode = 0;
        public byte m_SongLevel = 0;
        public byte m_StarGained = 0;
        public bool m_IsBossStage = false;
        public int m_CrystalNeed = 0;
        public uint m_SkipItemID = 0;
        public int m_SkipItemNeed = 0;
        public int m_Money = 0;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public List<LanternPieceRewardInfo> m_PieceRewardList = new List<LanternPieceRewardInfo>();
        public List<string> m_TargetInfo = new List<string>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_StageIndex = DataIn.GetByte();
            m_SongName = DataIn.GetPerfixString();
            m_SongMode = DataIn.GetByte();
            m_SongLevel = DataIn.GetByte();
            m_StarGained = DataIn.GetByte();
            m_IsBossStage = DataIn.GetBool();
            // From here, four 4-byte values follow: crystals needed, skip item id, skip item count
            // and money. Only the skip item id is unsigned.
            m_CrystalNeed = DataIn.GetInt();
            m_SkipItemID = DataIn.GetUInt();
            m_SkipItemNeed = DataIn.GetInt();
            m_Money = DataIn.GetInt();
            // Clearing each list before filling stops a reused record from growing with every
            // decode.
            m_RewardList.Clear();
            ushort rewardListCount = DataIn.GetUShort();
            for (int i = 0; i < rewardListCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_RewardList.Add(item);
            }
            m_PieceRewardList.Clear();
            // This count is read only after every reward record has consumed its own fields.
            ushort pieceRewardListCount = DataIn.GetUShort();
            for (int i = 0; i < pieceRewardListCount; i++)
            {
                LanternPieceRewardInfo item = new LanternPieceRewardInfo();
                item.doDecode(DataIn);
                m_PieceRewardList.Add(item);
            }
            m_TargetInfo.Clear();
            // Targets are plain strings read with GetPerfixString, not records. For example, a
            // count of 2 adds two strings in the order they were sent.
            ushort targetInfoCount = DataIn.GetUShort();
            for (int i = 0; i < targetInfoCount; i++)
            {
                m_TargetInfo.Add(DataIn.GetPerfixString());
            }
        }
    }
}
