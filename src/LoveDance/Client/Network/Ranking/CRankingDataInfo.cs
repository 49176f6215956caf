using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Ranking
{
    /// <summary>
    /// An entry of a ranking: its rank and its players (one, or two for a couple). For a couple,
    /// SmallRoleId names the role shown as the girl; 0 keeps each role's own sex. Value is what the
    /// leaderboard ranks by.
    /// </summary>
    public class CRankingDataInfo
    {
        public ushort Rank = 0;
        public uint SmallRoleId = 0;
        public uint Value = 0;
        public List<CRankingPlayerInfo> PersonInfos = new List<CRankingPlayerInfo>();

        public void doDecode(NetReadBuffer DataIn)
        {
            Rank = DataIn.GetUShort();
            SmallRoleId = DataIn.GetUInt();
            Value = DataIn.GetUInt();

            PersonInfos.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                CRankingPlayerInfo info = new CRankingPlayerInfo();
                info.doDecode(DataIn);
                PersonInfos.Add(info);
            }
        }
    }
}
