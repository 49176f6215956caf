/*
 * Registers the server-to-client messages for mall, friends, mail, the info center and VIP with
 * the message factory, pairing each GameMsgType with the CreateMsg method of its decoding class.
 * The Friend, Mall and VIP namespaces are imported. The mail and info center classes are written
 * with full namespace paths because their namespaces are not imported.
 */
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.VIP;

namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        /// <summary>
        /// This is a static partial void, so it takes effect only when another part of
        /// GameMsgFactory calls RegisterSocial. No message type is listed twice in it.
        /// </summary>
        static partial void RegisterSocial()
        {
            Register(GameMsgType.MSG_S2C_NearbyPlayers, GameMsg_S2C_NearbyPlayers.CreateMsg);
            // Several entries map a message name to a class with a different name, as here with
            // MALL_GETGOODSRESULT and GameMsg_S2C_MallGoodsInfo, so find the decoder through this
            // table rather than by matching names.
            Register(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, GameMsg_S2C_MallGoodsInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_MALL_ALL_GOODS, GameMsg_S2C_AllMallGoodsInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_MallSomeGoodsResult, GameMsg_S2C_MallSomeGoodsResult.CreateMsg);
            // This type's name starts with Msg_ rather than MSG_, and its class sits in the MsgBox
            // namespace, hence the full path.
            Register(GameMsgType.Msg_S2C_InfoCenterGetIDRes, LoveDance.Client.Network.MsgBox.GameMsg_S2C_InfoCenterGetIDRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_MallMallBeAskedFor, GameMsg_S2C_MallMallBeAskedFor.CreateMsg);
            Register(GameMsgType.MSG_S2C_MALL_DESIRERESULT, GameMsg_S2C_MallDesireResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_MALL_BUYRESULT, GameMsg_S2C_MallMallBuyResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_MallSpecialInfo, GameMsg_S2C_MallSpecialInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_GroupBuyingPage, GameMsg_S2C_GroupBuyingPage.CreateMsg);
            Register(GameMsgType.MSG_S2C_LimitedEditionPage, GameMsg_S2C_LimitedEditionPage.CreateMsg);
            Register(GameMsgType.MSG_S2C_MallSpecialBuyItemResult, GameMsg_S2C_MallSpecialBuyItemResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_AuctionPage, GameMsg_S2C_AuctionPage.CreateMsg);
            Register(GameMsgType.MSG_S2C_ADDBLACKLISTSUCC, GameMsg_S2C_AddBlackListSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_SENDFRIENDAPPLYSUC, GameMsg_S2C_SendFriendApplySuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, GameMsg_S2C_GetTempListPlayerOnlineInfoSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_MALL_EnterMallRes, GameMsg_S2C_EnterMallRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_MALL_CAN_SHARE, GameMsg_S2C_CanSocialShareFirst.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetMailBox, LoveDance.Client.Network.Mail.GameMsg_S2C_GetMailBox.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetMailInfo, LoveDance.Client.Network.Mail.GameMsg_S2C_GetMailInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_UnReadMail, LoveDance.Client.Network.Mail.GameMsg_S2C_UnReadMail.CreateMsg);
            Register(GameMsgType.MSG_S2C_SendMailResult, LoveDance.Client.Network.Mail.GameMsg_S2C_SendMailResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_DeleteMailResult, LoveDance.Client.Network.Mail.GameMsg_S2C_DeleteMailResult.CreateMsg);
            // PERSON_BOARD_INFO_RESULT is decoded by GameMsg_S2C_GetPersonInfoResult, another
            // place where the two names differ.
            Register(GameMsgType.MSG_S2C_PERSON_BOARD_INFO_RESULT, GameMsg_S2C_GetPersonInfoResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateVIPInfo, GameMsg_S2C_UpdateVIPInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_GainUCVIPRewardSuc, GameMsg_S2C_GetUCVIPRewardSuc.CreateMsg);
            // The UC VIP reward state and detail each have separate success and failure types, so
            // each outcome arrives as a distinct class.
            Register(GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, GameMsg_S2C_UCVIPStateSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetUCVIPRewardStatueFail, GameMsg_S2C_UCVIPStateFail.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc, GameMsg_S2C_GetUCVIPRewardDetailSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail, GameMsg_S2C_GetUCVIPRewardDetailFail.CreateMsg);
        }
    }
}
