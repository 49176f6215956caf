using LoveDance.Client.Data.Tips;
using UnityEngine;

/// <summary>
/// The screen over everything while a match's stage loads, with a loading hint. It lives in the
/// UIExtra view.
/// </summary>
public class Loading_StageCtrl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Screen;
    [SerializeField]
    private UILabel m_LabelTips;

    private static Loading_StageCtrl s_Instance = null;

    private void Awake()
    {
        s_Instance = this;
        m_Screen.SetActive(false);
    }

    private void OnDestroy()
    {
        if (s_Instance == this)
        {
            s_Instance = null;
        }
    }

    public static void ShowStageLoading(bool bShow)
    {
        if (s_Instance == null)
        {
            return;
        }
        if (bShow)
        {
            s_Instance.m_LabelTips.text = LoadingTipsMgr.GetRandomTip();
        }
        s_Instance.m_Screen.SetActive(bShow);
    }
}
