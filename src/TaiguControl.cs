/*
 * Settings panel that, when shown, hides its configured objects, syncs checkboxes from
 * PlayerSetting, and offers the pet-emotion and cloth-effect options only when their function
 * switches are on. The parameterless On* methods flip a stored setting. Set* methods then push the
 * new value to the current scene, or the cloth-effect handler pushes it to RoomData.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Network.SystemSetting;


public class TaiguControl : UIWnd
{
	[SerializeField]
	UnityEngine.GameObject[]	m_SelfNeedHide;
	[SerializeField]
	UnityEngine.GameObject[]	m_ChildNeedHide;
	[SerializeField]
	UICheckboxExtern			m_FixCameraRadio;
	[SerializeField]
	UICheckboxExtern			m_EmptySceneRadio;
	[SerializeField]
	UICheckboxExtern           m_PetEmotionRadio;
	[SerializeField]
	UICheckboxExtern			m_EffectRadio;
	
	public override void OnShowWnd(WndData wndData)
	{
		base.OnShowWnd(wndData);
		
		foreach(UnityEngine.GameObject go in m_SelfNeedHide)
		{
			go.SetActive(false);
		}
		
		// Only the children of each listed object are hidden; the listed object itself keeps its
		// active state.
		foreach(UnityEngine.GameObject go in m_ChildNeedHide)
		{
			foreach(Transform tf in go.transform)
			{
				tf.gameObject.SetActive(false);
			}
		}
		
		m_FixCameraRadio.CheckedInstantly = PlayerSetting.FixedCamera;
		m_EmptySceneRadio.CheckedInstantly = PlayerSetting.EmptyScene;
        // The pet option needs both the full package and the pet switch; otherwise it is hidden
        // and forced unchecked.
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
        if(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.ClothEffect))
        {
            m_EffectRadio.gameObject.SetActive(true);
            m_EffectRadio.CheckedInstantly = PlayerSetting.HideEffect;
            // Room cloth effects are re-applied from the stored setting every time the panel is
            // shown.
            RoomData.ShowClothEffect(!PlayerSetting.HideEffect);
        }
		else
		{
			m_EffectRadio.gameObject.SetActive(false);
		    // With the switch off, cloth effects are forced visible whatever HideEffect holds.
		    RoomData.ShowClothEffect(true);
		}
	}
	
    void OnHidePetEmotion()
    {
        // HidePetEmotion ignores this flip while the pet switch is off, so the stored value stays
        // unchanged.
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
	        // Flip first, then apply the negation: HideEffect becoming true calls
	        // ShowClothEffect(false).
	        PlayerSetting.HideEffect = !PlayerSetting.HideEffect;
	        RoomData.ShowClothEffect(!PlayerSetting.HideEffect);
	    }
	}
	
	void SetFixCamera(bool fixCamera)
	{
		// The value is stored even with no current scene; only the scene update is skipped.
		PlayerSetting.FixedCamera = fixCamera;
		
		if( CSceneBehaviour.Current != null )
		{
			CSceneBehaviour.Current.CameraFixed( fixCamera );
		}
	}
	
	void SetEmptyScene(bool emptyScene)
	{
		PlayerSetting.EmptyScene = emptyScene;
		
		if( CSceneBehaviour.Current != null )
		{
			CSceneBehaviour.Current.EmptyScene( emptyScene );
		}
	}
}
