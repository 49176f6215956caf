// Stand-in of the game server: recharge and VIP. A recharge goes to the payment stand-in (the platform SDK's
// stand-in, UnityEngine's Android bridge, which reaches nothing), so nothing is ever paid and no money is added;
// the role's VIP state and its cumulative recharge (res/Data/RechargeReward.txt: the targets) are kept here.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        public ushort VipLevel;
        public int VipExp;
        /// <summary>
        /// The points recharged in all, and the cumulative recharge targets whose rewards were taken.
        /// </summary>
        public int Recharged;
        public readonly List<int> RechargeRewardsTaken = new List<int>();
        /// <summary>
        /// The handbook states the role set: costume id (shifted 8) with the state (1 like, 2 dislike, 3 collect).
        /// </summary>
        public readonly HashSet<ulong> CostumeStates = new HashSet<ulong>();
    }

    public partial class Session
    {
        static partial void AddRechargeRequests()
        {
            Add(GameMsgType.MSG_C2S_GetLongActingRechargeInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetLongActingRechargeInfo), (s, m) => s.OnGetLongActingRechargeInfo());
            // the month card asked for at login: the client reads no reply of it, the stand-in sells none
            Add(GameMsgType.MSG_C2S_RequestMonthCard, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_RequestMonthCard), (s, m) => { });
        }

        /// <summary>
        /// The role's cumulative recharge and each target of res/Data/RechargeReward.txt, taken or not.
        /// </summary>
        private void OnGetLongActingRechargeInfo()
        {
            if (Role == null)
            {
                return;
            }
            GameMsg_S2C_GetLongActingRechargeInfo reply = new GameMsg_S2C_GetLongActingRechargeInfo();
            reply.m_nTotal = Role.Recharged;
            foreach (string[] row in Tables.Rows("RechargeReward.txt"))
            {
                int target = int.Parse(row[0]);
                reply.m_Targets.Add(new KeyValuePair<int, bool>(target, Role.RechargeRewardsTaken.Contains(target)));
            }
            Send(reply);
        }
    }
}
