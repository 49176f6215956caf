/*
 * Decodes the message sent when a lantern stage ends. doDecode first reads five fixed fields, then
 * four counted lists in a fixed order: rewards, pieces, player scores and targets. Each list
 * starts with a ushort count, and its entries are records that decode themselves from the same
 * buffer. One count variable is reused for all four lists, so each count must be read just before
 * its own entries. CreateMsg supplies the empty instance that doDecode fills.
 */
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// The end of a lantern stage: won or not, the stars, experience and money won, whether a story
    /// follows, the rewards and pieces won, every player's score and the stage's targets.
    /// </summary>
    public class GameMsg_S2C_LanternStageEnd : GameMsgBase
    {
        public bool m_IsSuc = false;
        public byte m_Star = 0;
        public uint m_Exp = 0;
        public int m_Money = 0;
        public bool m_HasEndStroy = false;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public List<LanternPieceRewardInfo> m_PieceRewardList = new List<LanternPieceRewardInfo>();
        public List<LanternStageEndInfo> m_PlayerScore = new List<LanternStageEndInfo>();
        public List<LanternTargetInfo> m_TargetInfo = new List<LanternTargetInfo>();

        public GameMsg_S2C_LanternStageEnd()
            : base((int)GameMsgType.MSG_S2C_LanternStageEnd)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsSuc = DataIn.GetBool();
            m_Star = DataIn.GetByte();
            m_Exp = DataIn.GetUInt();
            m_Money = DataIn.GetInt();
            // m_HasEndStroy ends the fixed-size head of the message; everything after it is a
            // counted list.
            m_HasEndStroy = DataIn.GetBool();

            // This first count sizes the reward list; a count of zero skips straight to the piece
            // count.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem reward = new RewardItemElem();
                reward.doDecode(DataIn);
                m_RewardList.Add(reward);
            }

            // This count can only be reached once every reward record has consumed exactly its own
            // fields. If RewardItemElem read a different amount, this and every later value would
            // be read from the wrong place.
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                LanternPieceRewardInfo piece = new LanternPieceRewardInfo();
                piece.doDecode(DataIn);
                m_PieceRewardList.Add(piece);
            }

            // Each LanternStageEndInfo holds one player's result. For example, a count of 3 adds
            // three scores in the order they were sent.
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                LanternStageEndInfo score = new LanternStageEndInfo();
                score.doDecode(DataIn);
                m_PlayerScore.Add(score);
            }

            // The targets come last, so the whole message has been consumed once this loop ends.
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                LanternTargetInfo target = new LanternTargetInfo();
                target.doDecode(DataIn);
                m_TargetInfo.Add(target);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LanternStageEnd();
        }
    }
}
