/*
 * Settings window that mirrors PlayerSetting toggles. On show it hides the configured objects and
 * the children of others, then syncs each checkbox from the stored settings. The pet emotion and
 * cloth effect toggles appear only when their function switches are on. The parameterless handlers
 * flip the stored value rather than reading the checkbox. Camera and empty-scene changes are also
 * pushed to the current scene when one exists, and the effect toggle reapplies cloth effect
 * visibility through RoomData.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Network.SystemSetting;

public class TranditionalControl : UIWnd 
{
    [SerializeField]
    GameObject[] m_SelfNeedHide;

    [SerializeField]
    GameObject[] m_ChildNeedHide;
    [SerializeField]
    UICheckboxExtern m_FixCameraRadio;
    [SerializeField]
    UICheckboxExtern m_EmptySceneRadio;
    [SerializeField]
    UICheckboxExtern m_PetEmotionRadio;
    [SerializeField]
    UICheckboxExtern m_GuideRadio;
    [SerializeField]
    UICheckboxExtern m_EffectRadio;

    public override void OnShowWnd(WndData wndData)
    {
        base.OnShowWnd(wndData);
        // These objects themselves are deactivated each time the window opens.
        foreach (GameObject go in m_SelfNeedHide)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in m_ChildNeedHide)
        {
            // Only the direct children are deactivated; the parent objects stay active.
            foreach (Transform t in go.transform)
            {
                t.gameObject.SetActive(false);
            }
        }
        // FixedCamera
        m_FixCameraRadio.CheckedInstantly = PlayerSetting.FixedCamera;

        // EmptyScene
        m_EmptySceneRadio.CheckedInstantly = PlayerSetting.EmptyScene;

        // GuideRadio
        m_GuideRadio.CheckedInstantly = PlayerSetting.GuideRadio;

        // HidePetEmotionRadio
        if (CommonValue.s_PackageType == Package_Type.All && SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem))
        {
            // The pet emotion toggle appears only for the full package type with the pet system
            // switched on.
            m_PetEmotionRadio.gameObject.SetActive(true);
            m_PetEmotionRadio.CheckedInstantly = PlayerSetting.HidePetEmotion;
        }
        else
        {
            m_PetEmotionRadio.gameObject.SetActive(false);
            // While hidden, the checkbox is shown unchecked, but the stored HidePetEmotion setting
            // is left as it was.
            m_PetEmotionRadio.CheckedInstantly = false;
        }

        // HideEffectRadio
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.ClothEffect))
        {
            m_EffectRadio.gameObject.SetActive(true);
            m_EffectRadio.CheckedInstantly = PlayerSetting.HideEffect;

            // Reapplied on every open so the room's cloth effects match the stored setting.
            RoomData.ShowClothEffect(!PlayerSetting.HideEffect);
        }
        else
        {
            m_EffectRadio.gameObject.SetActive(false);
            // With the feature switched off, effects are forced visible whatever HideEffect holds.
            RoomData.ShowClothEffect(true);
        }
    }

    void OnHidePetEmotion()
    {
        // Inverts the stored value; HidePetEmotion ignores the request when the pet system is off.
        this.HidePetEmotion(!PlayerSetting.HidePetEmotion);
    }

    void OnFixCamera()
    {
        // CameraFixed
        this.SetFixCamera(!PlayerSetting.FixedCamera);
    }

    void OnEmptyScene()
    {
        this.SetEmptyScene(!PlayerSetting.EmptyScene);
    }

    void OnGuideRadio()
    {
        // Only the stored flag changes; nothing in the scene is updated here.
        PlayerSetting.GuideRadio = !PlayerSetting.GuideRadio;
    }

    void HidePetEmotion(bool hideEmotion)
    {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem))
        {
            PlayerSetting.HidePetEmotion = hideEmotion;
        }
    }

    void OnCloseEffect()
    {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.ClothEffect))

        {
            // The flag is inverted and applied to the room in the same step, so the stored and
            // shown states move together.
            PlayerSetting.HideEffect = !PlayerSetting.HideEffect;
            RoomData.ShowClothEffect(!PlayerSetting.HideEffect);
        }
    }

    void SetFixCamera(bool fixCamera)
    {
        PlayerSetting.FixedCamera = fixCamera;

        // With no active scene, only the stored setting changes.
        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.CameraFixed(fixCamera);
        }
    }

    void SetEmptyScene(bool emptyScene)
    {
        PlayerSetting.EmptyScene = emptyScene;

        if (CSceneBehaviour.Current != null)
        {
            CSceneBehaviour.Current.EmptyScene(emptyScene);
        }
    }
}
