using System.Collections;
using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using UnityEngine;

/// <summary>
/// The photo upload (UIFlag.UI_PhotoUpload, from the personal board): the device takes a photo (the
/// platform's captureTexture writes it into the image folder), which is uploaded to the photo server as the
/// role's photo and its small copy, kept as the local copy and shown on the board.
/// </summary>
public class PhotoUploadUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_LabelProgress;
    [SerializeField]
    private UIImageButton m_BtnChoose;

    private uint m_nRoleID;

    public override void OnShowWnd(WndData wndData)
    {
        m_nRoleID = CommonLogicData.MainPlayer != null ? CommonLogicData.MainPlayer.RoleAttr.RoleID : 0;
        m_LabelProgress.text = string.Empty;
        m_BtnChoose.isEnabled = true;
        base.OnShowWnd(wndData);
    }

    private string PhotoPath(PhotoType photoType)
    {
        return CommonValue.ImageDir + m_nRoleID + "_" + (byte)photoType + ".lwp";
    }

    private void OnClickChooseBtn()
    {
        PCommonLogic.CaptureTexture(CaptureTextureResult, (byte)PhotoType.Big, m_nRoleID, PhotoPath(PhotoType.Big));
    }

    /// <summary>
    /// The platform's answer: the file it wrote, empty where no photo was taken.
    /// </summary>
    private void CaptureTextureResult(string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("PhotoUpload_NoPhoto"), null);
            return;
        }
        m_BtnChoose.isEnabled = false;
        StopAllCoroutines();
        StartCoroutine(Upload(File.ReadAllBytes(path)));
    }

    private IEnumerator Upload(byte[] photo)
    {
        string md5 = XQMD5.GetByteMd5String(photo);
        foreach (PhotoType photoType in new PhotoType[] { PhotoType.Small, PhotoType.Big })
        {
            PhotoLoader loader = new PhotoLoader();
            IEnumerator itor = loader.UplaodPhoto(m_nRoleID, photoType, md5, photo, ServerSetting.DownloadIP, ServerSetting.DownloadPort, ThirdData.m_ServerId);
            while (itor.MoveNext())
            {
                m_LabelProgress.text = (int)loader.m_Progress + "%";
                yield return null;
            }
            if (loader.m_Progress < 100f)
            {
                m_LabelProgress.text = string.Empty;
                m_BtnChoose.isEnabled = true;
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(loader.ErrorMsgUpload), null);
                yield break;
            }
            loader.SaveAsLocalTexture(photo, m_nRoleID, photoType);
        }
        m_LabelProgress.text = "100%";
        m_BtnChoose.isEnabled = true;
        PCommonLogic.SendUploadPhotoMessage();
        Messenger<uint>.Broadcast("PHOTOIPLOAD_SHOW_PHOTO", m_nRoleID);
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("PhotoUpload_Suc"), null);
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
}
