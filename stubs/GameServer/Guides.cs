// Stand-in of the game server: a role's guides (the mode teaching, the dance animation, the step of the
// process guide, the function guides it finished), sent in its attributes and kept as the client reports them.
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        public bool TeachGuideDone;
        public bool DanceAniDone;
        /// <summary>
        /// The process guide's step (the client's ProcGuide): None, so a role enters the world straight away
        /// (the welcome scene before it is played by state machines that don't run here).
        /// </summary>
        public ProcGuide ProcGuideStep = ProcGuide.None;
        /// <summary>
        /// The function guides finished, as PlayerAttr's GuideFlag_* bits read them.
        /// </summary>
        public uint GuideFlags;
    }

    public partial class Session
    {
        /// <summary>
        /// The item bag's guide as the bag reports it (GameMsg_C2S_RequestGuideFinish), and its bit in the
        /// role's guide flags (PlayerAttr.GuideFlag_ItemBag).
        /// </summary>
        private const uint ItemBagGuideType = 2;
        private const uint ItemBagGuideFlag = 1;

        static partial void AddGuideRequests()
        {
            Add(GameMsgType.MSG_C2S_CompleteTeachGuide, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_CompleteTeachGuide), (s, m) => s.OnCompleteTeachGuide());
            Add(GameMsgType.MSG_C2S_CompleteProcGuide, () => new GameMsg_C2S_Level(GameMsgType.MSG_C2S_CompleteProcGuide), (s, m) => s.OnCompleteProcGuide(((GameMsg_C2S_Level)m).m_nLevel));
            Add(GameMsgType.MSG_C2S_RequestGuideFinish, () => new GameMsg_C2S_GuideType(), (s, m) => s.OnRequestGuideFinish(((GameMsg_C2S_GuideType)m).m_nGuideType));
        }

        private void OnCompleteTeachGuide()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            m_World.Locked(() => role.TeachGuideDone = true);
            Send(new GameMsg_S2C_NoBody(GameMsgType.MSG_S2C_CompleteTeachGuideSuc));
        }

        private void OnCompleteProcGuide(int step)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            m_World.Locked(() => role.ProcGuideStep = (ProcGuide)step);
            Send(new GameMsg_S2C_NoBody(GameMsgType.MSG_S2C_CompleteProcGuideSuc));
        }

        private void OnRequestGuideFinish(uint guideType)
        {
            Role role = Role;
            if (role == null || guideType != ItemBagGuideType)
            {
                return;
            }
            m_World.Locked(() => role.GuideFlags |= ItemBagGuideFlag);
        }
    }
}
