using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Ranking
{
    /// <summary>
    /// A page of a ranking: the player's own rank (0: not ranked), the number of entries of all
    /// pages, the page (from 0) and its entries.
    /// </summary>
    public class GameMsg_S2C_GetRankingDatasSuc : GameMsgBase
    {
        public ushort MyRanking = 0;
        public ushort Total = 0;
        public ushort CurrentPage = 0;
        public List<CRankingDataInfo> RankingDatas = new List<CRankingDataInfo>();

        public GameMsg_S2C_GetRankingDatasSuc()
            : base((int)GameMsgType.MSG_S2C_GetRankingDatasSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            MyRanking = DataIn.GetUShort();
            Total = DataIn.GetUShort();
            CurrentPage = DataIn.GetUShort();

            RankingDatas.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                CRankingDataInfo info = new CRankingDataInfo();
                info.doDecode(DataIn);
                RankingDatas.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRankingDatasSuc();
        }
    }
}
