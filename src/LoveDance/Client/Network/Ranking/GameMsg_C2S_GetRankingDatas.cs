/*
 * Client request for one page of ranking data: the page and the page size as ushorts, then two
 * type bytes.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Ranking
{
    /// <summary>
    /// CurrentPage counts from 0.
    /// </summary>
    public class GameMsg_C2S_GetRankingDatas : GameMsgBase
    {
        public ushort CurrentPage = 0;
        public ushort PageSize = 0;
        public byte RankingDetailType = 0;
        public byte TypeId = 0;

        public GameMsg_C2S_GetRankingDatas()
            : base((int)GameMsgType.MSG_C2S_GetRankingDatas)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // CurrentPage 2 with PageSize 10 asks for the third page; doEncode sends the values
            // without checking that PageSize is above 0.
            DataOut.PutUShort(CurrentPage);
            DataOut.PutUShort(PageSize);
            DataOut.PutByte(RankingDetailType);
            DataOut.PutByte(TypeId);

            return true;
        }
    }
}
