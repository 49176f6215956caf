/*
 * Tabbed management panel in which each checkbox button in a draggable grid shows one of eight
 * content sub-panels. InitManage rebuilds the panel list, enables each button according to the
 * player's authority, and selects the first tab. Each OnClick handler takes the checkbox state
 * and, when it is true, hides every content panel before activating and initialising its own, so
 * only one panel is visible at a time. The public Update methods are refresh hooks: they
 * reinitialise a sub-panel only while it is already active, so hidden panels are rebuilt when
 * their tab is next chosen.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Logic.Tips;

public class MyDanceGroupUI_Manage : MonoBehaviour 
{

    [SerializeField]
    private UISimpleGrid m_BtnGrid;

    [SerializeField]
    private UIDraggablePanel m_BtnDragPanel;

    [SerializeField]
    private UICheckboxExtern[] m_BtnGroup;

    [SerializeField]
    private Color32 m_BtnColor;

    [SerializeField]
    private UIImageButton m_BtnChangeLogo;
	
    [SerializeField]
    private MyDanceGroupUI_Manage_MyAuthority m_MyAuth;

	[SerializeField]
    private MyDanceGroupUI_Manage_Briefing m_Briefing;

	[SerializeField]
    private MyDanceGroupUI_Manage_ChangeInfo m_ChangeInfo;

	[SerializeField]
    private MyDanceGroupUI_Manage_MemberControl m_MemberControl;

	[SerializeField]
    private MyDanceGroupUI_Manage_Application m_Application;

	[SerializeField]
    private MyDanceGroupUI_Manage_ChangeLeader m_ChangeLeader;

	[SerializeField]
    private MyDanceGroupUI_Manage_Dismiss m_Dismiss;

	[SerializeField]
    private MyDanceGroupUI_Record m_Record;

    // Member
	private List<GameObject> m_ContentGroup = new List<GameObject>();

    // Method

    //初始化功能按钮
    public void InitManage()
    {
        // Must run before the first tab is triggered below, because HideAllContent walks
        // m_ContentGroup; before InitManage the list is empty and hiding does nothing.
        SetContentGroup();

        for (int i = 0, iMax = m_BtnGroup.Length; i < iMax; i++)
        {
            UICheckboxExtern _Checkbox = m_BtnGroup[i];

            if (_Checkbox != null)
            {
                m_BtnGrid.AddItemToGrid(_Checkbox.gameObject);

                //Grid重新布局将button大小变为原来的1/4 
                _Checkbox.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

                // Buttons with no MyDanceGroupUI_Manage_MyAuthType, with Auth_Unknown, or without
                // a UIImageButton are left in whatever enabled state and colour they already had.
                MyDanceGroupUI_Manage_MyAuthType _AuthType = _Checkbox.gameObject.GetComponent<MyDanceGroupUI_Manage_MyAuthType>();
                UIImageButton _ImageBtn = _Checkbox.gameObject.GetComponent<UIImageButton>();

                //判断权限
                if (_AuthType != null && _AuthType.AuthType != AuthorityType.Auth_Unknown && _ImageBtn != null)
                {
                    _ImageBtn.isEnabled = MyDanceGroupData.HasPower(_AuthType.AuthType);

                    UILabel _label = _ImageBtn.GetComponentInChildren<UILabel>();
                    if (_label != null)
                    {
                        if (!_ImageBtn.isEnabled)
                        {
                            _label.color = Color.white;
                        }
                        else
                        {
                            _label.color = m_BtnColor;
                        }
                    }
                }
            }
            else
            {
                Debug.LogError("MyDanceGroupUI_Manage InitManage failed.UICheckboxExtern can not be null.");
            }
        }

        // Scrolls the draggable list back to its start after the grid has been refilled.
        m_BtnDragPanel.ResetPosition();

        //刷新显示第一个按钮对应的界面
        if (m_BtnGroup.Length > 0 && m_BtnGroup[0] != null)
        {
            // If the first tab is already checked, its handler is invoked by name through
            // SendMessage with true, so its content is refreshed anyway; DontRequireReceiver means
            // a missing method raises no error. Otherwise the tab is checked through
            // CheckedInstantly.
            if (m_BtnGroup[0].isChecked)
            {
                m_BtnGroup[0].eventReceiver.SendMessage(m_BtnGroup[0].functionName, true, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                m_BtnGroup[0].CheckedInstantly = true;
            }
        }
    }

    public void UpdateDismissTime()
    {
        // Refresh hooks like this one do nothing while their sub-panel is hidden, because opening
        // the tab calls the same Init method.
        if (m_Dismiss.gameObject.activeSelf)
        {
            m_Dismiss.InitDismiss();
        }
    }

    public void UpdateChangeInfo()
    {
        if (m_ChangeInfo.gameObject.activeSelf)
        {
            m_ChangeInfo.InitChangeInfo();
        }
    }

    public void UpdateBrief()
    {
        if (m_Briefing.gameObject.activeSelf)
        {
            m_Briefing.InitBriefing();
        }
    }

    /// <summary>
    /// isSelf re-evaluates every tab's authority, for example after the player's own position
    /// changes. The member list itself is refreshed only when its panel is open.
    /// </summary>
    public void UpdateMemberList(bool isSelf)
    {
        if (m_MemberControl.gameObject.activeSelf)
        {
            m_MemberControl.InitMemberControl();
        }

        if (isSelf)
        {
            for (int i = 0, iMax = m_BtnGroup.Length; i < iMax; i++)
            {
                UICheckboxExtern _Checkbox = m_BtnGroup[i];

                if (_Checkbox != null)
                {
                    MyDanceGroupUI_Manage_MyAuthType _AuthType = _Checkbox.gameObject.GetComponent<MyDanceGroupUI_Manage_MyAuthType>();
                    UIImageButton _ImageBtn = _Checkbox.gameObject.GetComponent<UIImageButton>();

                    //判断权限
                    if (_AuthType != null && _AuthType.AuthType != AuthorityType.Auth_Unknown && _ImageBtn != null)
                    {
                        _ImageBtn.isEnabled = MyDanceGroupData.HasPower(_AuthType.AuthType);

                        UILabel _label = _ImageBtn.GetComponentInChildren<UILabel>();
                        if (_label != null)
                        {
                            if (!_ImageBtn.isEnabled)
                            {
                                // If the player loses power over the tab currently selected,
                                // selection jumps to the first tab so that no disabled tab stays
                                // open.
                                if (_Checkbox.isChecked)
                                {
                                    m_BtnGroup[0].CheckedInstantly = true;
                                }

                                _label.color = Color.white;
                            }
                            else
                            {
                                _label.color = m_BtnColor;
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("MyDanceGroupUI_Manage UpdateMemberList failed.UICheckboxExtern can not be null.");
                }
            }

            m_BtnDragPanel.ResetPosition();
        }
    }

    public void UpdateApplyList()
    {
        if (m_Application.gameObject.activeSelf)
        {
            m_Application.InitApplication();
        }
    }

    public void UpdateRecordList(bool bAdd = false, DanceGroupRecordInfo info = null)
    {
        // Requires both the record panel and this whole panel to be active. bAdd and info are
        // passed straight to InitRecord.
        if (m_Record.gameObject.activeSelf && gameObject.activeSelf)
        {
            m_Record.InitRecord(bAdd, info);            
        }
    }

    private void SetContentGroup()
    {
        // Clearing first keeps repeated InitManage calls from adding duplicate entries.
        m_ContentGroup.Clear();

        m_ContentGroup.Add(m_MyAuth.gameObject);
        m_ContentGroup.Add(m_Briefing.gameObject);
        m_ContentGroup.Add(m_ChangeInfo.gameObject);

        m_ContentGroup.Add(m_MemberControl.gameObject);
        m_ContentGroup.Add(m_Application.gameObject);
        m_ContentGroup.Add(m_ChangeLeader.gameObject);
        m_ContentGroup.Add(m_Dismiss.gameObject);

        m_ContentGroup.Add(m_Record.gameObject);
    }

    private void HideAllContent()
    {
        // A null entry is logged and skipped, so the remaining panels are still hidden.
        for (int i = 0, iMax = m_ContentGroup.Count; i < iMax; i++)
        {
            GameObject _TempObj = m_ContentGroup[i];
            if (_TempObj != null)
            {
                _TempObj.SetActive(false);
            }
            else
            {
                Debug.LogError("MyDanceGroupUI_Manage HideAllContent failed.GameObject can not be null.");
            }
        }
    }

    // 我的权限    
    private void OnClickMyAuthBtn(bool active)
    {
        // Handlers ignore deselection (active false), except the change-info handler, which
        // unloads its effect.
        if (active)
        {
            HideAllContent();

            m_MyAuth.gameObject.SetActive(true);
            m_MyAuth.InitMyAuthority();
        }
    }

    // 舞团介绍
    private void OnClickBriefingBtn(bool active)
    {
        if (active)
        {
            HideAllContent();

            m_Briefing.gameObject.SetActive(true);
            m_Briefing.InitBriefing();
        }
    }

    // 更改信息
    private void OnClickChangeInfoBtn(bool active)
    {
        // Deselecting this tab also unloads m_ChangeInfo's effect; other tabs leave their panels'
        // state alone when deselected.
        if (active)
        {
            HideAllContent();

            m_ChangeInfo.gameObject.SetActive(true);
            m_ChangeInfo.InitChangeInfo();
        }
        else
        {
            //卸载特效
            m_ChangeInfo.UnloadEffect();
        }
    }    

    // 成员管理
    private void OnClickMemberConBtn(bool active)
    {
        if (active)
        {
            HideAllContent();

            m_MemberControl.gameObject.SetActive(true);
            m_MemberControl.InitMemberControl();
        }        
    }

    // 入团申请
    private void OnClickApplicationBtn(bool active)
    {
        if (active)
        {
            HideAllContent();

            m_Application.gameObject.SetActive(true);
            m_Application.InitApplication();  
        }
    }

    // 转让团长
    private void OnClickChangeLeaderBtn(bool active)
    {
        if (active)
        {
            HideAllContent();

            m_ChangeLeader.gameObject.SetActive(true);
            m_ChangeLeader.InitChangeLeader();  
        }        
    }

    // 解散舞团
    private void OnClickDismissBtn(bool active)
    {
        if (active)
        {
            HideAllContent();//注：该方法会重置m_Dismiss的倒计时状态

            m_Dismiss.gameObject.SetActive(true);
            m_Dismiss.InitDismiss();  
        }        
    }

    // 舞团日志
    private void OnClickRecordBtn(bool active)
    {
        if (active)
        {
            HideAllContent();

            m_Record.gameObject.SetActive(true);
            // Unlike the other tabs, this one calls GetRecord; later updates arrive through
            // UpdateRecordList, which calls InitRecord.
            m_Record.GetRecord();
        }
    }

    /// <summary>
    /// Forwards to m_ChangeInfo so that the effect can be unloaded even when the change-info tab
    /// was never deselected.
    /// </summary>
    public void UnloadEffect()
    {
        m_ChangeInfo.UnloadEffect();
    }

    /// <summary>
    /// Forwards the error code to m_ChangeInfo; a call without an argument passes 0.
    /// </summary>
    public void ChangeLogoBtnState( ushort nErrorCode = 0 )
    {
        m_ChangeInfo.ChangeLogoBtnState( nErrorCode);
    }
}
