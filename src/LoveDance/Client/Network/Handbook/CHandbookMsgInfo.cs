using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Handbook
{
    /// <summary>
    /// What players think of a handbook costume: likes, dislikes and how many collected it.
    /// </summary>
    public class CHandbookMsgInfo
    {
        public uint mHandbookID = 0;
        public int mLikeAmount = 0;
        public int mDislikeAmount = 0;
        public int mCollectAmount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            mHandbookID = DataIn.GetUInt();
            mLikeAmount = DataIn.GetInt();
            mDislikeAmount = DataIn.GetInt();
            mCollectAmount = DataIn.GetInt();
        }
    }
}
