// 文件名:ActivityXuliangUI_Control
// 主文件说明:处理活动许良专场界面的逻辑

using System.Collections;

using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Studio;
using LoveDance.Client.Logic;
using LoveDance.Client.Data.Studio;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.Amusement;
using LoveDance.Client.Network.Amusement;

/// <summary>
/// 处理活动许良专场界面的逻辑
/// </summary>
public class ActivityXuliangUI_Control : UIWnd
{
    #region 数据成员

    /// <summary>
    /// 许愿次数标签
    /// </summary>
    [SerializeField]
    private UILabel m_WishCountLabel;

    /// <summary>
    /// 许愿按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_WishButton;

    /// <summary>
    /// 许愿奖励物品列表
    /// </summary>
    [SerializeField]
    private FestivalUI_WishItemList m_WishItemList;

    /// <summary>
    /// 许良照片
    /// </summary>
    [SerializeField]
    private UITexture m_PhotoTexture;

    /// <summary>
    /// 礼包信息列表
    /// </summary>
    [SerializeField]
    private FestivalUI_FreeGiftType[] m_GiftGroup;

    /// <summary>
    /// Encounter-matching sub panel. SetAllInfo hides it, the encounter button shows it, and the
    /// match success and failure handlers pass their results to it. Every use checks it for null,
    /// so the window still works without it.
    /// </summary>
    [SerializeField]
    private UI_EncounterMatch_Ctrl m_EncounterMatch;

    /// <summary>
    /// 许良图片名
    /// </summary>
    private string mPhotoName = "xuliang";

    #endregion

    #region 重载函数

