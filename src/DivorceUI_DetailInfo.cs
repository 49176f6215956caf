/*
 * Fills the divorce detail panel from DivorceData: both names, a random message, the buttons for
 * the current state, the signature areas and the chat list. InitDetailInfo and both fingerprint
 * setters get the player's side from GetSelfSexType, so the name, signing pad and signed mark all
 * land on the same side. InitDetailInfo rebuilds everything, while RefreshChatInfo only reloads
 * the chat.
 */
using System;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Divorce;
using UnityEngine;

public class DivorceUI_DetailInfo : MonoBehaviour
{
    [SerializeField]
    private GameObject m_InProgress;

    [SerializeField]
    private GameObject m_Completed;

    [SerializeField]
    private UIImageButton m_RemarryBtn;

    [SerializeField]
    private UIImageButton m_DestroyBtn;

    [SerializeField]
    private UILabel m_DivorceMoving;

    [SerializeField]
    private DivorceUI_Fingerprint m_MaleFinger;

    [SerializeField]
    private DivorceUI_Fingerprint m_FemaleFinger;

    [SerializeField]
    private UISprite m_MaleFingerSp;

    [SerializeField]
    private UISprite m_FemaleFingerSp;

    [SerializeField]
    private UILabel m_MaleName;

    [SerializeField]
    private UILabel m_FemaleName;

    [SerializeField]
    private DivorceUI_ChatList m_ChatList;


    /// <summary>
    /// 初始化离婚详细信息
    /// </summary>
    public void InitDetailInfo()
    {
        PlayerBase player = CommonLogicData.MainPlayer;

        // Unity's integer Range excludes the maximum, so index runs from 1 to 8, choosing one of
        // the keys Divorce_Moving_1 to Divorce_Moving_8.
        int index = UnityEngine.Random.Range(1, 9);
        m_DivorceMoving.text = SystemTips.GetTipsContent("Divorce_Moving" + "_" + index);

        // The player's own name goes in the slot for their side and DivorceData.m_ExName in the
        // other. With no main player, the player's own slot keeps its old text.
        if (GetSelfSexType() == Sex_Type.Male)
        {
            if (player != null)
            {
                m_MaleName.text = player.RoleAttr.RoleName;
            }
            m_FemaleName.text = DivorceData.m_ExName;
        }
        else
        {
            if (player != null)
            {
                m_FemaleName.text = player.RoleAttr.RoleName;
            }
            m_MaleName.text = DivorceData.m_ExName;
        }

        // While the divorce is in progress, only the player whose id equals m_DivorceeID can
        // remarry. Once it is finished, both buttons are disabled. Any other state leaves the
        // panels and buttons as they were.
        if (DivorceData.m_DivorceState == 1)     // 离婚中
        {
            m_InProgress.gameObject.SetActive(true);
            m_Completed.gameObject.SetActive(false);
            m_RemarryBtn.isEnabled = CommonLogicData.IsMainPlayer(DivorceData.m_DivorceeID) ? true : false;
            m_DestroyBtn.isEnabled = true;
        }
        else if (DivorceData.m_DivorceState == 2)       // 离婚结束
        {
            m_InProgress.gameObject.SetActive(false);
            m_Completed.gameObject.SetActive(true);
            m_RemarryBtn.isEnabled = false;
            m_DestroyBtn.isEnabled = false;
        }

        SetMaleFingerprint();
        SetFemaleFingerprint();
        m_ChatList.InitChatInfo();
    }

    /// <summary>
    /// 刷新离婚聊天内容
    /// </summary>
    public void RefreshChatInfo()
    {
        m_ChatList.InitChatInfo();
    }

    /// <summary>
    /// First hides all three male widgets. It then shows the name and signed sprite if the male
    /// side has signed. If not, it shows the signing pad only when the player is on the male side
    /// and the divorce is in progress; otherwise everything stays hidden.
    /// </summary>
    private void SetMaleFingerprint()
    {
        m_MaleName.gameObject.SetActive(false);
        m_MaleFingerSp.gameObject.SetActive(false);
        m_MaleFinger.gameObject.SetActive(false);

        if (DivorceData.m_MaleHasSign)
        {
            m_MaleName.gameObject.SetActive(true);
            m_MaleFingerSp.gameObject.SetActive(true);
            m_MaleFinger.gameObject.SetActive(false);
        }
        else
        {
            if ((GetSelfSexType() == Sex_Type.Male) && (DivorceData.m_DivorceState == 1))
            {
                m_MaleName.gameObject.SetActive(false);
                m_MaleFingerSp.gameObject.SetActive(false);
                m_MaleFinger.gameObject.SetActive(true);
                m_MaleFinger.InitFingerprint();
            }
        }
    }

    /// <summary>
    /// Starts from the player's IsBoy flag, or Female when there is no main player. A nonzero
    /// m_SmallRoleId overrides this: the player with that id is Female and the other is Male. For
    /// example, if it equals the player's own id the result is Female even when IsBoy is true.
    /// </summary>
    private Sex_Type GetSelfSexType()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        Sex_Type sexType = (player != null && player.RoleAttr.IsBoy) ? Sex_Type.Male : Sex_Type.Female;
        if (DivorceData.m_SmallRoleId != 0)
        {
            if (CommonLogicData.IsMainPlayer(DivorceData.m_SmallRoleId))
            {
                sexType = Sex_Type.Female;
            }
            else
            {
                sexType = Sex_Type.Male;
            }
        }
        return sexType;
    }

    /// <summary>
    /// Same steps as SetMaleFingerprint, for the female side.
    /// </summary>
    private void SetFemaleFingerprint()
    {
        m_FemaleName.gameObject.SetActive(false);
        m_FemaleFingerSp.gameObject.SetActive(false);
        m_FemaleFinger.gameObject.SetActive(false);

        if (DivorceData.m_FemaleHasSign)
        {
            m_FemaleName.gameObject.SetActive(true);
            m_FemaleFingerSp.gameObject.SetActive(true);
            m_FemaleFinger.gameObject.SetActive(false);
        }
        else
        {
            if ((GetSelfSexType() == Sex_Type.Female) && (DivorceData.m_DivorceState == 1))
            {
                m_FemaleName.gameObject.SetActive(false);
                m_FemaleFingerSp.gameObject.SetActive(false);
                m_FemaleFinger.gameObject.SetActive(true);
                m_FemaleFinger.InitFingerprint();
            }
        }
    }
}
