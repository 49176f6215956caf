using LoveDance.Client.Common;
using LoveDance.Client.Common.LogManager;
using LoveDance.Client.Network;
using LoveDance.Client.Data;
using LoveDance.Client.Network.Handbook;

namespace LoveDance.Client.Logic.Handbook
{
    public class HandbookLogic : BaseLogic
    {
        public HandbookLogic(NetMsgObserver netObserver) : base(netObserver) { }

        #region 注册网络消息
        public override void RegistNetMessage()
        {
            // The handler casts to the costume info reply, so this message id must stay paired
            // with that type.
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestHandbookCostumeInfo, OnHandbookCostumeInfo);

        }
        #endregion

        #region 创建这个逻辑对象
        public static HandbookLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new HandbookLogic(netObserver);
        }
        #endregion

        #region 网络处理消息
        private void OnHandbookCostumeInfo(GameMsgBase msg)
        {
            // A reply of another type becomes null, and Serialize then ignores it.
            GameMsg_S2C_RequestHandbookCostumeInfo response = msg as GameMsg_S2C_RequestHandbookCostumeInfo;
            HandbookData.Serialize(response);
        }

        #endregion

    }
}
