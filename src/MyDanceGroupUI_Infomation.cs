/*
 * Fills the dance group info panel from the static MyDanceGroupData and routes its buttons either
 * to sibling panels or to server requests. SetMyDanceGroupInfo is the entry point. It writes every
 * label, starts an async badge texture load that completes in LoadIconFinish, gates the upgrade
 * button by the player's authority, and finally attaches the badge effect through the shared
 * m_Control. The private OnClick handlers are not called from inside this class. Each one first
 * rejects blocked cases such as a new group or the new package type, then opens a sub-panel, sends
 * a message followed by an MsgWaitControl wait, or shows a tips box.
 */
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Common;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Network.DanceGroupCeremony;
using LoveDance.Client.Network.DanceGroupChallenge;
using LoveDance.Client.Network.SwitchLine;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Loader;
using LoveDance.Client.Data;

public class MyDanceGroupUI_Infomation : MonoBehaviour {
    [SerializeField]
    private MyDanceGroupUI_Control m_Control;

    [SerializeField]
    private MyDanceGroupUI_Upgrade m_Upgrade;

    [SerializeField]
    private MyDanceGroupUI_Contribute m_Contribute;

    [SerializeField]
    private MyDanceGroupUI_Shop m_Shop;

    [SerializeField]
    private UITexture m_LogoIcon;

    [SerializeField]
    private UILabel m_DanceGroupId;

    [SerializeField]
    private UILabel m_DanceGroupName;

    [SerializeField]
    private UILabel m_DanceGroupLev;

    [SerializeField]
    private UILabel m_LeaderName;

    [SerializeField]
    private UILabel m_MemberCount;

    [SerializeField]
    private UILabel m_Honor;

    [SerializeField]
    private UILabel m_DanceGroupBrief;

    [SerializeField]
    private UILabel m_MyPosition;

    [SerializeField]
    private UILabel m_MyContribution;

    [SerializeField]
    private UILabel m_ResAName;

    [SerializeField]
    private UILabel m_ResBName;

    [SerializeField]
    private UILabel m_ResCName;

    [SerializeField]
    private UILabel m_ResA;

    [SerializeField]
    private UILabel m_ResB;

    [SerializeField]
    private UILabel m_ResC;

    [SerializeField]
    private UIImageButton m_UpgradeBtn;

    [SerializeField]
    private UIImageButton m_BossBattleBtn;

    [SerializeField]
    private UILabel m_BtnWord;

    [SerializeField]
    private Color32 m_BtnColor;

    [SerializeField]
    private Transform m_EffectTran;

    /// <summary>
    /// Reused on every call to AddTuanhuiEffect: its transform and position are overwritten each
    /// time before it is handed to m_Control, so only one effect object exists per panel.
    /// </summary>
    private EffectElemTuanhui m_tuanhuiEffectBase = new EffectElemTuanhui();

    // Method
    //Load async  load  icon  of  this  dancegroup
    private void LoadIconFinish(string strIcon)
    {
        // Async callback from IconLoader: the name passed back is used to fetch the loaded
        // texture. When nothing is found, the logo keeps whatever texture it already had and only
        // a log line is written.
        Texture _Textture = IconLoader.GetTexture(strIcon);

        if (_Textture != null)
        {
            m_LogoIcon.mainTexture = _Textture;
        }
        else
        {
            Debug.Log("MyDanceGroupUI_Infomation LoadIconFinish,no texture :" + strIcon);
        }
    }

    //初始化界面
    public void SetMyDanceGroupInfo()
    {
        //是否计开启 舞团挑战
        bool _ShowTeamChallenge = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupChallenge);
        //开启舞团挑战按钮
        m_BossBattleBtn.gameObject.SetActive(_ShowTeamChallenge);