    /// <summary>
    /// 初始化
    /// </summary>
    private void Start()
    {
        // The handlers stay registered for the life of this object. Each one casts the base
        // message to the concrete type for its id, so the id and handler pairs must match.
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_GetFestivalGiftSuc, new NetMsgProcessor(OnGetGiftSuc));

        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_GetFestivalGiftFail, new NetMsgProcessor(OnGetGiftFail));

        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_FestivalWishSuc, new NetMsgProcessor(OnWishSuc));

        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_FestivalWishFail, new NetMsgProcessor(OnWishFail));

        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_CreateStudioFail, new NetMsgProcessor(OnStudioCreateFail));

        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_TryEnterMyStudioFail, new NetMsgProcessor(OnTryEnterMyStudioFail));

        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestEncounterMatchSuc, new NetMsgProcessor(OnEncounterMatchSuc));
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_RequestEncounterMatchFail, new NetMsgProcessor(OnEncounterMatchFail));
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="wndData">窗口参数</param>
    public override void OnShowWnd(WndData wndData)
    {
        // 请求场次活动
        RequestFestivalAcitivity();
        // The request goes out first and the coroutine then polls the loaded flags. Data already
        // loaded from an earlier opening sends no request, and SetAllInfo moves straight on to
        // loading the photo.
        StartCoroutine(SetAllInfo());
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public override void OnHideWnd()
    {
        // 释放照片纹理
        if (m_PhotoTexture != null)
        {
            // The texture is detached before it is released, so the UITexture holds no reference
            // to a texture the loader has freed.
            m_PhotoTexture.mainTexture = null;
            ExtraLoader.ReleaseExtraTexture(mPhotoName);
        }

        base.OnHideWnd();
    }

    #endregion

    #region 内部函数

    /// <summary>
    /// 请求场次活动信息
    /// </summary>
    private void RequestFestivalAcitivity()
    {
        // 请求免费礼包
        if (!AllActivityData.m_FreeGiftInfo.m_HasSerialize)
        {
            // Each request is sent only while its data is not yet loaded, so reopening the window
            // reuses data already received. These same four flags are what SetAllInfo waits on.
            GameMsg_C2S_GetFestivalFreeGiftInfo msg = new GameMsg_C2S_GetFestivalFreeGiftInfo();
            NetworkMgr.SendMsg(msg);
        }

        // 请求许愿信息
        if (!AllActivityData.m_WishInfo.m_HasSerialize)
        {
            GameMsg_C2S_GetFestivalWishInfo msg = new GameMsg_C2S_GetFestivalWishInfo();
            NetworkMgr.SendMsg(msg);
        }

        // 请求祝福留言
        if (!AllActivityData.m_BlessInfo.m_HasSerialize)
        {
            GameMsg_C2S_GetFestivalBlessInfo msg = new GameMsg_C2S_GetFestivalBlessInfo();
            NetworkMgr.SendMsg(msg);
        }

        // 请求活动扩展信息
        if (!ActivityExtraData.m_HasSerialize)
        {
            GameMsg_C2S_GetExtraActivityInfo msg = new GameMsg_C2S_GetExtraActivityInfo();
            NetworkMgr.SendMsg(msg);
        }
    }

    /// <summary>
    /// 领取礼品成功
    /// </summary>
    /// <param name="msg">消息参数</param>
    private void OnGetGiftSuc(GameMsgBase msg)
    {
        // The gift list and gold amount go to the shared reward window, and then the gift slots
        // are redrawn from AllActivityData.
        GameMsg_S2C_GetFestivalGiftSuc msgReceive = (GameMsg_S2C_GetFestivalGiftSuc)msg;

        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.FestivalFreeGift;
        param.m_str = "";
        param.m_rewards = msgReceive.m_GiftList;
        param.AddMoney(Money_Type.GoldCoin, (uint)msgReceive.m_GiftMoney);
        UIMgr.ShowUISync(UIFlag.UI_Reward, param);

        // 刷新界面
        SetFreeGiftInfo();
    }

    /// <summary>
    /// 领取礼品失败
    /// </summary>
    /// <param name="msg">消息参数</param>
    private void OnGetGiftFail(GameMsgBase msg)
    {
        // The tips key is built from the numeric error code, so code 3 looks up
        // "Festival_FreeGift_Error_3". The tips table needs one entry per code.
        GameMsg_S2C_GetFestivalGiftFail msgReceive = (GameMsg_S2C_GetFestivalGiftFail)msg;

        // 弹出提示框
        string strTips = SystemTips.GetTipsContent("Festival_FreeGift_Error_" + msgReceive.m_ErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(strTips, null);
    }

    /// <summary>
    /// 许愿成功
    /// </summary>
    /// <param name="msg">消息参数</param>
    private void OnWishSuc(GameMsgBase msg)
    {
        // The wish panel is refreshed before the reward window opens, so the count label and
        // button already show the new state behind it.
        GameMsg_S2C_FestivalWishSuc msgReceive = (GameMsg_S2C_FestivalWishSuc)msg;

        // 刷新界面
        SetWishInfo();

        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.FestivalWish;
        param.m_str = "";
        param.AddMoney(Money_Type.GoldCoin, (uint)msgReceive.m_GiftMoney);
        param.m_rewards = msgReceive.m_GiftList;
        UIMgr.ShowUISync(UIFlag.UI_Reward, param);
    }

    /// <summary>
    /// 许愿失败
    /// </summary>
    /// <param name="msg">消息参数</param>
    private void OnWishFail(GameMsgBase msg)
    {
        GameMsg_S2C_FestivalWishFail msgReceive = (GameMsg_S2C_FestivalWishFail)msg;

        // 弹出提示框
        string strTips = SystemTips.GetTipsContent("Festival_Wish_Error_" + msgReceive.m_ErrorType.ToString());

        // 礼券不足
        if (msgReceive.m_ErrorType == (ushort)FestivalWishError.InsufficientCoupons)
        {
            // On the Yes button, 31024u is passed to OnGotoMallCart as its argument. It must stay
            // a uint literal, because OnGotoMallCart unboxes with (uint), and a boxed int would
            // throw InvalidCastException.
            TipsBoxMgr.ShowYesNoTipsBox(strTips, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 31024u, null, null);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(strTips, null);
        }
    }

    private void OnStudioCreateFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateStudioFail obj = (msg as GameMsg_S2C_CreateStudioFail);
        // Enum ToString gives the member name, or the plain number for a value the enum does not
        // define. The tips key then falls back to that number.
        CreateStudioError er = (CreateStudioError)obj.m_ErrorType;
        string strTipKey = "Studio_CreateFail_" + er.ToString();
        string strTip = SystemTips.GetTipsContent(strTipKey);
        TipsBoxMgr.ShowOKTipsBox(strTip);
    }

    private void OnTryEnterMyStudioFail(GameMsgBase msg)
    {
        GameMsg_S2C_TryEnterMyStudioFail obj = (msg as GameMsg_S2C_TryEnterMyStudioFail);
        // The key is built from the enum name under the exact prefix in the string below, so tips
        // entries must use that spelling.
        TryEnterMyStudioError er = (TryEnterMyStudioError)obj.m_ErrorType;
        string strTipKey = "Stuido_EnterRoomError_" + er.ToString();
        string strTip = SystemTips.GetTipsContent(strTipKey);
        TipsBoxMgr.ShowOKTipsBox(strTip);
    }

    /// <summary>
    /// Shared Buy callback. It takes one goods id as a boxed uint and opens the quick-order cart
    /// with just that id.
    /// </summary>
    private void OnGotoMallCart(object idObj)
    {
        uint id = (uint)idObj;

        var outType = CartControl.CartType.QuickOrder;
        System.Collections.Generic.List<uint> goodsList = new System.Collections.Generic.List<uint>();
        goodsList.Add(id);

        CartControl.CallMallCart(outType, goodsList);
    }

    /// <summary>
    /// 设置所有信息
    /// </summary>
    private IEnumerator SetAllInfo()
    {
        // The encounter panel starts hidden on every showing, until OnGotoEncounterClickEvent
        // opens it.
        if (m_EncounterMatch != null)
        {
            m_EncounterMatch.gameObject.SetActive(false);
        }

        // 等待数据返回
        while (!AllActivityData.m_FreeGiftInfo.m_HasSerialize || !AllActivityData.m_WishInfo.m_HasSerialize ||
            !AllActivityData.m_BlessInfo.m_HasSerialize || !ActivityExtraData.m_HasSerialize)
        {
            // The loop polls once per frame with no timeout. If any of the four responses never
            // arrives, the window stays here and ReadyShow is never set.
            yield return null;
        }

        // 设置免费礼包信息
        SetFreeGiftInfo();

        // 设置许愿信息
        SetWishInfo();

        // 初始化许良贴图
        IEnumerator itor = InitPhotoTexture(mPhotoName);
        // The nested coroutine is stepped by hand, one frame per step, so the photo finishes
        // loading inside this coroutine before ReadyShow is set. The values the inner coroutine
        // yields are dropped.
        while (itor.MoveNext())
        {
            yield return null;
        }

        ReadyShow = true;
    }

    /// <summary>
    /// 设置免费礼包信息
    /// </summary>
    private void SetFreeGiftInfo()
    {
        // 隐藏所有礼包
        for (int i = 0; i < m_GiftGroup.Length; i++)
        {
            // Every slot is hidden first, so after a refresh with fewer gifts the extra slots do
            // not stay visible.
            m_GiftGroup[i].gameObject.SetActive(false);
        }

        if (AllActivityData.m_FreeGiftInfo.m_ActivityOpen)
        {
            // Slot i shows entry i. With two entries, slots 0 and 1 become active and the rest
            // stay hidden. The entry count must not exceed m_GiftGroup.Length.
            for (int i = 0; i < AllActivityData.m_FreeGiftInfo.m_FreeGiftIndex.Count; i++)
            {
                m_GiftGroup[i].gameObject.SetActive(true);

                m_GiftGroup[i].SetFreeGift(AllActivityData.m_FreeGiftInfo.m_FreeGiftIndex[i]);
            }
        }
    }

    /// <summary>
    /// 设置许愿信息
    /// </summary>
    private void SetWishInfo()
    {
        // When the wish activity is closed, only the button is disabled. The label and item list
        // keep whatever they showed before.
        if (AllActivityData.m_WishInfo.m_ActivityOpen)
        {
            // 设置许愿次数
            m_WishCountLabel.text = SystemTips.GetTipsContent("Festival_WishCount",
                string.Empty, AllActivityData.m_WishInfo.m_WishCount.ToString());

            // 如果没有剩余次数，禁用许愿按钮
            if (AllActivityData.m_WishInfo.m_WishCount > 0)
            {
                // A count of 0 disables the button, and any positive count enables it.
                m_WishButton.isEnabled = true;
            }
            else
            {
                m_WishButton.isEnabled = false;
            }

            // 设置许愿物品列表
            m_WishItemList.InitItemList(AllActivityData.m_WishInfo.m_WishItemList,
                AllActivityData.m_WishInfo.m_WishMoney, AllActivityData.m_WishInfo.m_MysteriousGift);
        }
        else
        {
            // 禁用许愿按钮
            m_WishButton.isEnabled = false;
        }
    }

    /// <summary>
    /// 初始化许良贴图
    /// </summary>
    private IEnumerator InitPhotoTexture(string photoName)
    {
        // 请求纹理资源
        IEnumerator itor = ExtraLoader.LoadExtraTextureSync(photoName);
        // The atlas-loader pattern is used again: the load is stepped one frame at a time, then
        // the texture is fetched by the same name.
        while (itor.MoveNext())
        {
            yield return null;
        }

        Texture tex = ExtraLoader.GetExtraTexture(photoName);
        // A missing texture leaves the photo unchanged, and the window is still marked ready
        // below.
        if (tex != null)
        {
            // 设置图片纹理
            m_PhotoTexture.mainTexture = tex;

            // 设置图片大小
            m_PhotoTexture.transform.localScale = CommonFunc.GetTextureScale(tex);
        }

        // ReadyShow is also set here, so it becomes true once the photo load is attempted,
        // whatever the result.
        ReadyShow = true;
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    /// <param name="go">触发事件的GameObject</param>
    private void OnClickFreeGiftBtn(GameObject go)
    {
        if (go != null)
        {
            FestivalUI_FreeGiftType type = go.GetComponent<FestivalUI_FreeGiftType>();
            if (type != null)
            {
                // 请求领取免费礼包
                GameMsg_C2S_GetFestivalGift cmsg = new GameMsg_C2S_GetFestivalGift();
                // The FreeGiftType of the clicked slot is sent as a one-byte gift index. The
                // result comes back through OnGetGiftSuc or OnGetGiftFail.
                cmsg.m_Index = (byte)type.FreeGiftType;
                NetworkMgr.SendMsg(cmsg);
            }
        }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void OnCloseClickEvent()
    {
        // Opened as the Christmas tree's building (UI_Festival), it goes back to the world map.
        WorldScene worldScene = CSceneBehaviour.Current != null ? CSceneBehaviour.Current.GetComponent<WorldScene>() : null;
        // Without a current scene, or when opened under another flag, the window is simply hidden.
        if (UIID == UIFlag.UI_Festival && worldScene != null)
        {
            worldScene.LeaveBuilding(UIID);
        }
        else
        {
            UIMgr.HideUI(UIID);
        }
    }

    /// <summary>
    /// 点击许愿事件
    /// </summary>
    private void OnWishClickEvent()
    {
        // The confirm box shows how many wish cards the player holds. The request is sent only on
        // Yes.
        string strTips = SystemTips.GetTipsContent("Festival_WishCard",
            string.Empty, AllActivityData.m_WishInfo.m_WishCard.ToString());
        TipsBoxMgr.ShowYesNoTipsBox(strTips, DoWish);
    }

    /// <summary>
    /// 许愿
    /// </summary>
    private void DoWish()
    {
        // The request carries no fields. OnWishSuc or OnWishFail handles the server's reply.
        GameMsg_C2S_FestivalWish msg = new GameMsg_C2S_FestivalWish();
        NetworkMgr.SendMsg(msg);
    }

    private void OnGOtoStudioClickEvent()
    {
        // A missing theme entry leaves the level requirement at 0, so the level check passes.
        CStudioThemeInfo stdTmInfo = StudioInfoMgr.GetThemeInfoByID((uint)StudioThemeTableIndex.XuliangZhuanchang);
        int lvReq = 0;
        if (stdTmInfo != null) lvReq = stdTmInfo.m_RequiredLevel;
        PlayerBase ply = CommonLogicData.MainPlayer;
        if (ply == null)
        {
            Debug.LogError("ActivityXuliangUI_Control OnGOtoStudioClickEvent, PlayerBase can not be null.");
            return;
        }
        // For example, a level 10 player with a requirement of 15 sees the Studio_LevelLow tip
        // filled with 15, and nothing is sent.
        if (ply.RoleAttr.Level < lvReq)
        {
            string tip = SystemTips.GetTipsContent("Studio_LevelLow", string.Empty, lvReq.ToString());
            TipsBoxMgr.ShowOKTipsBox(tip);
            return;
        }

        // A theme needing no items creates the studio at once, without a confirm box.
        if (stdTmInfo.m_nRequiredItemCount == 0)
        {
            OnYesCallBack();
            return;
        }

        CItemBase mallBase = ply.RoleItem.GetItemByType((uint)ItemType.ReSignCard);
        ushort needMallCnt = stdTmInfo.m_nRequiredItemCount;
        // The held count is compared with the theme's required count. If 2 are needed and 1 is
        // held, the buy prompt is shown instead of the confirm box.
        if (mallBase != null && mallBase.Count >= needMallCnt)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Studio_CreateTips", string.Empty, stdTmInfo.m_nRequiredItemCount.ToString()), OnYesCallBack);
        }
        else
        {
            string itemName = string.Empty;
            CItemInfo iInfo = ItemDataMgr.GetByID((uint)ItemType.ReSignCard);
            if (iInfo != null) itemName = iInfo.m_strName;
            string tips = SystemTips.GetTipsContent("Signin_NoReSignCard", string.Empty, itemName);
            // The item id is cast to uint before boxing, to match the unboxing in OnGotoMallCart.
            TipsBoxMgr.ShowYesNoTipsBox(tips, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (uint)ItemType.ReSignCard, null, null);
        }
    }

    private void OnYesCallBack()
    {
        GameMsg_C2S_CreateStudio msg = new GameMsg_C2S_CreateStudio();
        // The studio type is the same theme id whose requirements were just checked. A failure
        // arrives through OnStudioCreateFail.
        msg.m_nStudioType = (ushort)StudioThemeTableIndex.XuliangZhuanchang;
        NetworkMgr.SendMsg(msg);
    }

    private void OnGotoGameClickEvent()
    {
        CSceneBehaviour cBehaviour = CSceneBehaviour.Current;
        if (cBehaviour != null)
        {
            // DontRequireReceiver keeps SendMessage from logging an error when the scene has no
            // OnHallClick handler. The window is hidden only when a scene exists.
            cBehaviour.gameObject.SendMessage("OnHallClick", SendMessageOptions.DontRequireReceiver);
            UIMgr.HideUI(UIID);
        }
    }

    private void OnFindHimClickEvent()
    {
        // A new amusement room is requested with the default room name, the Randy room type and
        // the scene id from ActivityExtraData. That scene id is loaded before the window becomes
        // ready.
        GameMsg_C2S_AmuseApplyMatch msg = new GameMsg_C2S_AmuseApplyMatch();
        msg.m_bCreate = true;
        msg.m_strRoomName = SystemTips.GetTipsContent("CreateRoom_DefaultName");
        msg.m_intTitleID = (int)CreateRoomType.Randy;
        msg.m_intSceneID = ActivityExtraData.m_AmuseSceneID;
        NetworkMgr.SendMsg(msg);
    }

    private void OnGotoEncounterClickEvent()
    {
        if (m_EncounterMatch != null)
        {
            m_EncounterMatch.ShowUI();
        }
    }

    private void OnEncounterMatchSuc(GameMsgBase msg)
    {
        if (m_EncounterMatch != null)
        {
            m_EncounterMatch.OnMatchSuc();
        }
    }

    private void OnEncounterMatchFail(GameMsgBase msg)
    {
        // The failure message carries a tips key, not text. The key is looked up, and
        // OnMatchFailCallBk runs only after the player closes the OK box.
        LoveDance.Client.Network.Encounter.GameMsg_S2C_RequestEncounterMatchFail msgReceive = (msg as LoveDance.Client.Network.Encounter.GameMsg_S2C_RequestEncounterMatchFail);

        string ModelTypekey = msgReceive.m_strError;
        string ModelType = SystemTips.GetTipsContent(ModelTypekey);

        TipsBoxMgr.ShowOKTipsBox(ModelType, () =>
        {
            OnMatchFailCallBk();
        }
        );
    }

    private void OnMatchFailCallBk()
    {
        if (m_EncounterMatch != null)
        {
            m_EncounterMatch.OnMatchFail();
        }
    }

    #endregion
}
