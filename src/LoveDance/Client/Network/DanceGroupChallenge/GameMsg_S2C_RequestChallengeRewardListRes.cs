/*
 * Decodes the reward list as a ushort count followed by that many StoreyReward records, each of
 * which reads itself from the buffer.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// The stages whose rewards the role may take.
    /// </summary>
    public class GameMsg_S2C_RequestChallengeRewardListRes : GameMsgBase
    {
        public List<StoreyReward> m_ListRewardStorey = new List<StoreyReward>();

        public GameMsg_S2C_RequestChallengeRewardListRes()
            : base((int)GameMsgType.MSG_S2C_RequestChallengeRewardListRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A count of 0 leaves the list empty, and at most 65535 entries can come. The list is
            // never cleared, so decoding the same instance twice appends the second batch.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                StoreyReward item = new StoreyReward();
                item.doDecode(DataIn);
                m_ListRewardStorey.Add(item);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChallengeRewardListRes();
        }
    }
}
