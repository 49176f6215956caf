/*
 * Runs the studio creation window: it lists one item per studio theme and highlights the theme of
 * the player's current studio. Opening the window requests the player's studio info and loads an
 * NPC texture. Replies to that request, and close notifications, update which item is highlighted.
 * Clicking an item checks the player's level and, for the lover theme, the couple state. A
 * highlighted item sends an enter request. Otherwise creation may first need a confirmation or a
 * purchase of required items before the create message is sent. Guide arrows are attached on show
 * and removed on hide when the guide is at its photo step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Studio;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Studio;
using LoveDance.Client.Logic;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.NewGuide;

public class StudioUI_CreateCtrl : UIWnd 
{
    /// <summary>
    /// Quest state value that separates the two guide arrows: below it the arrow points at the
    /// photo dock, and at exactly this value it points at the return dock.
    /// </summary>
    private const int Guide_GuiderQuest3_Step = 4;

    [SerializeField]
    private StudioUI_CreateItem[] m_CreateItems = null;
    [SerializeField]
    private UITexture m_TextureNpc = null;

    [SerializeField]
    private Transform m_NewGuidePhotoDock = null;
    [SerializeField]
    private Transform m_NewGuideReturnDock = null;


    /// <summary>
    /// Holds the theme last passed to SendCreateStudio; OnYesCallBack reads it when the create
    /// message is finally sent, possibly after a confirmation box.
    /// </summary>
    private StudioType m_TempType = StudioType.None;         //暂时记录下的工作室类型
	private StudioType m_StudioType = StudioType.None;
	/// <summary>
	/// Key of the NPC texture, used to load it, fetch it and release it on hide.
	/// </summary>
	private string photoName = "sheying_npc";
    #region 接收网络数据
    /// <summary>
    /// Handlers are registered once for the object's lifetime; every later reply from the server is
    /// routed to the methods below.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateStudioFail, OnStudioCreateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TryEnterMyStudioFail, OnTryEnterMyStudioFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMyStudioInfoSuc, OnGetMyStudioInfoSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMyStudioInfoFail, OnGetMyStudioInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StudioCloseNotification, OnStudioCloseNotification);
        
    }

    private void OnStudioCreateFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateStudioFail data = msg as GameMsg_S2C_CreateStudioFail;
        CreateStudioError error = (CreateStudioError)data.m_ErrorType;
        // The tip key is built from the enum member's name, so each error value needs a tip entry
        // named after it.
        string errorKey = "Studio_CreateFail_" + error.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(errorKey), null);
    }

    private void OnTryEnterMyStudioFail(GameMsgBase msg)
    {
        GameMsg_S2C_TryEnterMyStudioFail fail = msg as GameMsg_S2C_TryEnterMyStudioFail;
        TryEnterMyStudioError error = (TryEnterMyStudioError)fail.m_ErrorType;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Stuido_EnterRoomError_" + error.ToString()), null);
    }
    //回包
    private void OnGetMyStudioInfoSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetMyStudioInfoSuc data = msg as GameMsg_S2C_GetMyStudioInfoSuc;
		// The theme ID from the server is taken directly as a StudioType; the item with that type
		// becomes highlighted and all others are cleared.
		m_StudioType = (StudioType)data.m_StudioThemeID;
        SetItemState(m_StudioType);
    }

    private void OnGetMyStudioInfoFail(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_GetStudioInfoFail"), null);
    }

    private void OnStudioCloseNotification(GameMsgBase msg)
    {
        //工作室已经关闭
        m_StudioType = StudioType.None;
        // With type None, only items whose type is None stay highlighted, so normally every item
        // is cleared.
        SetItemState(m_StudioType);
    }
    #endregion

    #region ui界面打开关闭
    public override void OnShowWnd(WndData wndData)
    {
        GameMsg_C2S_GetMyStudioInfo StudioInfo = new GameMsg_C2S_GetMyStudioInfo();
        NetworkMgr.SendMsg(StudioInfo);

		// Waits on both the success and the failure reply to the request just sent.
		MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetMyStudioInfoSuc, GameMsgType.MSG_S2C_GetMyStudioInfoFail });
		StartCoroutine(LoadNPCTexture());
		ShowNewGuideArrow();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
		m_TextureNpc.mainTexture = null;
		// Clearing the reference before releasing keeps the widget from holding a texture that has
		// already been released.
		UIWndLoader.ReleaseTexture (photoName);
		HideNewGuideArrow();
        base.OnHideWnd();
    }

	/// <summary>
	/// Runs the loader's iterator one step per frame until it finishes. The widget stays hidden
	/// unless a texture is actually returned.
	/// </summary>
	IEnumerator LoadNPCTexture()
	{
		m_TextureNpc.gameObject.SetActive (false);
		IEnumerator itorTask = UIWndLoader.LoadTexture(photoName);
		while(itorTask.MoveNext())
		{
			yield return null;
		}
		Texture tex = UIWndLoader.GetTexture (photoName);
		if (tex != null) 
		{
			m_TextureNpc.mainTexture = tex;
			m_TextureNpc.gameObject.SetActive (true);
		}
	}
    #endregion
    /// <summary>
    /// 修改对于的按钮状态
    /// </summary>
    /// <param name="type"></param>
    private void SetItemState(StudioType type)
    {
        // Exactly one state is applied to each item: true only when its type matches, so at most
        // the items of one type show as selected.
        for (int i = 0; i < m_CreateItems.Length; i++)
        {
            StudioUI_CreateItem item = m_CreateItems[i];
            if (item.GetStudioType() == type)
            {
                item.SetState(true);
            }
            else
            {
                item.SetState(false);
            }
        }
    }

    /// <summary>
    /// isActive is the item's highlighted state; it decides between entering the existing studio
    /// and creating a new one.
    /// </summary>
    public void OnItemClickEvent(StudioType type, bool isActive)
    {
        //属性判断
        PlayerBase selfRole = CommonLogicData.MainPlayer;
        if (selfRole == null)
        {
            Debug.LogError("StudioUI_CreateCtrl OnItemClickEvent, NewPlayer can not be null.");
            return;
        }

        int lvRequire = 0;
        // A theme with no info falls back to a required level of 0, which skips the level check.
        CStudioThemeInfo themInfo = StudioInfoMgr.GetThemeInfoByID((uint)type);
        if (themInfo != null)
        {
            lvRequire = themInfo.m_RequiredLevel;
        }

        if (selfRole.RoleAttr.Level < lvRequire)
        {
            // The required level is passed as the second tip argument; for example, with a
            // requirement of 10 and a player at level 9, the tip shows 10.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_LevelLow", new string[] { string.Empty, lvRequire.ToString() }), null);
            return;
        }

        if (type == StudioType.Lover)
        {
			if (!CoupleData.m_HasCouple)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_NoCouple"), null);
                return;
            }       
        }
        
        if (isActive)
        {
            GameMsg_C2S_TryEnterMyStudio EnterData = new GameMsg_C2S_TryEnterMyStudio();
            EnterData.m_StudioType = (byte)type;
            NetworkMgr.SendMsg(EnterData);
        }
        else
        {
            // Creation goes ahead when no studio is open, or when the open studio's type equals
            // the theme last sent for creation. Otherwise the player is told another studio is
            // already open.
            if (m_StudioType != StudioType.None && m_StudioType != m_TempType)
            {
                //切换提示
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_HasOpenOther"), null);
            }
            else
            {
                SendCreateStudio(type);
            }
        }
    }

    private void SendCreateStudio(StudioType sType)
    {
        m_TempType = sType;
        CStudioThemeInfo themInfo = StudioInfoMgr.GetThemeInfoByID((uint)sType);
        // A theme that needs no items is created at once, with no confirmation box.
        if (themInfo.m_nRequiredItemCount == 0)
        {
            OnYesCallBack();
        }
        else
        {
            PlayerBase selfRole = CommonLogicData.MainPlayer;
            if (selfRole != null)
            {
                // The required items are counted from the player's ReSignCard stack. For example,
                // if 3 are needed and 2 are held, the purchase prompt is shown instead of the
                // confirmation.
                CItemBase item = selfRole.RoleItem.GetItemByType((uint)ItemType.ReSignCard);
                ushort needNum = themInfo.m_nRequiredItemCount;
                if (item != null && item.Count >= needNum)
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Studio_CreateTips", new string[] { string.Empty, themInfo.m_nRequiredItemCount.ToString() }), OnYesCallBack);
                }
                else
                {
                    string itemName = string.Empty;
                    CItemInfo itemInfo = ItemDataMgr.GetByID((uint)ItemType.ReSignCard);
                    if (itemInfo != null)
                    {
                        itemName = itemInfo.m_strName;
                    }

                    string message = SystemTips.GetTipsContent("Signin_NoReSignCard", new string[] { string.Empty, itemName });
                    // The item type ID is passed through the tip box and comes back as the object
                    // argument of OnGotoMallCart.
                    TipsBoxMgr.ShowYesNoTipsBox(message, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (uint)ItemType.ReSignCard);
                }
            }
            else
            {
                Debug.LogError("StudioUI_CreateCtrl SendCreateStudio, NewPlayer can not be null.");
            }
        }
    }

    private void OnGotoMallCart(object idObj)
    {
        // Unboxes the uint that SendCreateStudio handed to the tip box, so that value must stay a
        // uint.
        uint itemTypeId = (uint)idObj;
        int type = (int)CartControl.CartType.ReSignCard;
        List<uint> payIdList = new List<uint>();
        payIdList.Add(itemTypeId);
        CartControl.CallMallCart((CartControl.CartType)type, payIdList);
    }

    private void OnYesCallBack()
    {
        GameMsg_C2S_CreateStudio createData = new GameMsg_C2S_CreateStudio();
        // Uses m_TempType, so SendCreateStudio must have run first to set the theme.
        createData.m_nStudioType = (byte)m_TempType;
        NetworkMgr.SendMsg(createData);
    }

    private void OnBackBtnClickEvent()
    {
        // Leaves the building only when the current scene carries a WorldScene component;
        // otherwise nothing happens.
        if (CSceneBehaviour.Current != null)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene != null)
                worldScene.LeaveBuilding(UIID);
        }
    }

    #region 新手引导

    private void ShowNewGuideArrow()
    {
        // The arrow appears only when the current guide step is the photo step, whichever dock the
        // quest state selects.
        if (NewGuideData.m_GuideQuestState < Guide_GuiderQuest3_Step)
        {
            if (NeedShowGuide() == true)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuidePhotoDock, GuideArrow.GuideArrowDir.R2L);
            }
        }
        else if (NewGuideData.m_GuideQuestState == Guide_GuiderQuest3_Step)
        {
            if (NeedShowGuide() == true)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideReturnDock, GuideArrow.GuideArrowDir.L2R);
            }
        }
    }

    private void HideNewGuideArrow()
    {
        // Uses <= so that arrows attached in both branches of ShowNewGuideArrow are removed on
        // hide.
        if (NewGuideData.m_GuideQuestState <= Guide_GuiderQuest3_Step)
        {
            if (NeedShowGuide() == true)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
    }

    private bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuidePhoto;                        
    }

    #endregion
}
