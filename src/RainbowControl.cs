/*
 * Drives a settings window for rhythm play. On opening, it hides configured objects and the
 * children of others. It then syncs four checkboxes with PlayerSetting and shows or hides two of
 * them by function switches. Private toggle handlers flip a stored PlayerSetting flag and pass it
 * to a setter, which also applies it to the current scene or room. PlayerSetting is the shared
 * state: it is read on show and written by the toggles.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Network.SystemSetting;

public class RainbowControl : UIWnd
{
    public override void OnShowWnd( WndData wndData )
    {
        //隐藏元素
        foreach (GameObject selfHide in m_SelfNeedHide)
        {
            if (selfHide != null)
                selfHide.SetActive(false);
        }
        //隐藏子元素
        foreach (GameObject childParent in m_ChildNeedHide)
        {
            // Only the children are deactivated; each parent object itself stays active.
            foreach (Transform child in childParent.transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        //显示状态
        m_FixCameraRadio.CheckedInstantly = PlayerSetting.FixedCamera;
        m_EmptySceneRadio.CheckedInstantly = PlayerSetting.EmptyScene;
        // The pet checkbox shows only for the All package with the pet switch on; otherwise it is
        // hidden and forced unchecked.
        if (CommonValue.s_PackageType == Package_Type.All && SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem))
        {
            m_PetEmotionRadio.gameObject.SetActive(true);
            m_PetEmotionRadio.CheckedInstantly = PlayerSetting.HidePetEmotion;
        }
        else
        {
            m_PetEmotionRadio.gameObject.SetActive(false);
            m_PetEmotionRadio.CheckedInstantly = false;
        }

        // When the cloth effect switch is off, the checkbox is hidden and cloth effects are forced
        // on, ignoring the stored HideEffect value.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.ClothEffect))
        {
            m_EffectRadio.gameObject.SetActive(true);
            m_EffectRadio.CheckedInstantly = PlayerSetting.HideEffect;
            RoomData.ShowClothEffect(!PlayerSetting.HideEffect);
        }
        else
        {
            m_EffectRadio.gameObject.SetActive(false);
            RoomData.ShowClothEffect(true);
        }

        // Base handling runs after the checkbox states are set.
        base.OnShowWnd(wndData);
    }


    #region 选项

    private void OnHidePetEmotion() 
    {
        HidePetEmotion(!PlayerSetting.HidePetEmotion);
    }

    private void OnFixCamera()
    {
        SetFixCamera(!PlayerSetting.FixedCamera);
    }

    private void OnEmptyScene()
    {
        SetEmptyScene(!PlayerSetting.EmptyScene);
    }



    private void HidePetEmotion(bool hideEmotion)
    {
        // With the pet switch off the toggle is ignored and the setting keeps its value.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem))
        {
            PlayerSetting.HidePetEmotion = hideEmotion;
        }
    }

    private void OnCloseEffect()
    {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.ClothEffect))
        {
            PlayerSetting.HideEffect = !PlayerSetting.HideEffect;
            RoomData.ShowClothEffect(!PlayerSetting.HideEffect);
        }
    }

    private void SetFixCamera(bool fixCamera)
    {
        PlayerSetting.FixedCamera = fixCamera;
        // The setting is stored even with no current scene; only the camera call is skipped then.
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.CameraFixed( fixCamera );
        }
    }

    private void SetEmptyScene(bool emptyScene)
    {
        PlayerSetting.EmptyScene = emptyScene;
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.EmptyScene( emptyScene );
        }
    }

    #endregion

    #region Variable
    [SerializeField]
    private GameObject[] m_SelfNeedHide;
    [SerializeField]
    private GameObject[] m_ChildNeedHide;

    [SerializeField]
    private UICheckboxExtern m_FixCameraRadio;
    [SerializeField]
    private UICheckboxExtern m_EmptySceneRadio;
    [SerializeField]
    private UICheckboxExtern m_PetEmotionRadio;
    [SerializeField]
    private UICheckboxExtern m_EffectRadio;
    #endregion
}
