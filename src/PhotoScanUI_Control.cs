/*
 * Shows one role's big photo. On show, the role id is taken from the window data and a coroutine
 * starts that downloads the photo, loads it from the local store and swaps between the loading,
 * photo and no-photo objects. m_bLoaded records whether a local texture is held, so hiding or
 * showing again releases it exactly once.
 */
using System.Collections;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Loader;
using UnityEngine;

/// <summary>
/// A role's photo at full size (UIFlag.UI_PhotoScan, opened with the role's id from its info card): the big
/// photo is downloaded from the photo server and shown, the placeholder where the role has none.
/// </summary>
public class PhotoScanUI_Control : UIWnd
{
    [SerializeField]
    private UITexture m_TexturePhoto;
    [SerializeField]
    private GameObject m_GoNoPhoto;
    [SerializeField]
    private GameObject m_GoLoading;

    private uint m_nRoleID;
    private bool m_bLoaded;

    public override void OnShowWnd(WndData wndData)
    {
        // The old photo is released before m_nRoleID is replaced, because the release is keyed by
        // the old role id.
        ReleasePhoto();
        // Window data that is missing or is not a uint gives role id 0.
        m_nRoleID = (wndData != null && wndData.ExData is uint) ? (uint)wndData.ExData : 0;
        // Stops an earlier download so it cannot finish into this showing.
        StopAllCoroutines();
        StartCoroutine(ShowPhoto());
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        StopAllCoroutines();
        ReleasePhoto();
        base.OnHideWnd();
    }

    private IEnumerator ShowPhoto()
    {
        m_TexturePhoto.gameObject.SetActive(false);
        m_GoNoPhoto.SetActive(false);
        m_GoLoading.SetActive(true);

        // The hash of any big photo already stored for the role goes to DownloadPhoto with the
        // request.
        string strMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + m_nRoleID + "_" + (byte)PhotoType.Big + ".lwp");
        IEnumerator itor = new PhotoLoader().DownloadPhoto(m_nRoleID, PhotoType.Big, strMd5, ServerSetting.DownloadIP, ServerSetting.DownloadPort, ThirdData.m_ServerId);
        while (itor.MoveNext())
        {
            yield return null;
        }
        PhotoInfo info = null;
        // Whatever the download did, only a texture found locally is shown; otherwise the
        // placeholder appears.
        if (PhotoLoader.JudgeHasTextureLocal(m_nRoleID, PhotoType.Big))
        {
            itor = PhotoLoader.LoadTextureLocal(m_nRoleID, PhotoType.Big);
            while (itor.MoveNext())
            {
                yield return null;
            }
            info = PhotoLoader.GetLocalTexture(m_nRoleID, PhotoType.Big);
        }
        m_bLoaded = info != null;
        if (info != null)
        {
            m_TexturePhoto.mainTexture = info.m_Texture;
        }
        m_TexturePhoto.gameObject.SetActive(info != null);
        m_GoNoPhoto.SetActive(info == null);
        m_GoLoading.SetActive(false);
    }

    private void ReleasePhoto()
    {
        if (m_bLoaded)
        {
            PhotoLoader.ReleaseLocalTexture(m_nRoleID, PhotoType.Big);
            m_bLoaded = false;
        }
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
}
