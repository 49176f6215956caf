/*
 * Sets up the room's option panel each time it is shown: it hides the listed objects and every
 * child of the listed parents, then syncs the checkboxes from PlayerSetting. Toggle handlers flip
 * a stored setting. For the camera, empty scene and cloth effects they also apply it to the scene
 * or room at once. Pet emotion and cloth effect settings change only when their function switch is
 * on.
 */
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network.Room;

public class HeartBeatUI_Control : UIWnd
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
    CHeartBeatMatch m_Match;

    [SerializeField] private Camera m_MainCamera;

    [SerializeField]
    UICheckboxExtern m_EffectRadio;

	public override void OnShowWnd(WndData wndData)
    {
		base.OnShowWnd(wndData);

		foreach (GameObject go in m_SelfNeedHide)
		{
			go.SetActive(false);
		}

		foreach (GameObject go in m_ChildNeedHide)
		{
			// Only direct children are hidden, while the parent itself stays active.
			foreach (Transform trans in go.transform)
			{
				trans.gameObject.SetActive(false);
			}
		}

		m_FixCameraRadio.CheckedInstantly = PlayerSetting.FixedCamera;
		m_EmptySceneRadio.CheckedInstantly = PlayerSetting.EmptyScene;
        m_GuideRadio.CheckedInstantly = PlayerSetting.GuideRadio;


		// The pet option exists only in the full package with the pet system enabled. Otherwise it
		// is hidden and shown unchecked.
		if (CommonValue.s_PackageType == Package_Type.All &&
			SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem))
		{
			m_PetEmotionRadio.gameObject.SetActive(true);
			m_PetEmotionRadio.CheckedInstantly = PlayerSetting.HidePetEmotion;
		}
		else
		{
			m_PetEmotionRadio.gameObject.SetActive(false);
			m_PetEmotionRadio.CheckedInstantly = false;
		}

        //衣服特效
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.ClothEffect))
        {
            m_EffectRadio.gameObject.SetActive(true);
            m_EffectRadio.CheckedInstantly = PlayerSetting.HideEffect;
            RoomData.ShowClothEffect(!PlayerSetting.HideEffect);
        }
        else
        {
            // With the switch off, cloth effects are always shown whatever the saved setting.
            m_EffectRadio.gameObject.SetActive(false);
            RoomData.ShowClothEffect(true);
        }

    }

	void OnHidePetEmotion()
	{
		HidePetEmotion(!PlayerSetting.HidePetEmotion);
	}

	void OnFixCamera()
	{
		SetFixCamera(!PlayerSetting.FixedCamera);
	}

	void OnEmptyScene()
	{
		SetEmptyScene(!PlayerSetting.EmptyScene);
	}

    void OnGuideRadio()
	{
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
            PlayerSetting.HideEffect = !PlayerSetting.HideEffect;
            RoomData.ShowClothEffect(!PlayerSetting.HideEffect);
        }
    }

	void SetFixCamera(bool fixCamera)
	{
		// The setting is always saved, but the camera changes only when a scene exists and the
		// match is neither in its selection phase nor showing the winner, so those phases keep
		// their current camera.
		PlayerSetting.FixedCamera = fixCamera;

		if (CSceneBehaviour.Current != null && !m_Match.IsSelectTime && !m_Match.IsShowWinner)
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
