using LoveDance.Client.Network;

namespace LoveDance.Client.Data.Quest
{
    /// <summary>
    /// The new-guide part of a quest's static record: the guide step it drives and the NPC dialogs
    /// shown when it starts and ends.
    /// </summary>
    public class CQuestDocGuide
    {
        public byte GuideStep = 0;
        public ushort GuideAction = 0;
        public int GuideParam = 0;
        public string GuideParam2 = string.Empty;
        public bool GuideIsForce = false;
        public string GuideTips = string.Empty;
        public string GuideStartNPCImage = string.Empty;
        public string GuideStartNPCContent = string.Empty;
        public string GuideEndNPCImage = string.Empty;
        public string GuideEndNPCContent = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            GuideStep = DataIn.GetByte();
            GuideAction = DataIn.GetUShort();
            GuideParam = DataIn.GetInt();
            GuideParam2 = DataIn.GetPerfixString();
            GuideIsForce = DataIn.GetBool();
            GuideTips = DataIn.GetPerfixString();
            GuideStartNPCImage = DataIn.GetPerfixString();
            GuideStartNPCContent = DataIn.GetPerfixString();
            GuideEndNPCImage = DataIn.GetPerfixString();
            GuideEndNPCContent = DataIn.GetPerfixString();
        }
    }
}
