/********************************
 * 描述：下载资源控制器
 * 时间：20160114
 * 
 * ******************************/

using UnityEngine;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common;

public class UIDownload_Ctrl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_DownLoadButton;

    [SerializeField]
    private UILabel m_DownLoadLabel;

    /// <summary>
    /// Each time the panel is turned on, the choice between button and label is made again.
    /// </summary>
    public void ShowDownload(bool isShow)
    {
        this.gameObject.SetActive(isShow);
        if (isShow)
        {
            InitDownloadData();
        }
    }

    void InitDownloadData()
    {
        // Exactly one of the two ends up active: the download button for the New package type, the
        // label for any other.
        m_DownLoadButton.gameObject.SetActive(false);
        m_DownLoadLabel.gameObject.SetActive(false);

        if (CommonValue.s_PackageType == Package_Type.New)
        {
            m_DownLoadButton.gameObject.SetActive(true);
        }
        else
        {
            m_DownLoadLabel.gameObject.SetActive(true);
        }
    }

    void OnClickDownloadBtn()
    {
        // The first format argument is left empty and the second is the package size; choosing Yes
        // opens the package download.
        string content = SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, GlobalValue.PackageSize });
        TipsBoxMgr.ShowYesNoTipsBox(content, OnClickYesCallBk, null);
    }

    void OnClickYesCallBk()
    {
        GlobalFunc.ShowDownloadPackage();
    }
}
