using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Activeness
{
    /// <summary>
    /// One box of the day's activeness rewards (ActivenessData): it opens once the day's points
    /// reach MinActiveness, and Recived tells whether it was taken.
    /// </summary>
    public class ActivenessRewardInfo
    {
        public ushort Index = 0;
        public ushort MinActiveness = 0;
        public bool Recived = false;
        public List<RewardItemElem> RewardElemList = new List<RewardItemElem>();
        public uint Money = 0;
        public uint BindMCoin = 0;

        /// <summary>
        /// Index, points needed, taken flag, the ushort count of items and the items, money, bound
        /// coin.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            Index = DataIn.GetUShort();
            MinActiveness = DataIn.GetUShort();
            Recived = DataIn.GetBool();
            RewardElemList.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                RewardElemList.Add(item);
            }
            Money = DataIn.GetUInt();
            BindMCoin = DataIn.GetUInt();
        }
    }
}
