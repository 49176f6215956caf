/*
 * Registers the server-to-client messages of quests, fresher quests, red envelopes, activeness,
 * check-in, luck draw, puzzles, magic arrays, experience cards, festival gifts and online rewards.
 * Each Register call pairs one GameMsgType key with the static CreateMsg of a decoding class,
 * which returns a new, empty instance of that class. The using directives let these classes appear
 * by their short names, so a class moved to a namespace not listed here needs a matching using
 * directive.
 */
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.LuckDraw;
using LoveDance.Client.Network.MagicArray;
using LoveDance.Client.Network.Puzzle;
using LoveDance.Client.Network.Quest;
using LoveDance.Client.Network.RedEnvelope;
using LoveDance.Client.Network.SignIn;

namespace LoveDance.Client.Network
{
    public static partial class GameMsgFactory
    {
        /// <summary>
        /// Being a static partial void method, if this body were dropped from the build its calls
        /// would compile away and none of these types would be registered.
        /// </summary>
        static partial void RegisterActivities()
        {
            Register(GameMsgType.MSG_S2C_GetQuestList, GameMsg_S2C_GetQuestList.CreateMsg);
            Register(GameMsgType.MSG_S2C_AcceptQuestResult, GameMsg_S2C_AcceptQuestResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetQuestStateRes, GameMsg_S2C_GetQuestStateRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetQuestRewardResult, GameMsg_S2C_GetQuestRewardResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_SendFresherQuest, GameMsg_S2C_SendFresherQuest.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, GameMsg_S2C_GetFresherQuestRewardSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_UnRewardFresherQuest, GameMsg_S2C_UnRewardFresherQuest.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetRedEnvelopeListResult, GameMsg_S2C_GetRedEnvelopeListResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_OpenRedEnvelopeResult, GameMsg_S2C_OpenRedEnvelopeResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_UpdateAnonymity, GameMsg_S2C_UpdateAnonymity.CreateMsg);
            Register(GameMsgType.MSG_S2C_NewRedEnvelopeNotice, GameMsg_S2C_NewRedEnvelopeNotice.CreateMsg);
            // The key and class names differ here, so trace this message by its GameMsgType value
            // rather than by the class name.
            Register(GameMsgType.MSG_S2C_UpdateRedEnvelopeNum, GameMsg_S2C_UpdateCanGetRedEnevlopeNum.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetActivenessDataRes, GameMsg_S2C_GetActivenessDataRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetActivenessRewardRes, GameMsg_S2C_GetActivenessRewardRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetCheckInInfoResult, GameMsg_S2C_GetCheckInInfoResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_CheckInSuc, GameMsg_S2C_CheckInSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncLuckDrawRes, GameMsg_S2C_SyncLuckDrawRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncLuckExchangeRes, GameMsg_S2C_SyncLuckExchangeRes.CreateMsg);
            // The success and failure of a luck draw use separate keys, each with its own class.
            Register(GameMsgType.MSG_S2C_DoLuckDrawSuc, GameMsg_S2C_DoLuckDrawSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_DoLuckDrawFail, GameMsg_S2C_DoLuckDrawFail.CreateMsg);
            // MSG_S2C_GetPuzzleInfoSuc is decoded by GameMsg_S2C_SyncPuzzleData; the class name
            // doesn't follow the key.
            Register(GameMsgType.MSG_S2C_GetPuzzleInfoSuc, GameMsg_S2C_SyncPuzzleData.CreateMsg);
            Register(GameMsgType.MSG_S2C_FillPuzzleSuc, GameMsg_S2C_FillPuzzleSuc.CreateMsg);
            Register(GameMsgType.MSG_S2C_NoticeFreeCallMagicArray, GameMsg_S2C_NoticeFreeCallMagicArray.CreateMsg);
            Register(GameMsgType.MSG_S2C_SyncMagicArrayConfig, GameMsg_S2C_SyncMagicArrayConfig.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestCallMagicArrayRes, GameMsg_S2C_RequestCallMagicArrayRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_RequestExchangeListRes, GameMsg_S2C_RequestExchangeListRes.CreateMsg);
            Register(GameMsgType.MSG_S2C_ExperienceCardInfo, GameMsg_S2C_ExperienceCardInfo.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetFestivalFreeGiftInfoResult, GameMsg_S2C_GetFestivalFreeGiftInfoResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetFestivalWishInfoResult, GameMsg_S2C_GetFestivalWishInfoResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetFestivalBlessInfoResult, GameMsg_S2C_GetFestivalBlessInfoResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetExtraActivityInfoResult, GameMsg_S2C_GetExtraActivityInfoResult.CreateMsg);
            Register(GameMsgType.MSG_S2C_GetOnlineRewardSuc, GameMsg_S2C_GetOnlineRewardSuc.CreateMsg);
        }
    }
}
