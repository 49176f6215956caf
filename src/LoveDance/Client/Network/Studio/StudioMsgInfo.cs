/*
 * Reads a studio snapshot from a buffer its caller passes in: five fixed fields, then three
 * ushort-counted lists in turn, guests as StudioMsgPlayer, owned group actions as raw ushort ids,
 * and NPCs as StudioMsgNPCInfo. Every read continues in the same buffer, so the order here must
 * match the sender's.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// The studio as the server sends it on entering: its id, name, type (a StudioType), the seconds
    /// left, the curtain, the players, the group actions owned, and the NPCs.
    /// </summary>
    public class StudioMsgInfo
    {
        public uint m_nStudioId = 0;
        public string m_strStudioName = string.Empty;
        public byte m_nStudioType = 0;
        public uint m_nStudioTimeRemain = 0;
        public ushort m_StudioCurtainID = 0;
        public List<StudioMsgPlayer> m_GuestList = new List<StudioMsgPlayer>();
        public List<ushort> m_OwnedGroupAction = new List<ushort>();
        public List<StudioMsgNPCInfo> m_NPCList = new List<StudioMsgNPCInfo>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nStudioId = DataIn.GetUInt();
            m_strStudioName = DataIn.GetPerfixString();
            m_nStudioType = DataIn.GetByte();
            m_nStudioTimeRemain = DataIn.GetUInt();
            m_StudioCurtainID = DataIn.GetUShort();
            // Each list is cleared before its count is read, so a reused object keeps nothing from
            // an earlier studio.
            m_GuestList.Clear();
            ushort guestListCount = DataIn.GetUShort();
            for (int i = 0; i < guestListCount; i++)
            {
                StudioMsgPlayer item = new StudioMsgPlayer();
                item.doDecode(DataIn);
                m_GuestList.Add(item);
            }
            m_OwnedGroupAction.Clear();
            // Group actions have no entry type and each is one ushort, so counts of 2 guests, 3
            // actions and 0 NPCs read two players, three ushorts and no NPCs.
            ushort ownedGroupActionCount = DataIn.GetUShort();
            for (int i = 0; i < ownedGroupActionCount; i++)
            {
                m_OwnedGroupAction.Add(DataIn.GetUShort());
            }
            m_NPCList.Clear();
            ushort nPCListCount = DataIn.GetUShort();
            for (int i = 0; i < nPCListCount; i++)
            {
                StudioMsgNPCInfo item = new StudioMsgNPCInfo();
                item.doDecode(DataIn);
                m_NPCList.Add(item);
            }
        }
    }
}
