using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Network;
using UnityEngine;

/// <summary>
/// The loading mask that keeps the player from tapping while something loads or a reply is
/// awaited: it shows while ShowLoading(true) holds (also asked through LoadingMgr's SHOW_LOADING)
/// or while MsgWaitControl waits for a reply; HIDE_VIOLENTLY takes it down at once. It lives in the
/// UIExtra view.
/// </summary>
public class LoadingControl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Mask;

    private static LoadingControl s_Instance = null;
    private static bool s_bShowLoading = false;

    private void Awake()
    {
        s_Instance = this;
        Messenger<bool>.AddListener("SHOW_LOADING", ShowLoading);
        Messenger.AddListener("HIDE_VIOLENTLY", HideViolently);
        MsgWaitControl.WaitingChanged += OnWaitingChanged;
        Refresh();
    }

    private void OnDestroy()
    {
        Messenger<bool>.RemoveListener("SHOW_LOADING", ShowLoading);
        Messenger.RemoveListener("HIDE_VIOLENTLY", HideViolently);
        MsgWaitControl.WaitingChanged -= OnWaitingChanged;
        if (s_Instance == this)
        {
            s_Instance = null;
        }
    }

    public static void ShowLoading(bool bShow)
    {
        s_bShowLoading = bShow;
        Refresh();
    }

    private static void HideViolently()
    {
        s_bShowLoading = false;
        if (s_Instance != null)
        {
            s_Instance.m_Mask.SetActive(false);
        }
    }

    private static void OnWaitingChanged(bool bWaiting)
    {
        Refresh();
    }

    private static void Refresh()
    {
        if (s_Instance != null)
        {
            s_Instance.m_Mask.SetActive(s_bShowLoading || MsgWaitControl.IsWaiting);
        }
    }
}
