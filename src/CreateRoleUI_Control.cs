using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Login;
using UnityEngine;

/// <summary>
/// The role-creation window (UIFlag.UI_CreateRole), opened when the account has no role yet: a name
/// and a sex. Its answer GameMsg_S2C_CreateRoleSuc takes the new role into the world (MainLogic);
/// a failure shows its tips and the window stays.
/// </summary>
public class CreateRoleUI_Control : UIWnd
{
    [SerializeField] UIInput            m_InputRoleName     = null;
    [SerializeField] UICheckboxExtern   m_MaleCheck         = null;
    [SerializeField] UICheckboxExtern   m_FemaleCheck       = null;

    private Sex_Type m_Sex = Sex_Type.Female;

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoleFail, OnCreateRoleFail);
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_InputRoleName.text = string.Empty;
        SetSex(Sex_Type.Female);

        base.OnShowWnd(wndData);
    }

    private void OnMaleBtnClick()
    {
        SetSex(Sex_Type.Male);
    }

    private void OnFemaleBtnClick()
    {
        SetSex(Sex_Type.Female);
    }

    private void SetSex(Sex_Type sex)
    {
        m_Sex = sex;
        m_MaleCheck.CheckedInstantly = sex == Sex_Type.Male;
        m_FemaleCheck.CheckedInstantly = sex == Sex_Type.Female;
    }

    private void OnCreateBtnClick()
    {
        string strName = m_InputRoleName.text.Trim();
        if (strName.Length == 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CreateRole_EmptyNick"), null);
            return;
        }

        // The first entry of a new role shows the first-time screens only.
        MainLogic.UnCreateRoleFlag = true;
        NetworkMgr.SendMsg(new GameMsg_C2S_CreateRole
        {
            m_strRoleName = strName,
            m_nSex = (byte)m_Sex
        });
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_CreateRoleSuc, GameMsgType.MSG_S2C_CreateRoleFail);
    }

    private void OnCreateRoleFail(GameMsgBase msg)
    {
        GameMsg_S2C_CreateRoleFail failMsg = (GameMsg_S2C_CreateRoleFail)msg;
        MainLogic.UnCreateRoleFlag = false;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(failMsg.m_strError), null);
    }
}
