/*
 * RewardWndParam carries everything one reward popup needs: a window type, an animation flag, a
 * text argument, item rewards, money entries and extra data. RewardUI_Control takes it from
 * WndData.ExData in OnShowWnd, sets the two cameras through PlayAnimation, fills the title,
 * content and remind labels per type in InitInfo, and then hands the same object to
 * RewardUI_RewardList to build the item grid. RewardUI_ControlForLevUp shows the current level's
 * reward from a LevUpRewardParam. On confirm, if a next level exists, it builds a LevelUp
 * RewardWndParam and opens UI_Reward with it. RewardUI_RewardList fills a reusable cell cache in a
 * fixed order: items, then money, then extra icons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Logic.LevelUpReward;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Network.Lantern;

/// <summary>
/// 封装一个统一奖励通知界面
/// </summary>
public class RewardWndParam
{
    /// <summary>
    /// 奖励界面类型
    /// </summary>
    public RewardWndType m_type;
    /// <summary>
    /// 是否播放动画
    /// </summary>
    public bool m_PlayAni;

    /// <summary>
    /// Text argument for most window types. It goes into slot 1 of a two-slot tip argument array,
    /// while ShareReward, OpenMutipleBox and OpenMutiplePackage show it directly as the content
    /// text.
    /// </summary>
    public string m_str = string.Empty;
    /// <summary>
    /// 奖励物品列表
    /// </summary>
    public List<RewardItemElem> m_rewards = new List<RewardItemElem>();

    /// <summary>
    /// 奖励的金钱列表
    /// </summary>
    private List<RewardMoneyElem> m_MoneyRewardList = new List<RewardMoneyElem>();

    /// <summary>
    /// Its expected shape depends on m_type. UCVIPReward and Recompenstate cast it to string[] and
    /// use entries 0 and 1, and ActivenessRewardDetail shows its ToString() result.
    /// </summary>
    public object m_ReservedData;

    /// <summary>
    /// Read by RewardUI_RewardList only when it has entries; for LanternEndStageReward each entry
    /// is cast to LanternPieceRewardInfo.
    /// </summary>
    public List<object> m_ExtraDataList = new List<object>();

    /// <summary>
    /// Returns the list itself, so entries can only be added through AddMoney, and the grid reads
    /// them in insertion order.
    /// </summary>
    public List<RewardMoneyElem> MoneyRewardList
    {
        get { return m_MoneyRewardList; }
    }

    /// <summary>
    /// 增加奖励的货币，情注意不要重复增加
    /// </summary>
    public void AddMoney(Money_Type type, uint count)
    {
        // Each call appends a new entry with no check for an existing currency, so adding GoldCoin
        // twice gives two separate gold cells when the amounts are nonzero.
        RewardMoneyElem money = new RewardMoneyElem();
        money.m_nCurrencyType = type;
        money.m_nAmount = count;
        m_MoneyRewardList.Add(money);
    }
}

/// <summary>
/// 奖励界面.
/// </summary>
public class RewardUI_Control : UIWnd
{
    /// <summary>
    /// While an animation plays, the animation camera's object is active and this UI camera is
    /// disabled; FinishPlayAnimation swaps them back.
    /// </summary>
    [SerializeField]
    private Camera m_UICamera;
    [SerializeField]
    private Camera m_AniCamera;
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UILabel m_Content;
    [SerializeField]
    private UILabel m_Remind;
    [SerializeField]
    private RewardUI_RewardList m_RewardList;
    [SerializeField]
    private RewardUI_AnimationControl m_AnimationCon;

    /// <summary>
    /// Set on each show that carries ExData and read by both PlayAnimation and InitInfo; a show
    /// without ExData keeps the previous value and previous label texts.
    /// </summary>
    private RewardWndParam m_RewardParam;
    /// <summary>
    /// Copy of m_RewardParam.m_type that InitInfo switches on.
    /// </summary>
    private RewardWndType m_RewardType;

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // A direct cast, so ExData of any other type throws here before anything is shown.
            m_RewardParam = (RewardWndParam)wndData.ExData;

            m_RewardType = m_RewardParam.m_type;

            // When m_PlayAni is set, the box or lantern animation plays. Otherwise the animation
            // camera is switched off and the UI camera on.
            PlayAnimation(m_RewardParam.m_PlayAni);

            // Runs after PlayAnimation; both rely on m_RewardParam having just been assigned.
            InitInfo();
        }
        // Called whether or not reward data arrived.
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Tells ranking views that the reward window is gone; the mode lets the broadcast go out
        // with no listener registered.
        Messenger<bool>.Broadcast("ShowRewardViewInRanking", false, MessengerMode.DONT_REQUIRE_LISTENER);
        base.OnHideWnd();
    }

    /// <summary>
    /// Each case sets the title, content and remind labels from SystemTips keys. A type with no
    /// case leaves all three labels as they were, but the item grid below is rebuilt for every
    /// type.
    /// </summary>
    private void InitInfo()
    {
        switch (m_RewardType)
        {
            case RewardWndType.OnlineTime_NotYetGet:
                {//弹出【未到奖励】
                    m_Title.text = SystemTips.GetTipsContent("Rewaed_OnLineTime");//在线奖励?
                    // Two-slot argument array with only slot 1 filled and slot 0 left null; the
                    // other cases that pass m_str to a tip use the same layout.
                    string[] time = new string[2];
                    time[1] = m_RewardParam.m_str;
                    m_Content.text = SystemTips.GetTipsContent("Rewaed_TimeNotCome", time);//没到在线奖励时间
                    // No reminder for a reward that has not been earned yet.
                    m_Remind.text = string.Empty;
                }
                break;
            case RewardWndType.OnlineTime_AlreadyGet:
                {//弹出【在线奖励】
                    m_Title.text = SystemTips.GetTipsContent("Rewaed_OnLineTime");//在线奖励?
                    string[] time = new string[2];
                    time[1] = m_RewardParam.m_str;
                    m_Content.text = SystemTips.GetTipsContent("Rewaed_TimeUp", time);//您在线时间已达到XXX分钟，奖励已发送到您的账号。
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");//提示：土豪用户请注意保证充足的空余背包空间，以免奖励发放不成功。
                }
                break;
            case RewardWndType.HourlyBasis:
                {//弹出【时段奖励界面】
                    m_Title.text = SystemTips.GetTipsContent("Reward_HourlyBasis");//时段奖励
                    string[] time = new string[2];
                    time[1] = m_RewardParam.m_str;
                    m_Content.text = SystemTips.GetTipsContent("Reward_HBContent", time);//在该时段内，累计在线时间满		 分钟，奖励已存入您的礼包箱中。
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");//提示：土豪用户请注意保证充足的空余背包空间，以免奖励发放不成功。
                }
                break;
            case RewardWndType.LevelUp:
                {//弹出【等级提升】
                    m_Title.text = SystemTips.GetTipsContent("Reward_LevelUp");//等级提升
                    string[] lev = new string[2];
                    lev[1] = m_RewardParam.m_str;
                    m_Content.text = SystemTips.GetTipsContent("Reward_NextLevelReward", lev);//您的等级已提升到?级，下一级奖励是：
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");//提示：土豪用户请注意保证充足的空余背包空间，以免奖励发放不成功。
                }
                break;
            case RewardWndType.FirstRecharge:
                {//弹出【首充奖励】
                    m_Title.text = SystemTips.GetTipsContent("Reward_FirstRecharge");//累计充值
                    m_Content.text = SystemTips.GetTipsContent("Reward_FirstReward");//恭喜您获得首充奖励
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");//提示：土豪用户请注意保证充足的空余背包空间，以免奖励发放不成功。
                }
                break;
            case RewardWndType.SignInPackage://签到礼包
                {//弹出【礼包奖励】
                    m_Title.text = SystemTips.GetTipsContent("Signin_Package");//恭喜获得
                    string[] lev = new string[2];
                    lev[1] = m_RewardParam.m_str;
                    m_Content.text = SystemTips.GetTipsContent("Signin_PackageReward", lev);//恭喜获得签到礼包，奖励已存入您的礼包箱中。
                    // Uses the bag-full reminder key instead of Reward_Remind, as
                    // ActivenessRewardDetail does.
                    m_Remind.text = SystemTips.GetTipsContent("Reward_RemindBagFull");//购物袋存满道具超过2天则无法再下发奖励，请大家注意清理购物袋空间。
                }
                break;
            case RewardWndType.OpenBox://开启礼包箱
                {//弹出【开启宝箱】
                    m_Title.text = SystemTips.GetTipsContent("MsgBox_OpenBox_Title");//开启宝箱
                    string[] lev = new string[2];
                    lev[1] = m_RewardParam.m_str;
                    m_Content.text = SystemTips.GetTipsContent("MsgBox_OpenBox_Content", lev);//恭喜，开启宝箱成功，获得
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");//提示：土豪用户请注意保证充足的空余背包空间，以免奖励发放不成功。
                }
                break;
            case RewardWndType.OpenPackage://开启礼包包
                {//弹出【开启礼包】
                    m_Title.text = SystemTips.GetTipsContent("MsgBox_OpenPackage_Title");
                    string[] lev = new string[2];
                    lev[1] = m_RewardParam.m_str;
                    m_Content.text = SystemTips.GetTipsContent("MsgBox_OpenPackage_Content", lev);
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.VIPLevelUp://vip升级
                {//vip等级升级奖励
                    m_Title.text = SystemTips.GetTipsContent("Reward_LevelUp");
                    string[] content = new string[2];
                    content[1] = m_RewardParam.m_str;
                    m_Content.text = SystemTips.GetTipsContent("MsgBox_VIPLevelUp_Content", content);
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.VIPDailyReward://vip每日奖励
                {
                    m_Title.text = SystemTips.GetTipsContent("Reward_VIPDaily");
                    // Takes its number from the global VIPData daily exp bonus rather than from
                    // m_str, with slot 0 set to an empty string.
                    m_Content.text = SystemTips.GetTipsContent("MsgBox_VIPDaily_Content", new string[2] { string.Empty, VIPData.Instance.DailyExpBouns.ToString() });
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.RoomEndReward:
            // Both types share the same texts; LanternEndStageReward differs only by the lantern
            // piece icons that RewardUI_RewardList adds from m_ExtraDataList.
            case RewardWndType.LanternEndStageReward:
                {
                    m_Title.text = SystemTips.GetTipsContent("RoomEndReward_Title");
                    m_Content.text = SystemTips.GetTipsContent("RoomEndReward_Conent");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.FestivalFreeGift://带晶心祝福获得.
                {
                    m_Title.text = SystemTips.GetTipsContent("Festival_Title");
                    m_Content.text = SystemTips.GetTipsContent("Festival_Content");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.FestivalWish://送晶心许愿获得.
                {
                    m_Title.text = SystemTips.GetTipsContent("Festival_Wish_Title");
                    m_Content.text = SystemTips.GetTipsContent("Festival_Content_1");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.BlessReward://晶心祝福成功奖励.
                {
                    m_Title.text = SystemTips.GetTipsContent("Festival_BlessTitle");
                    m_Content.text = SystemTips.GetTipsContent("Festival_BlessFriend_Suc");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.LuckDraw://幸运降临抽取成功奖励.
                {
                    m_Title.text = SystemTips.GetTipsContent("LuckDraw_Title");
                    m_Content.text = SystemTips.GetTipsContent("LuckDraw_Content");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.PuzzleInfo://拼图总览.
                {
                    m_Title.text = SystemTips.GetTipsContent("Puzzle_Title");
                    string[] time = new string[2];
                    time[1] = m_RewardParam.m_str;
                    m_Content.text = SystemTips.GetTipsContent("Puzzle_Info", time);
                    m_Remind.text = string.Empty;
                }
                break;
            case RewardWndType.PuzzleReward://成功拼出拼图块.
                {
                    m_Title.text = SystemTips.GetTipsContent("Puzzle_Title");
                    string[] time = new string[2];
                    time[1] = m_RewardParam.m_str;
                    m_Content.text = SystemTips.GetTipsContent("Puzzle_Reward", time);
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.SecurityQuiz://开启安全问答有礼提升礼物盒领取成功界面
                {
                    m_Title.text = SystemTips.GetTipsContent("Security_Title");
                    string[] time = new string[2];
                    time[1] = m_RewardParam.m_str;
                    m_Content.text = SystemTips.GetTipsContent("Security_Reward", time);
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.FresherReward://新手有礼领奖成功界面
                {
                    m_Title.text = SystemTips.GetTipsContent("FresherReward_Title");
                    m_Content.text = SystemTips.GetTipsContent("FresherReward_Reward");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.UCVIPReward:
                {//UC VIP领奖成功界面
                    m_Title.text = SystemTips.GetTipsContent("UcVIPPricilegeTitle");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");

                    if (m_RewardParam != null)
                    {
                        // Expects a string[] whose entries 0 and 1 become tip arguments 1 and 2.
                        // With fewer than two entries the content label keeps whatever text it had
                        // before.
                        string[] strResList = (string[])m_RewardParam.m_ReservedData;
                        if (strResList != null && strResList.Length >= 2)
                        {
                            string strTips = SystemTips.GetTipsContent("UcVIPDetailContent", new string[] { string.Empty, strResList[0], strResList[1] });
                            m_Content.text = strTips;
                        }
                    }
                }
                break;
            case RewardWndType.Recompenstate:
                {//领取成功界面
                    // Unlike the other cases, the title and content come straight from entries 0
                    // and 1 instead of tip keys, so the caller supplies finished text.
                    string[] strResList = (string[])m_RewardParam.m_ReservedData;
                    if (strResList != null && strResList.Length >= 2)
                    {
                        m_Title.text = strResList[0];
                        m_Content.text = strResList[1];
                    }
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.DanceGroupActivityReward:
                {//舞团领取每日舞豆奖励
                    m_Title.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardTitle");
                    m_Content.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardContent");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.DanceGroupActivityRewardGain:
                {//舞团升级获得舞豆奖励
                    m_Title.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardTitle");
                    m_Content.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardGainContent");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.DanceGroupActivityRewardFirstLogin:
                {//舞团首次登陆获得舞豆
                    m_Title.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardTitle");
                    m_Content.text = SystemTips.GetTipsContent("DanceGroup_ActivityRewardFirsLoginContent");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.LanternStarReward:
                {//魔法星连线必得奖励
                    m_Title.text = SystemTips.GetTipsContent("LanternStar_RewardTitle");
                    m_Content.text = SystemTips.GetTipsContent("LanternStar_RewardContent");
                    m_Remind.text = string.Empty;
                }
                break;
            case RewardWndType.LanternStarRewardGained:
                {//魔法星连线奖励
                    m_Title.text = SystemTips.GetTipsContent("LanternStar_RewardTitle");
                    m_Content.text = SystemTips.GetTipsContent("LanternStar_RewardGainedContent");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.LanternStarDustReward:
                {
                    // The star dust name from LanternData fills slot 1 of both the title tip and
                    // the content tip.
                    m_Title.text = SystemTips.GetTipsContent("LanternDust_RewardTitle", new string[] { string.Empty, LanternData.m_StarDustName });
                    m_Content.text = SystemTips.GetTipsContent("LanternDust_RewardContent", new string[] { string.Empty, LanternData.m_StarDustName });
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.WeddingGiftReward:
                {
                    m_Title.text = SystemTips.GetTipsContent("WeddingGift_RewardTitle");
                    m_Content.text = SystemTips.GetTipsContent("WeddingGift_RewardContent");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            case RewardWndType.ShareReward:
                {
                    m_Title.text = SystemTips.GetTipsContent("ShareStudio_RewardTitle");
                    // The caller's text is shown as-is, with no tip key.
                    m_Content.text = m_RewardParam.m_str;
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
                }
                break;
            // 开通黄钻
            case RewardWndType.DredgeMonthCardReward:
            {
                    m_Title.text = SystemTips.GetTipsContent("MonthCard_RewardTitle");
                    m_Content.text = SystemTips.GetTipsContent("MonthCard_OpenSuccess");
                    m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
            }
            break;
            // 续费黄钻
            case RewardWndType.RenewMonthCardReward:
            {
                m_Title.text = SystemTips.GetTipsContent("MonthCard_RewardTitle");
                m_Content.text = SystemTips.GetTipsContent("MonthCard_RenewSuccess");
                m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
            }
            break;
            case RewardWndType.OpenMutipleBox:
            {//弹出【开启宝箱】
                m_Title.text = SystemTips.GetTipsContent("MsgBox_OpenBox_Title");
                // The caller builds the whole content text for a multiple open, rather than
                // passing a count into a tip.
                m_Content.text = m_RewardParam.m_str;
                m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
            }
            break;
            case RewardWndType.OpenMutiplePackage:
            {//弹出【开启礼包】
                m_Title.text = SystemTips.GetTipsContent("MsgBox_OpenPackage_Title");
                m_Content.text = m_RewardParam.m_str;
                m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
            }
            break;
            case RewardWndType.ActivenessRewardDetail:// 活跃度奖励提示
            {
                m_Title.text = SystemTips.GetTipsContent("Activeness_RewardDetail_Title");
                // Whatever object was stored is turned into text with ToString() and placed in
                // slot 1.
                string myness = m_RewardParam.m_ReservedData.ToString();
                m_Content.text = SystemTips.GetTipsContent("Activeness_RewardDetail_Content", new string[] { string.Empty, myness });
                m_Remind.text = SystemTips.GetTipsContent("Reward_RemindBagFull");
            }
            break;
            case RewardWndType.ActivenessReceiveReward:// 活跃度领取奖励
            {
                m_Title.text = SystemTips.GetTipsContent("Activeness_ReceiveReward_Title");
                m_Content.text = SystemTips.GetTipsContent("Activeness_ReceiveReward_Content");
                m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");
            }
            break;
        }

        //设置Item
        InitRewardItemList(m_RewardParam);
    }


    /// <summary>
    /// 初始化奖励item
    /// </summary>
    private void InitRewardItemList(RewardWndParam m_RewardParam)
    {

        // RewardWndParam overload: items, then each nonzero money entry, then extra icons when
        // present.
        m_RewardList.InitItemList(m_RewardParam);
    }

    /// <summary>
    /// Only six types have an animation. Box, package and star-link rewards get the box animation
    /// with their items, star dust gets the lantern animation, and multiple box or package gets the
    /// box animation with no items. Any other type, or isPlay false, swaps the cameras straight
    /// back.
    /// </summary>
    private void PlayAnimation(bool isPlay)
    {
        try
        {
            if (isPlay)
            {
                this.m_AniCamera.gameObject.SetActive(true);
                this.m_UICamera.enabled = false;
                if (m_RewardParam.m_type == RewardWndType.OpenBox ||
                    m_RewardParam.m_type == RewardWndType.OpenPackage ||
                    m_RewardParam.m_type == RewardWndType.LanternStarRewardGained)
                {
                    // FinishPlayAnimation is passed as the completion callback, so the UI camera
                    // stays off until the animation reports it has ended.
                    m_AnimationCon.PlayBoxAnimation(m_RewardParam.m_rewards, 8, FinishPlayAnimation);
                }
                else if (m_RewardParam.m_type == RewardWndType.LanternStarDustReward)
                {
                    m_AnimationCon.PlayLanternAnimation(FinishPlayAnimation);
                }
                else if (m_RewardParam.m_type == RewardWndType.OpenMutipleBox ||
                    m_RewardParam.m_type == RewardWndType.OpenMutiplePackage)
                {
                    // No item list is passed for multiple opens; their rewards appear only in the
                    // grid and the content text.
                    m_AnimationCon.PlayBoxAnimation(null, 9, FinishPlayAnimation);
                }
                else
                {
                    this.FinishPlayAnimation();
                }
            }
            else
            {
                this.FinishPlayAnimation();
            }

        }
        catch (System.Exception ex)
        {
            // Restores the cameras before logging, so an error inside the animation call never
            // leaves the window with its UI camera disabled.
            this.FinishPlayAnimation();
            Debug.LogError("Play box animation error." + ex);
        }
    }

    /// <summary>
    /// Shared by the animation callbacks and the no-animation paths: hides the animation camera
    /// object and re-enables the UI camera.
    /// </summary>
    private void FinishPlayAnimation()
    {
        this.m_AniCamera.gameObject.SetActive(false);
        this.m_UICamera.enabled = true;
    }


    #region Event Handle
    /// <summary>
    /// Confirm and close both just hide this window by its own UIID.
    /// </summary>
    private void OnClickConfirmBtn()
    {
        UIMgr.HideUI(this.UIID);
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(this.UIID);
    }
    #endregion
}
/// <summary>
/// 界面.
/// </summary>
public class RewardUI_ControlForLevUp : UIWnd
{
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UILabel m_Content;
    [SerializeField]
    private UILabel m_Remind;
    [SerializeField]
    private RewardUI_RewardList m_RewardList;

    /// <summary>
    /// Set from ExData on show and read again by the confirm handler to decide whether a next-level
    /// popup follows.
    /// </summary>
    private LevUpRewardParam m_RewardParam;

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // Direct cast; ExData of another type throws here.
            m_RewardParam = (LevUpRewardParam)wndData.ExData;

            InitInfo();
        }
        base.OnShowWnd(wndData);
    }

    private void InitInfo()
    {
        string[] lev = new string[2];
        // The level just reached goes into slot 1 of the tip arguments.
        lev[1] = m_RewardParam.m_ThisLev.ToString();

        m_Title.text = SystemTips.GetTipsContent("Reward_LevelUp");
        m_Content.text = SystemTips.GetTipsContent("Reward_ThisLevelReward", lev);//您的等级已提升到?级，下一级奖励是：
        m_Remind.text = SystemTips.GetTipsContent("Reward_Remind");//提示：土豪用户请注意保证充足的空余背包空间，以免奖励发放不成功。

        //设置item列表
        InitRewardItemList(m_RewardParam.m_ThisLevReward, m_RewardParam.m_ThisLevMoney, m_RewardParam.m_ThisLevBindMCoin);
    }

    /// <summary>
    /// 初始化奖励item
    /// </summary>
    private void InitRewardItemList(List<RewardItemElem> rewardList, int money, int bindMCoin)
    {

        // Three-argument overload: gold money and bound coin each get a cell after the items only
        // when nonzero.
        m_RewardList.InitItemList(rewardList, money, bindMCoin);
    }


    #region Event Handle

    /// <summary>
    /// If a next level has a reward, this builds a LevelUp RewardWndParam with the next level
    /// number in m_str, the next level's items, and gold plus bound-coin entries, then opens
    /// UI_Reward with it. Otherwise it closes this window.
    /// </summary>
    private void OnClickConfirmBtn()
    {
        if (m_RewardParam.m_NextLev > 0)
        {//还有奖励
            RewardWndParam rewardParam = new RewardWndParam();
            rewardParam.m_type = RewardWndType.LevelUp;
            rewardParam.m_str = m_RewardParam.m_NextLev.ToString();
            rewardParam.m_rewards = m_RewardParam.m_NextLevReward;
            // The int amounts are cast to uint here and back to int when the grid is built, so a
            // value survives the round trip (for example -1 becomes 4294967295 and then -1 again);
            // zero amounts are skipped by the grid.
            rewardParam.AddMoney(Money_Type.GoldCoin, (uint)m_RewardParam.m_NextLevMoney);
            rewardParam.AddMoney(Money_Type.MBbind, (uint)m_RewardParam.m_NextLevBindMCoin);
            // This window's own UIID is passed along with the new parameter object.
            UIMgr.ShowUISync(UIFlag.UI_Reward, rewardParam, UIID);
        }
        else
        {//奖励界面关闭
            UIMgr.HideUI(this.UIID);
        }
    }
    #endregion
}
/// <summary>
/// 物品list
/// </summary>
public class RewardUI_RewardList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_RewardsGrid;
    [SerializeField]
    private GameObject m_Preb;

    /// <summary>
    /// Created on first use by whichever InitItemList overload runs first, and reset at the start
    /// of every fill so cells from the previous popup are reused.
    /// </summary>
    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache = null;

    /// <summary>
    /// Passes zero bound coin, so this overload never adds a bound-coin cell.
    /// </summary>
    public void InitItemList(List<RewardItemElem> itemList, int money)
    {
        InitItemList(itemList, money, 0);
    }

    public void InitItemList(List<RewardItemElem> itemList, int money, int bindMCoin)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_RewardsGrid, m_ParentPanel);
        }
        // Clears the cells from the last fill before occupying new ones in order.
        m_ItemCache.ResetCache();

        for (int index = 0; index < itemList.Count; index++)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            // A null cell from the cache skips that entry without stopping the loop.
            if (item != null)
            {
                item.InitGlobItem(itemList[index].m_nItemID, itemList[index].m_nCount, itemList[index].m_nMatune);
            }
        }

        // Only a zero amount is skipped; any other value, negative included, gets a gold cell.
        if (money != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMoney(money);
            }
        }

        if (bindMCoin != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMbindcoin(bindMCoin);
            }
        }

        // Scrolls the panel back to its start after the cells are filled.
        m_ParentPanel.ResetPosition();
    }

    public void InitItemList(RewardWndParam m_RewardParam)
    {
        // Not checked for null; the field initializer gives an empty list unless a caller replaces
        // it.
        List<RewardItemElem> itemList = m_RewardParam.m_rewards;
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_RewardsGrid, m_ParentPanel);
        }
        m_ItemCache.ResetCache();

        for (int index = 0; index < itemList.Count; index++)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitGlobItem(itemList[index].m_nItemID, itemList[index].m_nCount, itemList[index].m_nMatune);
            }
        }
        List<RewardMoneyElem> moneyRewardList = m_RewardParam.MoneyRewardList;
        for (int m = 0; m < moneyRewardList.Count; m++)
        {
            RewardMoneyElem money = moneyRewardList[m];
            // Stored as uint and shown as int, so amounts above int.MaxValue come out negative,
            // yet they still pass the nonzero check below.
            int nAmount = (int)money.m_nAmount;
            if (nAmount != 0)
            {
                GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    if (money.m_nCurrencyType == Money_Type.GoldCoin)
                    {
                        item.InitMoney(nAmount);
                    }
                    else if (money.m_nCurrencyType == Money_Type.MB)
                    {
                        item.InitMcoin(nAmount);
                    }
                    else if (money.m_nCurrencyType == Money_Type.MBbind)
                    {
                        item.InitMbindcoin(nAmount);
                    }
                }
            }
        }
        // Extra data is read only when present, after items and money.
        if (m_RewardParam.m_ExtraDataList.Count > 0)
        {//读取附加数据
            SetExtraInfoIcon(m_RewardParam.m_type, m_RewardParam.m_ExtraDataList);
        }
        m_ParentPanel.ResetPosition();
    }

    /// <summary>
    /// 设置额外的显示图片信息
    /// </summary>
    private void SetExtraInfoIcon(RewardWndType rewardWndType, List<object> extraDataList)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_Preb, m_RewardsGrid, m_ParentPanel);
        }
        m_ItemCache.ResetCache();

        // Only LanternEndStageReward extras are turned into cells here.
        if (rewardWndType == RewardWndType.LanternEndStageReward)
        {
            LanternPieceRewardInfo pieceRewradInfo = null;
            for (int index = 0; index < extraDataList.Count; index++)
            {
                // A direct cast, so an entry of another type throws. A null entry is skipped.
                pieceRewradInfo = (LanternPieceRewardInfo)extraDataList[index];
                if (pieceRewradInfo != null)
                {
                    // Looks up the piece by the index carried in the reward info; an index with no
                    // matching piece adds no cell.
                    LanternPieceInfo lanternPieceInfo = LanternData.GetPieceInfoByIndex(pieceRewradInfo.m_PieceIndex);
                    if (lanternPieceInfo != null)
                    {
                        GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                        if (item != null)
                        {
                            // Uses the piece's own icon name and display name with the rewarded
                            // count, rather than an item id.
                            item.InitGlobItem(lanternPieceInfo.m_PieceIconName, lanternPieceInfo.m_PieceName, pieceRewradInfo.m_PieceCount);
                        }
                    }
                }
            }
        }

    }
}
