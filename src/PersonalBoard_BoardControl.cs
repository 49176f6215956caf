/*
 * Switches the personal board between three tabs: person info, dance group and wedding. Each tab
 * is a child panel that is cleared and deactivated when another tab opens. Public methods let
 * outside code init, refresh and hide the board, while private handlers answer checkbox and button
 * clicks. The dance group and wedding tabs appear only when the player has a group or a couple;
 * otherwise a block button takes their place and opens a tip box leading elsewhere. Closing the
 * board clears every panel, swaps the show and hide button states and signals the board FSM.
 */
using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Logic.Tips;
using System.Collections.Generic;

public class PersonalBoard_BoardControl : MonoBehaviour {

    [SerializeField]
    PlayMakerFSM m_FsmBoard;
    [SerializeField]
    PersonalBoard_MainControl m_MainControl;
    [SerializeField]
    PersonalBoard_PersonInfo m_PersonInfo;
    [SerializeField]
    PersonalBoard_DanceGroupInfo m_DanceGroupInfo;
    [SerializeField]
    PersonalBoard_WeddingInfo m_WeddingInfo;
    [SerializeField]
    PersonalBoard_ShowControl m_ShowControl;
    [SerializeField]
    UICheckboxExtern m_CheckboxPersonInfo;
    [SerializeField]
    UICheckboxExtern m_CheckboxDanceGroup;
    [SerializeField]
    UICheckboxExtern m_CheckboxWeddingInfo;
    [SerializeField]
    UIButtonMessage m_BtnMsgDanceGroupBlock;
    [SerializeField]
    UIButtonMessage m_BtnMsgWeddingInfoBlock;
    [SerializeField]
    UIImageButton m_BtnShowBoard;
    [SerializeField]
    UIImageButton m_BtnHideBoard;

    /// <summary>
    /// Set when the dance group or wedding tab is chosen, so the next switch back to person info
    /// also calls RefreshUI; reset by ClearBoard.
    /// </summary>
    bool m_bNeedRefreshUI;
    
    /// <summary>
    /// Opens the person info tab. If its checkbox is already checked, the handler is called
    /// directly; otherwise the checkbox is set to checked at once. Both conditional buttons are
    /// then arranged for the current group and couple state.
    /// </summary>
    public void InitBoard()
    {
        if (m_CheckboxPersonInfo.isChecked)
        {
            OnCheckPersonInfo(true);
        }
        else
        {
            m_CheckboxPersonInfo.CheckedInstantly = true;
        }

        ArrangeDanceGroupBtn();
        ArrangeWeddingInfoBtn();
    }

