/*
 * Drives the quest window: it lists quest kinds, the quests of the selected kind, and the selected
 * quest's details and rewards, and it points the new-player guide arrow at the control the player
 * should use next. Start registers four server message handlers and builds the kind list, and
 * OnShowWnd requests quest states and then selects a default kind and quest from the cached
 * QuestData. Clicks on kind and item nodes go through Click_KindNode and Click_ItemNode, which
 * rebuild the item list, the reward list and the detail panel. Server replies for quest list,
 * state, accept and reward then re-request states, redraw rows or open a reward window. The
 * current quest ID (0 means none) and the open kind (MAX means none) are shared by all these
 * paths, and clearing them forces the next selection to redraw.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Quest;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network.Quest;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic;

/// <summary>
/// The serialized references are assigned in the Unity inspector, and most of them are used below
/// without a null check, so each one must be set on the prefab.
/// </summary>
public class Mission_Ctrl : UIWnd 
{
    #region Var

    /// <summary>
    /// These are the four panels the window fills: the kind tabs, the quest detail text, the reward
    /// icons and the quest rows. EnableAll toggles the last three together.
    /// </summary>
    [SerializeField]
    private Mission_KindGroup m_KindGroup = null;
    [SerializeField]
    private Mission_DataPart m_DataPart = null;
    [SerializeField]
    private Mission_RewardList m_RewardPart = null;
    [SerializeField]
    private Mission_ItemList m_ItemList = null;

    /// <summary>
    /// Used only to turn the world positions of the guide anchor corners into screen points for
    /// GuideArrow.AttachGuideArrow.
    /// </summary>
    [SerializeField]
    private Camera m_MainCamera = null;
    /// <summary>
    /// Docks are where the guide arrow is attached. Each TL/BR pair marks the corners of the
    /// on-screen rectangle, and that rectangle is passed only when NewGuideData.m_GuideBlocking is
    /// set.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideRewardDock = null;
    [SerializeField]
    private Transform m_NewGuideCloseDock = null;
    [SerializeField]
    private Transform m_NewGuideRewardTL = null;
    [SerializeField]
    private Transform m_NewGuideRewardBR = null;
    [SerializeField]
    private Transform m_NewGuideCloseTL = null;
    [SerializeField]
    private Transform m_NewGuideCloseBR = null;

    //需要游标指示效果时所需的新手引导特效挂载节点，需要设置SetActive(false)
    [SerializeField]
    private Transform m_NewGuideScrollUpDock = null;
    /// <summary>
    /// Corner pairs for the scroll hints. ShowNewGuideArrow_Scroll uses these when the kind that
    /// needs guiding is outside the visible part of the kind list.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideScrollUpTL = null;
    [SerializeField]
    private Transform m_NewGuideScrollUpBR = null;
    [SerializeField]
    private Transform m_NewGuideScrollDownDock = null;
    [SerializeField]
    private Transform m_NewGuideScrollDownTL = null;
    [SerializeField]
    private Transform m_NewGuideScrollDownBR = null;

    /// <summary>
    /// A value of 0 means no quest is selected. Click_ItemNode ignores a repeat click on the same
    /// ID, so code that must force a redraw sets this back to 0 first.
    /// </summary>
    private ushort m_nCurMissionID = 0;

	/// <summary>
	/// MAX marks that no kind is open. ShowDefaultData replaces it with MAIN, and OnClick_Close
	/// restores it, so each reopened window starts from MAIN.
	/// </summary>
	private QuestData.EKindType m_eCurOpenKind = QuestData.EKindType.MAX;

	#endregion

	#region 操作
	/// <summary>
	/// Start runs once per component instance, so the handlers and kind nodes are set up once and
	/// not on every show.
	/// </summary>
	void Start() 
    {
        Init();
	}

    /// <summary>
    /// The order matters. The state request is only sent here, and its reply arrives later in
    /// OnMsg_StateChange, which redraws again. ShowDefaultData fills the panels right away from the
    /// data QuestData already holds. Clicks stay blocked through m_bReadyShow while the panels are
    /// rebuilt.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        EnableAll(false);       //预先将所有组件隐藏

        m_bReadyShow = false;   //屏蔽点击事件
        Send_GetMissionState();
        ShowDefaultData();
        EnableAll(true);        //显示所有组件
        m_bReadyShow = true;    //开启点击事件
	}

    /// <summary>
    /// Pooled rows and reward nodes are released before the base hide, so the next show starts from
    /// empty lists.
    /// </summary>
    public override void OnHideWnd()
    {
        //如果还有任务条没有被释放的则释放之
        m_ItemList.FreeAll();
        m_RewardPart.FreeAll();
        base.OnHideWnd();
    }
    #endregion

	#region MonoBehaviour
	/// <summary>
	/// The four handlers form a chain. A quest-list reply triggers a state request, and a state
	/// reply triggers a full redraw. Accept and reward replies refresh their own parts.
	/// </summary>
	private void Init()
    {
        //消息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestList, OnMsg_GetQuestList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestStateRes, OnMsg_StateChange);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptQuestResult, OnMsg_AcceptQuest);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestRewardResult, OnMsg_GetReward);
        Refresh_KindList();
    }
    /// <summary>
    /// Exposes the row list so other code can reach the quest rows directly.
    /// </summary>
    public Mission_ItemList GetListNode()
    {
        return m_ItemList;
    }

    //点击到某一分类节点上执行的回调
    public void OnClick_KindNode(GameObject gameObj)
    {
        // The clicked object must carry a Mission_KindNode component. Without one, the click is
        // logged and ignored.
        Mission_KindNode missionKindNode = gameObj.GetComponent<Mission_KindNode>();
        if (missionKindNode == null)
        {
            Debug.LogError("[Error] OnClick_KindNode Kind Node Error! No Script! Click It! GameObj :" + gameObj);
            return;
        }

        // Clicking the kind that is already open does nothing, so the current quest selection
        // stays as it is.
        if(missionKindNode.KindType == m_eCurOpenKind)
        {
            return;
        }

        if(missionKindNode.KindType != m_eCurOpenKind)
        {
            // Switching kind clears the selected quest, so Click_KindNode then selects the first
            // quest of the new kind.
            m_nCurMissionID = 0;
        }
        Click_KindNode(missionKindNode.KindType);
    }

    //点击到某一分类节点时候，伴随出现的任务列表显示调整，调用Refresh_ItemList
    private void Click_KindNode(QuestData.EKindType eKindType)
    {
        // The open kind is stored before the list is rebuilt, because Click_ItemNode below passes
        // it to ShowNewGuideArrow.
        m_eCurOpenKind = eKindType;
        Refresh_ItemList(eKindType);

        //将任务列表第一个任务ID变成当前任务
        if (m_nCurMissionID == 0)
        {
            // The first ID from QuestData's kind list is selected automatically. For example, if
            // the list is {12, 15}, quest 12 becomes the current quest. An empty or null list
            // leaves nothing selected.
            List<ushort> listID = QuestData.Get_KindList(eKindType);
            if (listID != null && listID.Count > 0)
            {
                Click_ItemNode(listID[0]);
            }
        }

        // The tab is highlighted after the list and detail refresh, and even when the kind has no
        // quests.
        m_KindGroup.TurnLight(eKindType, true);
    }

    //点击到某一任务节点上时候执行的回调
    public void OnClick_ItemNode(GameObject gameObj)
    {
        // The row's Mission_ItemNode supplies the quest ID. A row without that component is logged
        // and ignored.
        Mission_ItemNode packItemNode = gameObj.GetComponent<Mission_ItemNode>();
        if (packItemNode == null)
        {
            Debug.LogError("[Error] OnClick_ItemNode Item Node Error! No Script! Click It! GameObj :" + gameObj);
            return;
        }

        Click_ItemNode(packItemNode.MissionID);
    }

    /// <summary>
    /// Both the server state and the local definition must exist before anything changes. The
    /// duplicate check comes after them, so a missing quest is still logged on a repeat click.
    /// </summary>
    public void Click_ItemNode(ushort nMissionID)
    {
        QuestItem serverData = QuestData.GetQuestByID(nMissionID);
        if (serverData == null)
        {
            Debug.LogError("[Error] No Mission ServerData " + nMissionID);
            return;
        }

        CQuestDocNew localData = QuestData.GetLocalDataByID(nMissionID);
        if (localData == null)
        {
            Debug.LogError("[Error] No Mission LocalData " + nMissionID);
            return;
        }

        if (m_nCurMissionID == nMissionID)
        {
            return;
        }

        // The ID is set before the panels refresh, so later reward requests and guide checks refer
        // to this quest.
        m_nCurMissionID = nMissionID;

        //只显示任务奖励
        Refresh_RewardPart(nMissionID);

        //只显示任务具体内容
        Set_DataPart(serverData, localData);

        //将被选中的列表项高亮
        Set_ListNodeLight(nMissionID, true);

        // The guide arrow is re-evaluated for the newly selected quest's state, because its target
        // depends on that state.
        ShowNewGuideArrow(nMissionID, serverData.m_nState, m_eCurOpenKind);
    }

    //点击领取奖励
    public void OnClick_GetReward()
    {
        // Requests the reward for whichever quest is currently selected. The server's answer is
        // handled in OnMsg_GetReward.
        NetworkMgr.SendMsg(new GameMsg_C2S_GetReward() { m_nQuestID = m_nCurMissionID });     //向服务端发送获取一个任务奖励的协议
    }

    //点击关闭UI
    public void OnClick_Close()
    {
        // Resetting both fields makes the next OnShowWnd open MAIN and pick its first quest again.
        m_nCurMissionID = 0;
        m_eCurOpenKind = QuestData.EKindType.MAX;
        UIMgr.HideUI(UIID);
        HideNewGuideArrow();
    }
    #endregion

    #region 刷新UIWnd上的display
    //刷新任务分类列表，创建任务分类列表
    public void Refresh_KindList()
    {
        // Builds two parallel lists indexed by kind value 0 to MAX-1, so entry i of the name list
        // is the display name of kind i.
        List<QuestData.EKindType> listType = new List<QuestData.EKindType>();
        List<string> listName = new List<string>();

        QuestData.EKindType eType = QuestData.EKindType.MAX;
        for (int i = 0; i < (int)QuestData.EKindType.MAX; i++)
        {
            eType = (QuestData.EKindType)i;
            listType.Add(eType);
            listName.Add(QuestData.SwitchKindName(eType));
        }
        m_KindGroup.InitKindGroup();
        m_KindGroup.CreateKinds(listType, listName);
    }

    //刷新任务奖励栏
    private void Refresh_RewardPart(object obj)
    {
        // Unboxing needs the argument to be a boxed ushort exactly. A boxed int here would throw
        // InvalidCastException.
        ushort nMissionID = (ushort)obj;

        m_RewardPart.gameObject.SetActive(true);
        m_RewardPart.FreeAll();
        // FreeEmptyItemNode is called with a needed count of 0 before AndRewardBegin and the four
        // creation calls.
        SaveNecessaryRewardNodeAndDeleteOther(0);
        m_RewardPart.AndRewardBegin();
        List<int> numerics = null;
        List<Quest_Reward_Type> items = null;
        // Rewards are added in a fixed order: common values, common items, lucky values, lucky
        // items. The bool argument picks the lucky table, and item lists are also filtered by the
        // player's IsBoy flag.
        if (QuestData.GetMissionRewardList_Numerical(nMissionID, false, out items, out numerics))
        {
            m_RewardPart.Create_Value(numerics, items);
        }

        List<CQuestItem> missionItems = null;
        List<int> omumerics_lucky = null;
        List<Quest_Reward_Type> items_lucky = null;

        List<CQuestItem> missionItems_lucky = null;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (QuestData.GetMissionRewardList_Item(nMissionID, false, player.RoleAttr.IsBoy, out missionItems))
        {
            // An item list that is empty but returned with success adds nothing.
            if (missionItems != null && missionItems.Count != 0)
            {
                m_RewardPart.Create_Item(missionItems, false);
            }
        }

        //幸运表
        if(QuestData.GetMissionRewardList_Numerical(nMissionID, true, out items_lucky, out omumerics_lucky))
        {
            m_RewardPart.Create_Value(omumerics_lucky, items_lucky);
        }
        if(QuestData.GetMissionRewardList_Item(nMissionID, true, player.RoleAttr.IsBoy, out missionItems_lucky))
        {
            if(missionItems_lucky != null && missionItems_lucky.Count != 0)
            {
                m_RewardPart.Create_Item(missionItems_lucky, true);
            }
        }
    }
    /// <summary>
    /// Thin wrappers that pass the needed node count to the reward list or the row list.
    /// </summary>
    public void SaveNecessaryRewardNodeAndDeleteOther(int nNeedCount)
    {
        m_RewardPart.FreeEmptyItemNode(nNeedCount);
    }
    public void SaveNecessaryItemNodeAndDeleteOther(int nNeedCount)
    {
        m_ItemList.FreeEmptyItemNode(nNeedCount);
    }

    //刷新任务条件的具体数据值到UI
    private void Set_DataPart(QuestItem questItem, CQuestDocNew questDocNew)
    {
        // Progress is the sum of completed counts divided by the sum of required counts over all
        // targets. For example, targets 3/5 and 1/5 give 4/10 = 0.4. With no targets the value
        // stays 0. If the required counts add up to 0, float division gives NaN or infinity and
        // does not throw.
        float nStars = 0;
        float nCompleteCount = 0;
        float nNeedCount = 0;
        if (questItem.m_listTarget.Count != 0)
        {
            for (int i = 0; i < questItem.m_listTarget.Count; i++)
            {
                nCompleteCount += questItem.m_listTarget[i].m_nCompleteCount;
                nNeedCount += questItem.m_listTarget[i].m_nRequireCount;
            }
            nStars = (float)nCompleteCount / (float)nNeedCount;
        }
        // A quest in state Qs_End shows full progress whatever its target counts are.
        if (questItem.m_nState == (byte)QuestState.Qs_End)
        {
            nStars = 1.0f;
        }

        //设置总进度，总进度读取服务器得到的任务进度，并且计算本地数据里每一个类型的（complete + complete）/ need求和并除以总进度求得进度表现
        m_DataPart.Set_DataPart(questDocNew.BaseInfo.Name, 
                                questDocNew.BaseInfo.Description, 
                                GetQuestConditionString(questDocNew, questItem),
                                nStars, 
                                (QuestState)(int)questItem.m_nState);
        
        // The panel is activated after it is filled, in case it was hidden by EnableAll(false).
        m_DataPart.gameObject.SetActive(true);
    }
    /// <summary>
    /// Forwards to the row list by quest ID, so it only affects rows that list currently holds.
    /// </summary>
    public void Set_ListNodeLight(ushort nMissionID, bool isLight)
    {
        m_ItemList.TurnLight(nMissionID, isLight);
    }

    //更新当前分类任务列表某一条任务的显示
    public void ResetItemState(ushort id, QuestState qState)
    {
        // A missing row list is logged and skipped instead of throwing, because this is reached
        // from network replies.
        if (m_ItemList == null)
        {
            Debug.LogError("ResetItemState Item List == null");
            return;
        }
        m_ItemList.ResetItemState(id, qState);
    }

    //启用/关闭组件
    public void EnableAll(bool isEnable)
    {
        // The kind group is not included, so the tabs stay visible while the other panels are
        // hidden.
        m_DataPart.gameObject.SetActive(isEnable);
        m_RewardPart.gameObject.SetActive(isEnable);
        m_ItemList.gameObject.SetActive(isEnable);
    }
    #endregion

    #region 客户端收到的任务消息

    /// <summary>
    /// The row list is rebuilt only when the accepted quest belongs to the open kind. The guide
    /// arrow is updated in every case, using the server-reported state.
    /// </summary>
    public void OnMsg_AcceptQuest(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptQuestResult acceptQuestRes = msg as GameMsg_S2C_AcceptQuestResult;
        if(acceptQuestRes == null)
        {
            Debug.LogError("[Error] OnMsg_AcceptQuest Msg == NULL");
            return;
        }
        //刷新 任务条
        QuestData.EKindType kindType = QuestData.GetMissionKindTypeByID(acceptQuestRes.m_nQuestID);
        if(kindType == m_eCurOpenKind)
        {
            Refresh_ItemList(m_eCurOpenKind);
        }

        //设置新手指引
        ShowNewGuideArrow(acceptQuestRes.m_nQuestID, acceptQuestRes.m_nState, m_eCurOpenKind);
    }

    /// <summary>
    /// ShowDefaultData runs first and clears the selection and reselects. Then each quest in the
    /// reply that has a row in the current list gets its row state updated.
    /// </summary>
    private void OnMsg_StateChange(GameMsgBase msg)
    {
        GameMsg_S2C_GetQuestStateRes getStateRes = msg as GameMsg_S2C_GetQuestStateRes;
        //刷新分类页面
        ShowDefaultData();

        //刷新 任务条
        foreach (var pair in getStateRes.m_QuestState)
        {
            if (m_ItemList.CheckMissionInList(pair.Key ))
            {
                ResetItemState(pair.Key, (QuestState)pair.Value);
            }
        }
    }
    /// <summary>
    /// A nonzero result only shows the error tip. On success the selection is cleared and the quest
    /// list is requested again. That reply leads through OnMsg_GetQuestList and a state request to
    /// OnMsg_StateChange, which redraws everything.
    /// </summary>
    public void OnMsg_GetReward(GameMsgBase msg)
    {
        GameMsg_S2C_GetQuestRewardResult receivereward_msg = msg as GameMsg_S2C_GetQuestRewardResult;
        if (receivereward_msg.m_nResult != 0)
        {
            //提示无法获得任务！
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Quest_HaveRewardError"), null);
            return;
        }

        m_nCurMissionID = 0;
        Send_GetMissionList();

        // The state is passed as Qs_HaveReward, so ShowNewGuideArrow_Mission points at the close
        // button if this was the guide quest.
        ShowNewGuideArrow(receivereward_msg.m_nQuestID, (byte)QuestState.Qs_HaveReward, m_eCurOpenKind);

        // The reward popup is built from local reward tables for the quest ID, and it does not
        // wait for the redraw chain.
        PopWnd_RewardWithVip(receivereward_msg.m_nQuestID);
    }
    /// <summary>
    /// Each quest-list reply is followed by a state request for every quest QuestData knows.
    /// </summary>
    public void OnMsg_GetQuestList(GameMsgBase msg)
    {
        Send_GetMissionState();
    }

    public void Send_GetMissionList()
    {
        GameMsg_C2S_GetQuestList sendMsg = new GameMsg_C2S_GetQuestList();
        NetworkMgr.SendMsg(sendMsg);
    }
    /// <summary>
    /// The overload without an argument requests states for all quests QuestData lists.
    /// </summary>
    private void Send_GetMissionState()
    {
        Send_GetMissionState(null);
    }
    /// <summary>
    /// A null list is replaced with every quest ID that QuestData.GetQuests fills in. A list passed
    /// in by the caller is sent unchanged.
    /// </summary>
    private void Send_GetMissionState(List<ushort> listIDs)
    {
        if (listIDs == null)
        {
            listIDs = new List<ushort>();
            QuestData.GetQuests(ref listIDs);
        }

        GameMsg_C2S_GetQuestState msg = new GameMsg_C2S_GetQuestState();
        msg.m_QuestIDList.AddRange(listIDs);
        // MsgWaitControl is told to wait for the state reply right after the request is sent.
        NetworkMgr.SendMsg(msg);

        //增加一个事件等待
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetQuestStateRes);
    }

    /// <summary>
    /// Sends the same message as OnClick_GetReward, for callers outside the button handler.
    /// </summary>
    public void Send_GetReward()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_GetReward() { m_nQuestID = m_nCurMissionID });     //向服务端发送获取一个任务奖励的协议
    }

    #endregion

    #region private function
    //根据类型刷新任务列表  包含 更新列表类型、列表长度、释放多余节点、接收完本类型的任务数据、创建列表
    private void Refresh_ItemList(QuestData.EKindType eKindType)
    {
        //更新列表类型为传入的type
        m_ItemList.m_eKindType = eKindType;

        //获得该类型任务ID列表，用于获得任务数量，同时用于后面的重建数据填充
        List<ushort> listID = QuestData.Get_KindList(eKindType);
        // A null ID list for the kind leaves the rows as they were and logs a warning.
        if (listID == null)
        {
            Debug.LogWarning("[Warning]Mission ID List == NULL " + eKindType);
            return;
        }
        // The pool is resized to the kind's quest count before the rows are filled.
        SaveNecessaryItemNodeAndDeleteOther(listID.Count);     //根据获得的该类任务的数量刷新列表长度

        //获得该类型的具体每一个任务 序号和名字
        List<ushort> listIDs = new List<ushort>();
        List<string> listName = new List<string>();
        List<QuestState> listState = new List<QuestState>();
        // The three lists stay aligned by index. If any quest lacks local or server data, the
        // method returns before Create, so no rows are filled for this kind.
        for (int i = 0; i < listID.Count; i++)
        {
            CQuestDocNew localData = QuestData.GetLocalDataByID(listID[i]);
            if (localData == null)
            {
                Debug.LogError("[Error] No Mission LocalData " + listID[i]);
                return;
            }

            QuestItem serverData = QuestData.GetQuestByID(listID[i]);
            if (serverData == null)
            {
                Debug.LogError("[Error] No Mission ServerData " + listID[i]);
                return;
            }

            listIDs.Add(listID[i]);
            listName.Add(localData.BaseInfo.Name);
            listState.Add((QuestState)(int)serverData.m_nState);
        }

        //创建该类型的任务子节点并填充数据
        m_ItemList.Create(listIDs, listName, listState);
    }


    //根据任务数据 读取任务完成条件转换为Name和完成条件的字符串
    public string GetQuestConditionString(CQuestDocNew qDoc, QuestItem qItem)
    {
        //具体任务数据项
        string strInfo = String.Empty;
        // Each completion type found on the quest document adds its text followed by the cs_End
        // separator.
        string cs_End = CompleteString.Instance.cs_End;
        string cs_EndAll = CompleteString.Instance.cs_EndAll;

        //组装任务条件
        for (Quest_Complete_Type eType = Quest_Complete_Type.Quest_Complete_None; eType < Quest_Complete_Type.Quest_Complete_MAX; eType++)
        {
            IQuestComplete complete = qDoc.GetComplete(eType);
            if (complete != null)
            {
                strInfo += Mission_Util.GetCompleteString(complete, qItem) + cs_End;
            }
        }

        //结尾
        if (!String.IsNullOrEmpty(strInfo))
        {
            // TrimEnd removes all trailing characters that appear in cs_End, not only one copy of
            // it, and then cs_EndAll is appended. So parts A and B give A, cs_End, B, cs_EndAll.
            // With no conditions the result stays empty.
            strInfo = strInfo.TrimEnd(cs_End.ToCharArray()) + cs_EndAll;
        }

        return strInfo;
    }

    /// <summary>
    /// Builds the post-reward popup from the common and lucky tables, each packed as one
    /// RewardItemAndMoney. A table that produces nothing is left out of the list.
    /// </summary>
    private void PopWnd_RewardWithVip(ushort nMissionID)
    {
        string title = SystemTips.GetTipsContent("RewardWithVip_Title");
        string content = SystemTips.GetTipsContent("RewardWithVip_Content");
        byte max_vip = 6;

        List<int> commonNumerics = null;
        List<Quest_Reward_Type> commonItems = null;
        List<CQuestItem> commonMissionItems = null;

        List<int> luckyNumerics = null;
        List<Quest_Reward_Type> luckyItems = null;
        List<CQuestItem> luckyMissionItems = null;

        PlayerBase player = CommonLogicData.MainPlayer;

        // The bool return values are ignored here. Outputs that stay null are skipped by the
        // checks below.
        QuestData.GetMissionRewardList_Numerical(nMissionID, false, out commonItems, out commonNumerics);
        QuestData.GetMissionRewardList_Item(nMissionID, false, player.RoleAttr.IsBoy, out commonMissionItems);

        QuestData.GetMissionRewardList_Numerical(nMissionID, true, out luckyItems, out luckyNumerics);
        QuestData.GetMissionRewardList_Item(nMissionID, true, player.RoleAttr.IsBoy, out luckyMissionItems);

        RewardWithVipWndParam wndParam = new RewardWithVipWndParam(title, content, max_vip);
        List<RewardItemAndMoney> oriRewardList = new List<RewardItemAndMoney>();

        //通用表
        RewardItemAndMoney commonRewardInfo = new RewardItemAndMoney();
        // Values are paired with reward types by the same index, so the value list must be at
        // least as long as the type list.
        if(commonNumerics != null && commonItems != null)
        {
            for (int i = 0; i < commonItems.Count; i++)
            {
                commonRewardInfo.AddNumericalReward(QuestData.GetItemTypeFromRewardType(commonItems[i]), commonNumerics[i]);
            }
        }
        
        if (commonMissionItems != null)
        {
            commonRewardInfo.m_ListRewardItems = QuestData.TurnMissionRewardToCommonItem(commonMissionItems);
        }
        if(!commonRewardInfo.IsEmpty())
        {
            // Type 0 marks the common table and type 1 the lucky table. The common table, when it
            // is not empty, is added first.
            commonRewardInfo.m_nRewardType = 0;
            oriRewardList.Add(commonRewardInfo);
        }

        RewardItemAndMoney luckyRewardInfo = new RewardItemAndMoney();
        if (luckyNumerics != null && luckyItems != null)
        {
            for (int i = 0; i < luckyItems.Count; i++)
            {
                luckyRewardInfo.AddNumericalReward(QuestData.GetItemTypeFromRewardType(luckyItems[i]), luckyNumerics[i]);
            }
        }

        if (luckyMissionItems != null)
        {
            luckyRewardInfo.m_ListRewardItems = QuestData.TurnMissionRewardToCommonItem(luckyMissionItems);
        }
        if (!luckyRewardInfo.IsEmpty())
        {
            luckyRewardInfo.m_nRewardType = 1;
            oriRewardList.Add(luckyRewardInfo);
        }

        wndParam.SetReward(oriRewardList);
        // The popup is shown through ShowUISync with the assembled parameters.
        UIMgr.ShowUISync(UIFlag.UI_RewardWithVip, wndParam);
    }

    #endregion

    #region 任务界面的新手引导
    /// <summary>
    /// When another kind holds the active guide quest, the arrow is removed so that it does not
    /// stay on a node while the kind list scrolls.
    /// </summary>
    public void StartScrollKind()
    {
        QuestData.EKindType kindType = CheckOtherKindHasNewGuide(m_eCurOpenKind);
        if(kindType != QuestData.EKindType.MAX)
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }
    /// <summary>
    /// Called after a scroll to place the arrow again, based on the current quest's server state.
    /// </summary>
    public void ScrollKind()
    {
        //检查当前任务是否是新手引导任务，不是则显示其他类型新手引导指示
        QuestItem qItem = QuestData.GetQuestByID(m_nCurMissionID);
        if (qItem == null)
        {
            Debug.LogError("[Error] No Mission ServerData in Kind Scroll " + m_nCurMissionID);
            return;
        }
        ShowNewGuideArrow(m_nCurMissionID, qItem.m_nState, m_eCurOpenKind);
    }
    /// <summary>
    /// Returns the first kind, other than the given one, whose list contains the guide quest while
    /// that quest is in state Qs_End or Qs_Accept. For example, if the current kind is MAIN and the
    /// guide quest sits in kind 2 with state Qs_End, the result is 2. Otherwise the result is MAX.
    /// </summary>
    private QuestData.EKindType CheckOtherKindHasNewGuide(QuestData.EKindType eCurKind)
    {
        for (int i = 0; i < (int)QuestData.EKindType.MAX; i++)
        {
            if(i == (int)eCurKind)
            {
                continue;
            }

            List<ushort> kindList = QuestData.Get_KindList((QuestData.EKindType)i);
            // Get_KindList's result is used without a null check here, unlike in Refresh_ItemList.
            if (kindList.Contains(NewGuideData.m_GuideQuestID))
            {
                QuestItem qItem = QuestData.GetQuestByID(NewGuideData.m_GuideQuestID);
                if (qItem.m_nState == (byte)QuestState.Qs_End || 
                   qItem.m_nState == (byte)QuestState.Qs_Accept)
                {
                    return (QuestData.EKindType)i;
                }
            }
        }
        return QuestData.EKindType.MAX;
    }
    #endregion
    #region 默认显示的内容
    /// <summary>
    /// Every kind's tab is refreshed with its has-quests flag and its has-finished-quest flag, and
    /// the first non-empty kind is remembered. The stored kind is opened if it has quests.
    /// Otherwise the first non-empty kind is opened.
    /// </summary>
    private void ShowDefaultData()
    {
        if (m_eCurOpenKind == QuestData.EKindType.MAX)
        {
            m_eCurOpenKind = QuestData.EKindType.MAIN;
        }

        // Clearing the ID makes Click_KindNode select the first quest of the kind being opened.
        m_nCurMissionID = 0;
        QuestData.EKindType eFirstOpenKindType = QuestData.EKindType.MAX;
        for (int i = 0; i < (int)QuestData.EKindType.MAX; i++)
        {
            QuestData.EKindType type = (QuestData.EKindType)i;
            int count = QuestData.Get_KindList(type).Count;
            m_KindGroup.RefreshKindState(type, count != 0, QuestData.HasMissionFinishInKind(type));
            if (count != 0 && eFirstOpenKindType == QuestData.EKindType.MAX)
            {
                eFirstOpenKindType = type;
            }
        }

        //当打开界面时,订阅的分类任务不存在时显示第一个存在的
        if (QuestData.Get_KindList(m_eCurOpenKind).Count == 0)
        {
            // If every kind is empty, eFirstOpenKindType is still MAX at this point.
            Click_KindNode(eFirstOpenKindType);
        }
        else
        {
            Click_KindNode(m_eCurOpenKind);
        }

        //滑动分类
        int result = m_KindGroup.CheckKindNodeInView(eFirstOpenKindType);
        // CheckKindNodeInView returns 0 when the tab is in view and 1 or 2 when it is not. Only 1
        // resets the kind list position. ShowNewGuideArrow reads 1 as needing an upward scroll and
        // 2 as needing a downward scroll.
        switch (result)
        {
            case 0:
                {
                    //正常显示
                }
                break;
            case 1:
                {
                    //需要刷新
                    m_KindGroup.ResetPosition();
                }
                break;
            case 2:
                break;
        }
    }
    #endregion

    #region 新手引导相关函数  抽象出来的向列表显示组件提供引导需要的指示 所以这几个函数可能会不用
    /// <summary>
    /// A guide quest waiting in another kind takes priority. The arrow points to that kind's tab,
    /// or to a scroll hint when the tab is out of view. Only when no other kind needs guiding is
    /// the current quest's own guidance used.
    /// </summary>
    private void ShowNewGuideArrow(ushort questid, byte state, QuestData.EKindType curType)
    {
        QuestData.EKindType needNewGuideKindType = CheckOtherKindHasNewGuide(curType);
        if (needNewGuideKindType == QuestData.EKindType.MAX) //当不存在其他类型需要显示新手指引时 才处理当前类型的新手指引
        {
            ShowNewGuideArrow_Mission(questid, state);
        }
        else
        {
            int result = m_KindGroup.CheckKindNodeInView(needNewGuideKindType);
            switch (result)
            {
                case 0:
                    {
                        //正常显示
                        ShowNewGuideArrow_Kind(needNewGuideKindType);
                    }
                    break;
                case 1:
                    {
                        //需要向上刷新
                        ShowNewGuideArrow_Scroll(true);
                    }
                    break;
                case 2:
                    {
                        //需要向下刷新
                        ShowNewGuideArrow_Scroll(false);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The arrow always points right to left at the up or down scroll hint. The rectangle corners
    /// come from the matching TL/BR pair.
    /// </summary>
    private void ShowNewGuideArrow_Scroll(bool isUp)
    {
        Transform dock = null;
        Vector3 tl = Vector3.zero;
        Vector3 br = Vector3.zero;

        if (isUp)
        {
            dock = m_NewGuideScrollUpDock;
            tl = m_MainCamera.WorldToScreenPoint(m_NewGuideScrollUpTL.position);
            br = m_MainCamera.WorldToScreenPoint(m_NewGuideScrollUpBR.position);
        }
        else
        {
            dock = m_NewGuideScrollDownDock;
            tl = m_MainCamera.WorldToScreenPoint(m_NewGuideScrollDownTL.position);
            br = m_MainCamera.WorldToScreenPoint(m_NewGuideScrollDownBR.position);
        }

        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(
            dock,
            GuideArrowDir.R2L,
            tl,
            br);
    }

    private void ShowNewGuideArrow_Kind(QuestData.EKindType curType)
    {
        // A kind with no tab node gets no arrow.
        Mission_KindNode node = m_KindGroup.GetKindNode(curType);
        if (node == null)
        {
            return;
        }

        Vector3 tl = m_MainCamera.WorldToScreenPoint(node.NewGuideTL.position);
        Vector3 br = m_MainCamera.WorldToScreenPoint(node.NewGuideBR.position);
        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(
            node.NewGuideDock,
            GuideArrowDir.R2L,
            tl,
            br);
    }

    /// <summary>
    /// For the guide quest, Qs_End points down at the reward button, and Qs_HaveReward or Qs_Accept
    /// points at the close button. For any other quest during an active guide, a finished guide
    /// quest gets its row highlighted, and otherwise the arrow points at the close button.
    /// </summary>
    private void ShowNewGuideArrow_Mission(ushort questid, byte state)
    {
        if (questid == NewGuideData.m_GuideQuestID) //新手指引当前任务
        {
            if (state == (byte)QuestState.Qs_End)
            {
                // Only blocking guidance passes screen corners, which mark the area to highlight.
                // The non-blocking call gets the dock and direction only.
                if (NewGuideData.m_GuideBlocking)
                {
                    Vector3 tl = m_MainCamera.WorldToScreenPoint(m_NewGuideRewardTL.position);
                    Vector3 br = m_MainCamera.WorldToScreenPoint(m_NewGuideRewardBR.position);

                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(
                        m_NewGuideRewardDock,
                        GuideArrowDir.T2B,
                        tl,
                        br);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(
                       m_NewGuideRewardDock, 
                       GuideArrowDir.T2B);
                }
            }
            else if (state == (byte)QuestState.Qs_HaveReward ||
                state == (byte)QuestState.Qs_Accept)
            {
                if(NewGuideData.m_GuideBlocking)
                {
                    Vector3 tl = m_MainCamera.WorldToScreenPoint(m_NewGuideCloseTL.position);
                    Vector3 br = m_MainCamera.WorldToScreenPoint(m_NewGuideCloseBR.position);

                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(
                        m_NewGuideCloseDock,
                        GuideArrowDir.L2R,
                        tl,
                        br);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(
                       m_NewGuideCloseDock,
                       GuideArrowDir.L2R);
                }
            }
        }
        else if (NewGuideData.m_CurrentGuideStep != (byte)NewGuideStepConst.GuideNone) //正在新手指引 但当前任务和指引任务不相同
        {
            // This check reads the guide quest's state stored in NewGuideData, not the state
            // argument, which belongs to a different quest in this branch.
            if (NewGuideData.m_GuideQuestState == (byte)QuestState.Qs_End)
            {
                m_ItemList.ShowGuideItemNode(NewGuideData.m_GuideQuestID);
            }
            else if (NewGuideData.m_GuideBlocking)
            {
                Vector3 tl = m_MainCamera.WorldToScreenPoint(m_NewGuideCloseTL.position);
                Vector3 br = m_MainCamera.WorldToScreenPoint(m_NewGuideCloseBR.position);
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(
                    m_NewGuideCloseDock,
                    GuideArrowDir.L2R,
                    tl,
                    br);
            }
            else
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(
                   m_NewGuideCloseDock,
                   GuideArrowDir.L2R);
            }
        }
    }

    /// <summary>
    /// Runs on close while a guide step is active. If the guide quest is in state Qs_End or
    /// Qs_Accept, or the current step has been marked complete, the arrow is removed and
    /// NewGuide_ShowGuideArrow is broadcast so other guide code can place it again.
    /// </summary>
    private void HideNewGuideArrow()
    {
        if (NewGuideData.m_CurrentGuideStep != (byte)NewGuideStepConst.GuideNone)
        {
            if (NewGuideData.m_GuideQuestState == (byte)QuestState.Qs_End ||
                NewGuideData.m_GuideQuestState == (byte)QuestState.Qs_Accept)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
                Messenger.Broadcast("NewGuide_ShowGuideArrow");
            }
            else if (NewGuideData.m_GuideStepComplete) //需要在当前阶段的新手引导步骤完成后才继续
            {
                // The completion flag is consumed here, so a second close does not repeat this
                // branch.
                NewGuideData.m_GuideStepComplete = false;
                // The step is cleared only when the temporary step equals the current step.
                if (NewGuideData.m_TempGuideStep == NewGuideData.m_CurrentGuideStep)
                {
                    NewGuideData.ClearNewGuideStep();
                }
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
                Messenger.Broadcast("NewGuide_ShowGuideArrow");
            }
        }
    }
    #endregion
}
