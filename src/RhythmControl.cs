/*
 * Rhythm-scene settings window. When shown, it hides the configured objects and loads the
 * checkboxes from PlayerSetting, gating the pet-emotion and cloth-effect options on function
 * switches. The handlers flip a PlayerSetting value and apply it at once to the current scene or
 * room.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Network.SystemSetting;

public class RhythmControl : UIWnd {
	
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

	public override void OnShowWnd(WndData wndData)
	{
		foreach (GameObject go in m_SelfNeedHide)
		{
			if (go != null)
			{
				go.SetActive(false);
			}
		}

		// Only the direct children of each listed object are deactivated; the listed objects
		// themselves are left as they are.
		foreach (GameObject go in m_ChildNeedHide)
		{
			foreach (Transform t in go.transform)
			{
				if (t != null)
				{
					t.gameObject.SetActive(false);
				}
			}
		}
		
		// The checkboxes are reloaded from the saved PlayerSetting values every time the window is
		// shown.
		m_FixCameraRadio.CheckedInstantly = PlayerSetting.FixedCamera;
		m_EmptySceneRadio.CheckedInstantly = PlayerSetting.EmptyScene;
        // The pet-emotion option appears only for the full package with the pet system on;
        // otherwise it is hidden and shown unchecked.
        if (CommonValue.s_PackageType == Package_Type.All 
            && SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem))
        {
            m_PetEmotionRadio.gameObject.SetActive(true);
            m_PetEmotionRadio.CheckedInstantly = PlayerSetting.HidePetEmotion;
        }
        else
        {
            m_PetEmotionRadio.gameObject.SetActive(false);
            m_PetEmotionRadio.CheckedInstantly = false;
        }

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.ClothEffect))
        {
            m_EffectRadio.gameObject.SetActive(true);
            m_EffectRadio.CheckedInstantly = PlayerSetting.HideEffect;

            // Room cloth effects follow the saved setting while the switch is on and are shown
            // regardless when it is off.
            RoomData.ShowClothEffect(!PlayerSetting.HideEffect);
        }
        else
        {
            m_EffectRadio.gameObject.SetActive(false);
            RoomData.ShowClothEffect(true);
        }
		
		base.OnShowWnd(wndData);
	}

    private void OnHidePetEmotion()
    {
        HidePetEmotion(! PlayerSetting.HidePetEmotion);
    }

	private void OnFixCamera()
	{
		SetFixCamera(!PlayerSetting.FixedCamera);
	}
	
	private void OnEmptyScene()
	{
		SetEmptyScene(!PlayerSetting.EmptyScene);
	}

    /// <summary>
    /// The flipped value is stored only while the pet system switch is on; otherwise the toggle
    /// changes nothing.
    /// </summary>
    private void HidePetEmotion(bool hideEmotion)
    {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem))
        {
            PlayerSetting.HidePetEmotion = hideEmotion;
        }
    }

    private void OnCloseEffect()
    {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.ClothEffect))
        {
            PlayerSetting.HideEffect = ! PlayerSetting.HideEffect;
            RoomData.ShowClothEffect(!PlayerSetting.HideEffect);
        }
    }

	/// <summary>
	/// The setting is saved even with no current scene; it is applied only when
	/// CSceneBehaviour.Current exists.
	/// </summary>
	private void SetFixCamera(bool fixCamera)
	{
		PlayerSetting.FixedCamera = fixCamera;
		if (CSceneBehaviour.Current != null)
		{
			CSceneBehaviour.Current.CameraFixed (fixCamera);
		}
	}
	
	private void SetEmptyScene(bool emptyScene)
	{
		PlayerSetting.EmptyScene = emptyScene;
		if (CSceneBehaviour.Current != null)
		{
			CSceneBehaviour.Current.EmptyScene (emptyScene);
		}
	}
}