        //异步加载
        IconLoader.LoadTextureAsync("t_tuan_" + MyDanceGroupData.m_MyGroupInfo.m_nBadge.ToString(), new Callback<string>(LoadIconFinish));
        //舞团ID
        m_DanceGroupId.text = MyDanceGroupData.m_MyGroupInfo.m_nGroupID.ToString();
        //舞团名称
        m_DanceGroupName.text = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
        //舞团等级
        m_DanceGroupLev.text = "Lv " + MyDanceGroupData.m_MyGroupInfo.m_nLevel.ToString();
        //舞团团长名称
        m_LeaderName.text = MyDanceGroupData.m_MyGroupInfo.m_strLeaderRoleName;
        //舞团团长名称颜色
        m_LeaderName.color = VIPData.GetVIPNameColor(MyDanceGroupData.GetLeaderShowVIPLevel());
        //当前成员数量
        m_MemberCount.text = MyDanceGroupData.m_DanceGroupMemberList.Count.ToString() + "/" + MyDanceGroupData.m_MyGroupInfo.m_nMaxMemberCount.ToString();
        //荣耀
        m_Honor.text = MyDanceGroupData.m_MyGroupInfo.m_nHonor.ToString();
        //舞团公告
        m_DanceGroupBrief.text = MyDanceGroupData.m_MyGroupInfo.m_strAnnouncement;
        //我的职位
        m_MyPosition.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);
        //我的贡献
        m_MyContribution.text = MyDanceGroupData.m_MyContribution.ToString();

        //设置资源名称
        CItemInfo _ResAInfo = ItemDataMgr.GetByID(31012u);
        // Each item-name lookup is null-checked on its own, so a missing item leaves that one
        // label with its previous text while the others still update.
        if (_ResAInfo != null)
        {
            m_ResAName.text = _ResAInfo.m_strName;
        }

        CItemInfo _ResBInfo = ItemDataMgr.GetByID(31013u);
        if (_ResBInfo != null)
        {
            m_ResBName.text = _ResBInfo.m_strName;
        }

        CItemInfo _ResCInfo = ItemDataMgr.GetByID(31014u);
        if (_ResCInfo != null)
        {
            m_ResCName.text = _ResCInfo.m_strName;
        }

        //设置资源数量
        m_ResA.text = MyDanceGroupData.m_MyGroupInfo.m_nResA.ToString();
        m_ResB.text = MyDanceGroupData.m_MyGroupInfo.m_nResB.ToString();
        m_ResC.text = MyDanceGroupData.m_MyGroupInfo.m_nResC.ToString();

        // The label colour follows the button state: the serialized m_BtnColor when the player
        // holds Auth_Upgrade, white otherwise. The manage panel's tab buttons use the same scheme.
        if (MyDanceGroupData.HasPower(AuthorityType.Auth_Upgrade))
        {
            m_UpgradeBtn.isEnabled = true;
            m_BtnWord.color = m_BtnColor;
        }
        else
        {
            m_UpgradeBtn.isEnabled = false;
            m_BtnWord.color = Color.white;
        }

        // Runs last, after the labels, and is re-run on every refresh of the info.
        AddTuanhuiEffect();
    }

    /// <summary>
    /// Places the group's effect (m_nEffect) on the logo's transform at the m_EffectTran world
    /// position; the actual loading and attaching is left to m_Control.
    /// </summary>
    private void AddTuanhuiEffect()
    {
        m_tuanhuiEffectBase.tf = m_LogoIcon.transform;
        m_tuanhuiEffectBase.Pos = m_EffectTran.position;
        m_Control.AddEffectPartSync(m_tuanhuiEffectBase, MyDanceGroupData.m_MyGroupInfo.m_nEffect, true);
    }

    //点击升级
    private void OnClickUpgradeBtn()
    {
        // A group whose m_MyProperty equals E_Attribute_New only gets the Ceremony_StillNew tip.
        // The shop and challenge handlers apply the same check, but contribute does not.
        if (MyDanceGroupData.m_MyProperty == (int)CommonValue.Group_Attribute.E_Attribute_New)
        {
            //临时性：新团不能进行该操作！
            string _TempWord = SystemTips.GetTipsContent("Ceremony_StillNew");
            TipsBoxMgr.ShowOKTipsBox(_TempWord);
        }
        else
        {
            m_Upgrade.gameObject.SetActive(true);
            m_Upgrade.InitUpgrade();
        }
    }

    //点击贡献
    private void OnClickContributeBtn()
    {
        m_Contribute.gameObject.SetActive(true);
        m_Contribute.InitContribute();
    }

    //点击舞团商店
    private void OnClickShopBtn()
    {
        if (MyDanceGroupData.m_MyProperty == (int)CommonValue.Group_Attribute.E_Attribute_New)
        {
            //临时性：新团不能进行该操作！
            string _TempWord = SystemTips.GetTipsContent("Ceremony_StillNew");
            TipsBoxMgr.ShowOKTipsBox(_TempWord);
        }
        else
        {
            // The shop panel is made visible first, and its list is then requested through
            // m_Control rather than filled here.
            m_Shop.gameObject.SetActive(true);
            m_Control.RequestDanceGroupGetShopList();
        }
    }

    //点击舞团盛典按钮
    private void OnClickCeremonyBtn()
    {
        // The package check comes before the feature switch, so a new-package client is offered
        // the download prompt even when the ceremony is switched off.
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }

        bool _bFunctionSwitch = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupCeremony);

        if (_bFunctionSwitch)
        {
            bool _bEnabel = true;

            string _RetStr = string.Empty;

            // The four location checks all run and each one overwrites _RetStr, so the last
            // matching check wins. For example, a player in both a room and a ceremony room sees
            // only the InCeremony tip.
            if (RoomData.RoomID != 0)
            {
                _bEnabel = false;
                _RetStr = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InRoom");
            }

            if (AmusementData.m_RoomId != 0)
            {
                _bEnabel = false;
                _RetStr = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InAmuse");
            }

            if (MyWeddingRoomData.m_WeddingRoomId != 0)
            {
                _bEnabel = false;
                _RetStr = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InWedding");
            }

            if (DanceGroupCeremonyData.m_bHasRoom)
            {
                _bEnabel = false;
                _RetStr = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InCeremony");
            }

            if (_bEnabel)
            {
                // AbandonSoon or NoCeremony leads to the fake ceremony, and Ceremony_On leads to
                // the line check. Any other state falls through with no feedback.
                if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == (int)DanceGroup_Ceremony_State.Ceremony_AbandonSoon ||
                    DanceGroupCeremonyData.m_nMyGroupCeremonyState == (int)DanceGroup_Ceremony_State.Ceremony_NoCeremony)
                {
                    DoEnterFakeCeremony();
                }
                else if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == (int)DanceGroup_Ceremony_State.Ceremony_On)
                {
                    PlayerBase _Player = CommonLogicData.MainPlayer;
                    // If the main player or its RoleAttr is missing, the click does nothing.
                    if (_Player != null && _Player.RoleAttr != null)
                    {
                        // A player already on the ceremony's line enters directly and waits for
                        // MSG_S2C_EnterCeremonyRes. A player on another line gets a yes/no box
                        // naming that line, which offers DoSwitchLine under the Ceremony_MsgBoxGo
                        // label or DoEnterFakeCeremony instead.
                        if (_Player.RoleAttr.CurLineID == DanceGroupCeremonyData.m_nMyGroupCeremonyLineID)
                        {
                            GameMsg_C2S_RequestEnterCeremony _GameMsg = new GameMsg_C2S_RequestEnterCeremony();

                            NetworkMgr.SendMsg(_GameMsg);

                            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_EnterCeremonyRes);
                        }
                        else
                        {
                            _RetStr = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsOtherLine", string.Empty, DanceGroupCeremonyData.m_strMyGroupCeremonyLineName);

                            TipsBoxMgr.ShowYesNoTipsBox(_RetStr, SystemTips.GetTipsContent("Ceremony_MsgBoxGo"), DoSwitchLine, DoEnterFakeCeremony);
                        }
                    }
                }

            }
            else
            {
                // If the tip lookup for the blocking case returns an empty string, no box is shown
                // at all.
                if (!string.IsNullOrEmpty(_RetStr))
                {
                    TipsBoxMgr.ShowOKTipsBox(_RetStr);
                }
            }
        }
        else
        {
            string _RetStr = SystemTips.GetTipsContent("Ceremony_NotOpen");
            TipsBoxMgr.ShowOKTipsBox(_RetStr);
        }
    }

    /// <summary>
    /// Download prompt carrying GlobalValue.PackageSize. Confirming calls
    /// GlobalFunc.ShowDownloadPackage, and declining has no callback.
    /// </summary>
    private void ShowDownWholeTips()
    {
        string _UpdateDes = SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, GlobalValue.PackageSize);
        TipsBoxMgr.ShowYesNoTipsBox(_UpdateDes, GlobalFunc.ShowDownloadPackage, null);
    }

    private void DoEnterFakeCeremony()
    {
        // The coroutine runs on MainCoroutine.mainCoroutine, not on this component, so
        // deactivating this panel does not stop the switch.
        MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.SwitchToCeremonyOutRoom(true));
    }

    private void DoSwitchLine()
    {
        GameMsg_C2S_SwitchLine _GameMsg = new GameMsg_C2S_SwitchLine();
        _GameMsg.m_LineId = DanceGroupCeremonyData.m_nMyGroupCeremonyLineID;
        NetworkMgr.SendMsg(_GameMsg);
        // The wait covers two responses, the line-switch result and the role-creation success that
        // follows on the new line.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SwitchLineRes, GameMsgType.MSG_S2C_CreateRoleSuc);
    }

    //点击退出按钮
    private void OnClickQuitBtn()
    {
        string _TipContent = SystemTips.GetTipsContent("DanceGroup_QuitGroup");
        
        // Only the confirm branch has a callback; DoQuit leaves the actual request to m_Control.
        TipsBoxMgr.ShowYesNoTipsBox( _TipContent, DoQuit, null);
    }

    private void DoQuit()
    {
        m_Control.RequestQuitDanceGroup();
    }

    //点击舞团挑战按钮
    private void OnClickChallengeBtn()
    {
        // The checks run in a fixed order: new group, then new package, then feature switch, then
        // group level. The first one that fails decides the tip.
        if (MyDanceGroupData.m_MyProperty == (int)CommonValue.Group_Attribute.E_Attribute_New)
        {
            //新团不能挑战
            string _TempWord = SystemTips.GetTipsContent("Ceremony_StillNew");
            TipsBoxMgr.ShowOKTipsBox(_TempWord);
        }
        else if (CommonValue.s_PackageType == Package_Type.New)
        {
            //下载安装包
            ShowDownWholeTips();
        }
        else if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupChallenge))
        {
            // The comparison is inclusive. For example, with m_nRequestLevel at 3, a level-3 group
            // sends the request, while a level-2 group gets Challenge_UnderLevel with "3" filled
            // in.
            if (MyDanceGroupData.m_MyGroupInfo.m_nLevel >= LoveDance.Client.Logic.DanceGroupChallenge.DanceGroupChallengeData.m_nRequestLevel)
            {
                //发送挑战
                GameMsg_C2S_RequestEnterChallenge _GameMsg = new GameMsg_C2S_RequestEnterChallenge();
                NetworkMgr.SendMsg(_GameMsg);
                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestEnterChallengeRes);
            }
            else
            {
                string _UnderLevelWord = SystemTips.GetTipsContent("Challenge_UnderLevel", string.Empty, LoveDance.Client.Logic.DanceGroupChallenge.DanceGroupChallengeData.m_nRequestLevel.ToString());
                TipsBoxMgr.ShowOKTipsBox(_UnderLevelWord);
            }
        }
        else
        {
            string _TipStr = SystemTips.GetTipsContent("Challenge_NotOpen");

            TipsBoxMgr.ShowOKTipsBox(_TipStr);
        }
    }
}
