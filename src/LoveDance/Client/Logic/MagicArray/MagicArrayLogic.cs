/*
 * Connects four magic-array server messages to MagicArrayData. A config sync rebuilds the whole
 * cache and an exchange-list reply stores the exchange list. A free-call notice and a successful
 * call reply each adjust one entry's cooldown and the held free-call index.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Network.MagicArray;

namespace LoveDance.Client.Logic.MagicArray
{
    public class MagicArrayLogic : BaseLogic
    {
        public MagicArrayLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();


            // S2C_NoticeFreeCallMagicArray
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeFreeCallMagicArray, OnNoticeFreeCall);

            // S2C_SyncMagicArrayConfig
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncMagicArrayConfig, OnSyncMagicArrayConfig);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCallMagicArrayRes, OnGetCallMagicArrayRes);

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestExchangeListRes, OnGetExchangeList);
        }

        public static MagicArrayLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new MagicArrayLogic(netObserver);
        }

        private void OnNoticeFreeCall(GameMsgBase msg)
        {
            GameMsg_S2C_NoticeFreeCallMagicArray castMsg = (GameMsg_S2C_NoticeFreeCallMagicArray)msg;
            // The notice marks the index ready both in the held index, kept only if lowest, and by
            // zeroing its cooldown, so HasFreeCallByIndex agrees.
            MagicArrayData.SetFreeCallIndex(castMsg.m_nIndex);

            MagicArrayInfo info = MagicArrayData.GetMagicArrayInfoByIndex(castMsg.m_nIndex);
            if(info != null)
            {
                info.m_nFreeChanceCD = 0;
            }
        }

        private void OnSyncMagicArrayConfig(GameMsgBase msg)
        {
            GameMsg_S2C_SyncMagicArrayConfig castMsg = (GameMsg_S2C_SyncMagicArrayConfig)msg;
            MagicArrayData.SerializeMagicArrayConfig(castMsg.m_nExchangeMoneyType, castMsg.m_mExchangeMoneyCount, castMsg.m_ListMagicArray);
        }

        private void OnGetCallMagicArrayRes(GameMsgBase msg)
        {
            GameMsg_S2C_RequestCallMagicArrayRes castMsg = (GameMsg_S2C_RequestCallMagicArrayRes)msg;
            // Only an error type of 0 changes state; any other value leaves the cache untouched.
            if(castMsg.m_nErrorType == 0)
            {
                MagicArrayInfo info = MagicArrayData.GetMagicArrayInfoByIndex(castMsg.m_nIndex);
                if (info != null)
                {
                    // The entry takes the cooldown sent by the server, which UpdateCDTime then
                    // counts down.
                    info.m_nFreeChanceCD = castMsg.m_nFreeCallCD;
                }
                // If the called array was the held index, it is cleared and recomputed from
                // entries still ready; e.g. with 2 just called and 4 ready, the held index becomes
                // 4.
                if (MagicArrayData.m_nCurFreeCallIndex == castMsg.m_nIndex)
                {
                    MagicArrayData.m_nCurFreeCallIndex = 0;
                    MagicArrayData.CheckFreeCallIndex();
                }
            }
        }

        private void OnGetExchangeList(GameMsgBase msg)
        {
            GameMsg_S2C_RequestExchangeListRes castMsg = (GameMsg_S2C_RequestExchangeListRes)msg;
            MagicArrayData.SerializeMagicArrayExchange(castMsg.m_nLwCoinID, castMsg.m_ListExchangeItem);
        }
    }
}