    /// <summary>
    /// Only the person info panel is refreshed, and only while it is active.
    /// </summary>
    public void RefreshBoard()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshUI();
        }
    }

    /// <summary>
    /// Clears all three panels whether or not they are showing.
    /// </summary>
    public void ClearBoard()
    {
        m_bNeedRefreshUI = false;
        m_PersonInfo.ClearPersonInfo();
        m_DanceGroupInfo.ClearDanceGroupInfo();
        m_WeddingInfo.ClearWeddingInfo();
    }

    /// <summary>
    /// Releases only the wedding panel's texture; the panels themselves are left as they are.
    /// </summary>
    public void ClearTexture()
    {
        m_WeddingInfo.ClearWeddingTex();
    }

    /// <summary>
    /// Follows the back-button path: clear, hide the big board and signal the FSM.
    /// </summary>
    public void HideBoard()
    {
        OnClickBackBtn();
    }

    /// <summary>
    /// Falls back to the person info tab the same way InitBoard does, then rearranges the group
    /// button, which becomes the block button when the player has no group.
    /// </summary>
    public void HideDanceGroupInfo()
    {
        if (m_CheckboxPersonInfo.isChecked)
        {
            OnCheckPersonInfo(true);
        }
        else
        {
            m_CheckboxPersonInfo.CheckedInstantly = true;
        }

        ArrangeDanceGroupBtn();
    }

    /// <summary>
    /// Closes whichever other panel is active, then opens and fills the group panel with the full
    /// body shown.
    /// </summary>
    public void ShowDanceGroupInfo()
    {
        ArrangeDanceGroupBtn();
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.ClearPersonInfo();
            m_PersonInfo.gameObject.SetActive(false);
        }
        if (m_WeddingInfo.gameObject.activeSelf)
        {
            m_WeddingInfo.ClearWeddingInfo();
            m_WeddingInfo.gameObject.SetActive(false);
        }
        m_DanceGroupInfo.gameObject.SetActive(true);
        m_DanceGroupInfo.InitDanceGroupInfo();
        m_ShowControl.ShowAllBody();
    }

    /// <summary>
    /// Same fallback to person info as HideDanceGroupInfo, but rearranges the wedding button.
    /// </summary>
    public void HideWeddingInfo()
    {
        if (m_CheckboxPersonInfo.isChecked)
        {
            OnCheckPersonInfo(true);
        }
        else
        {
            m_CheckboxPersonInfo.CheckedInstantly = true;
        }

        ArrangeWeddingInfoBtn();
    }

    /// <summary>
    /// Only rearranges the wedding button; the wedding panel itself opens through
    /// OnCheckWeddingInfo.
    /// </summary>
    public void ShowWeddingInfo()
    {
        ArrangeWeddingInfoBtn();
    }

    /// <summary>
    /// This and the refresh methods below forward only while the person info panel is active. An
    /// update that arrives on another tab is dropped, and the panel is re-initialised when the tab
    /// is opened again.
    /// </summary>
    public void RefreshName()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshName();
        }
    }

    public void RefreshSignature()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshSignature();
        }
    }

    public void RefreshLevel()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshLevel();
        }
    }

    public void RefreshGene()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshGene();
        }
    }

    public void RefreshConstellation()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshConstellation();
        }
    }

    public void RefreshPhoto()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshPhoto();
        }
    }

    /// <summary>
    /// The button is rearranged even when the group panel is hidden, so the tab appears or
    /// disappears as group membership changes.
    /// </summary>
    public void RefreshDanceGroupInfo()
    {
        ArrangeDanceGroupBtn();
        if (m_DanceGroupInfo.gameObject.activeSelf)
        {
            m_DanceGroupInfo.InitDanceGroupInfo();
        }
    }

    public void RefreshDanceGroupProfile()
    {
        if (m_DanceGroupInfo.gameObject.activeSelf)
        {
            m_DanceGroupInfo.RefreshProfile();
        }
    }

    public void CloseNewTips()
    {
        m_MainControl.HideMedalTips();
    }
    

    /// <summary>
    /// Exactly one of the checkbox and the block button is active: the checkbox when the player has
    /// a group, the block button otherwise.
    /// </summary>
    void ArrangeDanceGroupBtn()
    {
        if (MyDanceGroupData.HasDanceGroup)
        {
            m_BtnMsgDanceGroupBlock.gameObject.SetActive(false);
            m_CheckboxDanceGroup.gameObject.SetActive(true);
        }
        else
        {
            m_BtnMsgDanceGroupBlock.gameObject.SetActive(true);
            m_CheckboxDanceGroup.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same swap for the wedding tab, based on whether the player has a couple.
    /// </summary>
    void ArrangeWeddingInfoBtn()
    {
        if (CoupleData.m_HasCouple)
        {
            m_BtnMsgWeddingInfoBlock.gameObject.SetActive(false);
            m_CheckboxWeddingInfo.gameObject.SetActive(true);
        }
        else
        {
            m_BtnMsgWeddingInfoBlock.gameObject.SetActive(true);
            m_CheckboxWeddingInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unchecking does nothing; the handler of the tab being checked does all the switching.
    /// </summary>
    void OnCheckPersonInfo(bool isChecked)
    {
        if (isChecked)
        {
            m_DanceGroupInfo.ClearDanceGroupInfo();
            m_DanceGroupInfo.gameObject.SetActive(false);
            m_WeddingInfo.ClearWeddingInfo();
            m_WeddingInfo.gameObject.SetActive(false);
            m_PersonInfo.gameObject.SetActive(true);
            m_PersonInfo.InitPersonInfo();
            // After a visit to another tab, returning also refreshes the person info UI on top of
            // initialising it.
            if (m_bNeedRefreshUI)
            {
                m_PersonInfo.RefreshUI();
            }
            m_ShowControl.ShowAllBody();
        }
    }

    /// <summary>
    /// With the group info already loaded (LoadOverMyDanceInfo above zero), the panel opens at
    /// once. Otherwise a request is sent with click place 1 and the wait indicator runs until the
    /// group info reply. Nothing happens without a group.
    /// </summary>
    void OnCheckDanceGroup(bool isChecked)
    {
        if (isChecked)
        {
            if (MyDanceGroupData.HasDanceGroup)
            {
                m_bNeedRefreshUI = true;
                if (MyDanceGroupData.LoadOverMyDanceInfo > 0)
                {
                    ShowDanceGroupInfo();
                }
                else
                {
                    NetworkMgr.SendMsg(new GameMsg_C2S_RequestMyDanceGroup()
                    {
                        m_ClickPlace = 1
                    });
                    MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_DanceGroupInfo);
                }
            }
        }
    }

    /// <summary>
    /// Unlike the other two tabs, this one does not check any data before switching.
    /// </summary>
    void OnCheckWeddingInfo(bool isChecked)
    {
        if (isChecked)
        {
            m_bNeedRefreshUI = true;
            m_PersonInfo.ClearPersonInfo();
            m_PersonInfo.gameObject.SetActive(false);
            m_DanceGroupInfo.ClearDanceGroupInfo();
            m_DanceGroupInfo.gameObject.SetActive(false);
            m_WeddingInfo.gameObject.SetActive(true);
            m_WeddingInfo.InitWeddingInfo();
            // The wedding tab shows only the face, while the other tabs show the full body.
            m_ShowControl.ShowFaceOnly();
        }
    }

    /// <summary>
    /// Shown in place of the group tab; its yes button leads to the dance group hall.
    /// </summary>
    void OnClickDanceGroupBlock()
    {
        string strTips = SystemTips.GetTipsContent("PersonalBoard_DanceGroupTips");
        TipsBoxMgr.ShowYesNoTipsBox(strTips, SystemTips.GetTipsContent("PersonalBoard_GoTo"), new CallBKNoData(GoToDanceGroupHall), null);
    }

    /// <summary>
    /// Closes the board before opening the hall window.
    /// </summary>
    void GoToDanceGroupHall()
    {
        OnClickBackBtn();
        UIMgr.ShowUISync(UIFlag.UI_DanceGroupHall,null);
    }

    void OnClickWeddingInfoBlock()
    {
        string strTips = SystemTips.GetTipsContent("PersonalBoard_WeddingTips");
        TipsBoxMgr.ShowYesNoTipsBox(strTips, SystemTips.GetTipsContent("PersonalBoard_Okay"), new CallBKNoData(GoToBuyLoveLetter), null);
    }

    /// <summary>
    /// Opens the mall cart of type 4 holding a single item ID.
    /// </summary>
    void GoToBuyLoveLetter()
    {
        int cartType = 4;
        List<uint> lstCartID = new List<uint>();
        lstCartID.Add(31017);
        CartControl.CallMallCart((CartControl.CartType)cartType, lstCartID);
    }

    /// <summary>
    /// Disables the hide button, enables the show button, clears every panel, hides the big board
    /// and sends OnHideBoard. OnClickShowBtn mirrors this without clearing anything.
    /// </summary>
    void OnClickBackBtn()
    {
        m_BtnHideBoard.isEnabled = false;
        m_BtnShowBoard.isEnabled = true;
        ClearBoard();
        m_MainControl.HideBigBoard();
        m_FsmBoard.SendEvent("OnHideBoard");
    }

    void OnClickShowBtn()
    {
        m_BtnShowBoard.isEnabled = false;
        m_BtnHideBoard.isEnabled = true;
        m_MainControl.ShowBigBoard();
        m_FsmBoard.SendEvent("OnShowBoard");
    }

    /// <summary>
    /// Hides the big board with the item bag flag instead of going through the back-button path.
    /// </summary>
    void OnClickBagBtn()
    {
        m_MainControl.HideBigBoard(UIFlag.UI_ItemBag);
    }

    /// <summary>
    /// Clears the quest tip, closes the board, then opens the quest window; the mail button follows
    /// the same order.
    /// </summary>
    void OnClickQuestBtn()
    {
        m_MainControl.HideQuestTips();
        OnClickBackBtn();
        UIMgr.ShowUISync(UIFlag.UI_Quest, null);
    }

    void OnClickMailBtn()
    {
        m_MainControl.HideMailTips();
        OnClickBackBtn();
        UIMgr.ShowUISync(UIFlag.UI_Mail, null);
    }

    /// <summary>
    /// The social, VIP and library buttons each close the board before opening their window.
    /// </summary>
    void OnClickSocialBtn()
    {
        OnClickBackBtn();
        UIMgr.ShowUISync(UIFlag.UI_Friend, null);
    }

    void OnClickVIPBtn()
    {
        OnClickBackBtn();
        UIMgr.ShowUISync(UIFlag.UI_VIP, null);
    }
    void OnClickLibrary()
    {
        OnClickBackBtn();
        UIMgr.ShowUISync(UIFlag.UI_Handbook, null);
    }
}
