/*
 * Decodes the day's activeness in this order: a ushort point total, a ushort-counted task list,
 * then a ushort-counted reward box list. Both lists are cleared before filling, so decoding again
 * replaces them.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.Activeness;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// The day's activeness: points so far, the tasks and the reward boxes.
    /// </summary>
    public class GameMsg_S2C_GetActivenessDataRes : GameMsgBase
    {
        public ushort DayActiveness = 0;
        public List<ActivenessItemInfo> ActivenessList = new List<ActivenessItemInfo>();
        public List<ActivenessRewardInfo> RewardList = new List<ActivenessRewardInfo>();

        public GameMsg_S2C_GetActivenessDataRes()
            : base((int)GameMsgType.MSG_S2C_GetActivenessDataRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            DayActiveness = DataIn.GetUShort();
            ActivenessList.Clear();
            // The same count variable is reused for the reward list below. Each list is preceded
            // by its own count on the wire.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                ActivenessItemInfo item = new ActivenessItemInfo();
                item.doDecode(DataIn);
                ActivenessList.Add(item);
            }
            RewardList.Clear();
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                ActivenessRewardInfo reward = new ActivenessRewardInfo();
                // Each reward box decodes its own fields from the shared buffer, right after the
                // tasks.
                reward.doDecode(DataIn);
                RewardList.Add(reward);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivenessDataRes();
        }
    }
}
