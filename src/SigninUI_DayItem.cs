/*
 * One cell of the sign-in grid. InitItem stores the day's index, SigninParam and owning control,
 * then sets the validity label, the state tags and possibly a guide arrow. UpdateTags first resets
 * every tag and then turns on the ones matching the state, so the control can call it again after
 * the server confirms a sign. A click forwards the index to SigninUI_Control.RequestSign, and a
 * drag asks the list to recheck whether the current day's sign effect is in view.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network.SignIn;
using LoveDance.Client.Network;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using GuideArrow = LoveDance.Client.Logic.GuideArrow;


/// <summary>
/// Sign in UI item unit. Sign or show the already signed or show awards that you can get when you sign.
/// </summary>
public class SigninUI_DayItem : DragpanelItem
{
    // umg variables
    [SerializeField] private UILabel m_lblValidTime = null;
    [SerializeField] private GameObject m_ItemIcon = null;
    [SerializeField] private GameObject m_Signed = null;
    [SerializeField] private GameObject m_Signin = null;
    [SerializeField] private GameObject m_VIPDouble = null;
    [SerializeField] private GameObject m_VIPForever = null;


    [SerializeField]
    private Transform m_NewGuideDock = null;
    [SerializeField]
    private Transform m_NewGuideDockTL = null;
    [SerializeField]
    private Transform m_NewGuideDockBR = null;


    // self variables
    private int m_DayItemIndex = -1;
    /// <summary>
    /// Set by InitItem; used for clicks, drag refreshes and the guide camera.
    /// </summary>
    private SigninUI_Control m_SigninUIControl = null;
    /// <summary>
    /// Copied from the award at init; later UpdateTags calls do not change it.
    /// </summary>
    private SigninState m_SigninState = SigninState.None;
    private SigninParam m_SigninAward = null;
    private SigninRewardType m_AwardType = SigninRewardType.None;

    /// <summary>
    /// Mirrors m_Signin's active state so the setter acts only on a real change; InitAllTags clears
    /// it when it hides m_Signin.
    /// </summary>
    private bool m_IsShowSigninEffect = false;
    public bool IsShowSigninEffect
    {
        set
        {
            // Skipping equal values avoids repeated SetActive calls while the list is dragged.
            if (value != m_IsShowSigninEffect)
            {
                m_Signin.SetActive(value);
                m_IsShowSigninEffect = value;
            }
        }
    }

    // If drags the droggable panel, refreshes the UI which item is current sigin by modity the tag of the UI item.
    private void OnDrag( Vector2 v )
    {
        if (m_SigninUIControl != null)
        {
            if (m_SigninUIControl.UIItemList != null)
            {
                m_SigninUIControl.UIItemList.RefreshCurSigninEffect();
            }
        }
    }

    // Init the item of the list
    public void InitItem( int id ,SigninParam award, SigninUI_Control control )
    {
        // If award is null, state and type keep their previous values.
        m_SigninUIControl = control;
        m_DayItemIndex = id;
        m_SigninAward = award;
        if (m_SigninAward != null)
        {
            m_SigninState = award.m_SigninState;
            m_AwardType = award.m_RewardType;
        }

        UpdateLabels();
        UpdateTags(m_SigninState);
        ShowNewGuideArrow();
    }

    // Update the tag of the UI by the awards state. 
    public void UpdateTags( SigninState state )
    {
        // Starts from a known baseline so a reused cached item keeps no tags from the day it
        // showed before.
        InitAllTags();

        if (state == SigninState.Sign)
        {
            m_Signin.SetActive(true);
            // m_Signin is already active, but the setter also records the flag that
            // RefreshCurSigninEffect later toggles.
            IsShowSigninEffect = true;
        }
        else if (state == SigninState.FullSign || state == SigninState.PartSign)
        {
            // Signed days hide the icon and validity text and show the signed mark.
            m_ItemIcon.SetActive(false);
            m_lblValidTime.gameObject.SetActive(false);
            m_Signed.SetActive(true);
        }
        else if (state == SigninState.NotYet)
        {
        }
        else
        {
            Debug.LogError("ID:" + m_DayItemIndex + ",Signin state error , please check the state:" + state.ToString());
        }

        // VIP tags are shown only on days not yet signed.
        if (state != SigninState.FullSign && state != SigninState.PartSign)
        {
            if (m_SigninAward != null)
            {
                //  Show the vip reward Item cloth and task tag
                uint vipLevel = m_SigninAward.m_nVipLevel;
                if (vipLevel > 0)
                {
                    // Cloth rewards get the VIP-forever tag and other valid types the VIP-double
                    // tag; None and Error are only logged.
                    if (m_AwardType == SigninRewardType.Cloth)
                    {
                        m_VIPForever.SetActive(true);
                        var label = m_VIPForever.gameObject.GetComponentInChildren<UILabel>();
                        if (label != null)
                        {
                            label.text = SystemTips.GetTipsContent("Signin_VIPForever", string.Empty, vipLevel.ToString());
                        }
                        
                    }
                    else if (m_AwardType == SigninRewardType.None)
                    {
                        Debug.LogError("Sign Item id; " + m_DayItemIndex + ", None thing reward");
                    }
                    else if (m_AwardType == SigninRewardType.Error)
                    {
                        Debug.LogError("Sign Item id; " + m_DayItemIndex + ", More than one kind of reward");
                    }
                    else
                    {
                        m_VIPDouble.SetActive(true);
                        var label = m_VIPDouble.gameObject.GetComponentInChildren<UILabel>();
                        if (label != null)
                        {
                            label.text = SystemTips.GetTipsContent("Signin_VIPDouble", string.Empty, vipLevel.ToString());
                        }
                        
                    }
                }
            }
        }
    }

    // Init all tag of the UI
    private void InitAllTags()
    {
        // Default look: icon and validity label visible, and every state and VIP tag hidden.
        m_ItemIcon.SetActive(true);
        m_lblValidTime.gameObject.SetActive(true);
        m_Signed.SetActive(false);
        m_Signin.SetActive(false);
        m_IsShowSigninEffect = false;
        m_VIPDouble.SetActive(false);
        m_VIPForever.SetActive(false);
    }

    //Update the UI labels info by the awards info
    private void UpdateLabels()
    {
        // Only cloth rewards fill the validity label; None and Error clear it, and other types
        // leave it as it is.
        SigninRewardType type;
        if (m_SigninAward != null)
        {
            type = m_SigninAward.m_RewardType;

            if (type == SigninRewardType.Cloth)
            {
                if (m_SigninAward.m_Item != null)
                {
                    m_lblValidTime.text = GetRewardValidString(m_SigninAward.m_Item);
                }
                else
                {
                    Debug.LogError("Cloth item is null, please check id" + m_DayItemIndex);
                }
            }
            else if (type == SigninRewardType.None)
            {
                m_lblValidTime.text = string.Empty;
            }
            else if (type == SigninRewardType.Error)
            {
                m_lblValidTime.text = string.Empty;
            }
        }
        else
        {
            Debug.LogError("Award not find, please check id" + m_DayItemIndex);
        }
    }

    /// <summary>
    /// Short lifetime text showing only the largest nonzero unit. Example: 7200 seconds gives day 0
    /// and hour 2, so the label is 2 plus the hour word; -1 means permanent and other negatives
    /// give an empty string.
    /// </summary>
    private string GetRewardValidString( RewardItemElem item )
    {
        string validString = string.Empty;
        if(item != null)
        {
            int matune = item.m_nMatune;
            if (matune >= 0)
            {
                int day = matune / (3600 * 24);
                int hour = (matune % (3600 * 24)) / 3600;
                int minute = (matune % 3600) / 60;
                int second = (matune % 60);
                if (day > 0)
                {
                    validString = day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
                }
                else if(hour > 0)
                {
                    validString = hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                }
                else if(minute > 0)
                {
                    validString = minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
                }
                else
                {
                    validString = second.ToString() + SystemTips.GetTipsContent("ItemBag_Second");
                }
            }
            else if (matune == -1)
            {
                validString = SystemTips.GetTipsContent("ItemBag_Forever");
            }
        }
        else
        {
            validString = string.Empty;
        }
        return validString;
    }

    // Communicate with the parent control, send msg to server to sign in
    private void OnClickDay()
    {
        if(m_SigninUIControl != null)
        {
            // The control resolves the index against SigninData and decides whether to send a
            // check or show a tip.
            m_SigninUIControl.RequestSign(m_DayItemIndex);
        }
        else
        {
            Debug.LogError("Signin UI Control is null, please check id");
        }
    }


    private void ShowNewGuideArrow()
    {

        // The arrow on a day shows only before the guide quest is accepted, during the welfare
        // step, and only on the item in the Sign state.
        if (NewGuideData.m_GuideQuestState < (uint)NewGuideQuestState.AcceptQuest)
        {
            if (NeedShowGuide())
            {
                if (m_SigninState == SigninState.Sign)
                {
                    if (NewGuideData.m_GuideBlocking)
                    {
                        // Blocking mode needs the control's camera to turn the corner transforms
                        // into screen points, so without a control no arrow is attached.
                        if (m_SigninUIControl != null)
                        {
                            Vector3 tl = Vector3.zero, br = Vector3.zero;
                            tl = m_SigninUIControl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
                            br = m_SigninUIControl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);

                            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrow.GuideArrowDir.B2T, tl, br);
                        }
                    }
                    else
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrow.GuideArrowDir.B2T);
                    }
                }
            }
        }
    }

    private void HideNewGuideArrow()
    {
        // Same conditions as ShowNewGuideArrow, except this item's state is not checked before
        // detaching.
        if (NewGuideData.m_GuideQuestState < (uint)NewGuideQuestState.AcceptQuest)
        {
            if (NeedShowGuide())
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }
    }

    private bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGetWelfare;
    }
}
