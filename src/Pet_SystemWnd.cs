using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using UnityEngine;

/// <summary>
/// The role's pets (UIFlag.UI_PetSystem): the list of its pets beside the chosen one's information, which
/// opens on the pet it carries.
/// </summary>
public class Pet_SystemWnd : UIWnd
{
    [SerializeField]
    private Pet_InfomationControl m_InfomationControl;

    public override void OnShowWnd(WndData wndData)
    {
        m_InfomationControl.InitMyPetInfo();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        m_InfomationControl.ClearInfomation();
        base.OnHideWnd();
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
        if (CSceneBehaviour.Current != null)
        {
            PetScene scene = CSceneBehaviour.Current.gameObject.GetComponent<PetScene>();
            if (scene != null)
            {
                scene.CloseUIWnd(UIID);
            }
        }
    }
}
