/*
 * Runs the handbook window. On show it hides both sub-panels and reads an optional HandbookUIParam
 * from the window data to pick the highlighted section and the window to return to. It hides the
 * section buttons when the handbook function is switched off and loads background textures one
 * after another in a coroutine. Hiding stops that coroutine and releases the textures; closing
 * reopens the window recorded in the parameter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Network.SystemSetting;

/// <summary>
/// Optional data for opening the window: the section to highlight, plus the UI and parameter to
/// show again on close.
/// </summary>
public class HandbookUIParam
{
	public HandbookUIType mShowUIType;
	public UIFlag mFromUIFlag;
	public object mParam;
}

public class HandbookUI_Ctrl : UIWnd {
	[SerializeField] private HandbookUI_ClothCtrl mClothCtrl;
	[SerializeField] private HandbookUI_ClothEffectCtrl mClothEffectCtrl;
    [SerializeField]
    private Glob_HelpCtrl mHelpUI;
    [SerializeField]
    private HandbookUI_FullShowPlayer mFullShow;

	[SerializeField] private GameObject m_BtnCloth;
	[SerializeField] private GameObject m_BtnClothEffect;

	[SerializeField] private List<DynamicTexture> m_DynamicTextureList;



	[SerializeField] private GameObject m_ClothEffectSelect;

	HandbookUIType mShowUIType;



	HandbookUIParam mUIParam;

    public void ShowHelp(string content)
    {
        mHelpUI.SetHelp(null, content);
        mHelpUI.Show();
    }

	public override void OnShowWnd (WndData wndData)
	{
		m_BtnCloth.SetActive (true);
		m_BtnClothEffect.SetActive (true);

        mFullShow.Init();

		mClothCtrl.Show (false);
		mClothEffectCtrl.Show (false);

		mShowUIType = HandbookUIType.Cloth;

		mUIParam = null;
		// Without a HandbookUIParam the cloth section is the default and closing reopens nothing.
		if (wndData != null && wndData.ExData != null) {
			mUIParam = wndData.ExData as HandbookUIParam;
			if (mUIParam != null) {
				mShowUIType = mUIParam.mShowUIType;
			}
		}

		ShowClothEffectLight ();
		if (!SystemManager.SysMgr.GetFunctionState (FunctionSwitch.Handbook)) {
			m_BtnCloth.SetActive (false);
			m_BtnClothEffect.SetActive (false);
		}

		// Started by name so OnHideWnd can stop it by the same string.
		StartCoroutine ("StartLoadBgTexture");

		base.OnShowWnd (wndData);
	}

	public override void OnHideWnd ()
	{
		mClothCtrl.Show (false);
		mClothEffectCtrl.Hide ();

		StopCoroutine ("StartLoadBgTexture");

		ReleaseLoadBgTexture ();

		base.OnHideWnd();
	}

	public void BackToMainUI()
	{
		mClothCtrl.Show (false);
		mClothEffectCtrl.Show (false);

		ShowClothEffectLight ();
	}

	void ShowClothEffectLight()
	{
		bool bShow = false;
		if (mShowUIType == HandbookUIType.ClothEffect) {
			bShow = true;
		}

		m_ClothEffectSelect.SetActive (bShow);
	}

	IEnumerator StartLoadBgTexture()
	{
		if (m_DynamicTextureList != null) {
			for (int i = 0; i < m_DynamicTextureList.Count; ++i) {
				m_DynamicTextureList[i].Init();
			}

			for (int i = 0; i < m_DynamicTextureList.Count; ++i) {
				// Each load is stepped inside this coroutine, so textures load strictly in list
				// order.
				var ie = m_DynamicTextureList[i].LoadTexture();
				while(ie.MoveNext()) yield return null;
			}
		}
	}

	void ReleaseLoadBgTexture()
	{
		// Release runs for every entry, including those whose load was stopped before it finished.
		for (int i = 0; i < m_DynamicTextureList.Count; ++i) {
			m_DynamicTextureList[i].Release();
		}
	}

	void OnShowCloth()
	{
		m_ClothEffectSelect.SetActive (false);
		mClothCtrl.Show (true);
	}

	void OnShowClothEffect()
	{
		m_ClothEffectSelect.SetActive (false);
		mClothEffectCtrl.Show (true);
	}

	void OnClickCloseBtn()
	{
		UIMgr.HideUI (UIID);

		// The earlier UI is reopened only when a scene is current and parameters were given.
		if (CSceneBehaviour.Current != null && mUIParam != null) {
			UIMgr.ShowUISync(mUIParam.mFromUIFlag, mUIParam.mParam);
		}

		mUIParam = null;
	}

	[System.Serializable]
	class DynamicTexture
	{
		[SerializeField] private UITexture m_BgTexture;
		[SerializeField] private string m_TextureName;

		public void Init()
		{
			m_BgTexture.gameObject.SetActive (false);
		}

		public IEnumerator LoadTexture()
		{
			Texture tex = UIWndLoader.GetTexture (m_TextureName);
			// An already loaded texture is used directly; otherwise the load iterator runs to
			// completion first, and the object is shown only if a texture exists afterwards.
			if (tex == null) {
				IEnumerator itor = UIWndLoader.LoadTexture (m_TextureName);
				while(itor.MoveNext()) yield return null;
			}

			tex = UIWndLoader.GetTexture (m_TextureName);
			if (tex != null) {
				m_BgTexture.mainTexture = tex;
				m_BgTexture.gameObject.SetActive (true);
			}
		}

		public void Release()
		{
			m_BgTexture.mainTexture = null;
			UIWndLoader.ReleaseTexture (m_TextureName);
		}
	}
}
