/*
 * Keeps one persistent message-box button, loaded on the first AttachMsgBox and placed under the
 * dock given most recently. s_Dock records the wanted dock even while the view is still loading.
 * When Create finishes, it attaches to the latest dock, or stays hidden if DettachMsgBox ran in
 * the meantime. s_bLoading stops repeated attach calls from starting a second load, and the unread
 * count is redrawn on attach and on every MSGBOX_CHANGE message.
 */
using System.Collections;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Loader;
using UnityEngine;

/// <summary>
/// The message box's button, shown in the main windows (world, lobby, rooms): AttachMsgBox puts it
/// at the window's dock, DettachMsgBox takes it away. It shows how many notices are unread and opens
/// the message box (UI_MsgBox) when clicked. It is the view UI/MsgBoxBtn, created on first use and
/// kept.
/// </summary>
public class MsgBoxUI_BoxCtrl : MonoBehaviour
{
    private const string PREFAB_NAME = "MsgBoxBtn";

    [SerializeField]
    private UILabel m_LabelCount;
    [SerializeField]
    private GameObject m_NewMark;

    private static MsgBoxUI_BoxCtrl s_Instance = null;
    private static Transform s_Dock = null;
    /// <summary>
    /// True only while Create runs. It is cleared before the null check, so a failed load can be
    /// tried again by the next AttachMsgBox.
    /// </summary>
    private static bool s_bLoading = false;

    public static void AttachMsgBox(Transform dock)
    {
        s_Dock = dock;
        if (s_Instance != null)
        {
            s_Instance.Attach();
        }
        else if (!s_bLoading)
        {
            s_bLoading = true;
            MainCoroutine.mainCoroutine.StartCoroutine(Create());
        }
    }

    public static void DettachMsgBox()
    {
        s_Dock = null;
        if (s_Instance != null)
        {
            // The button is unparented before it is hidden, so destroying the dock's window does
            // not destroy the button with it.
            s_Instance.transform.parent = null;
            s_Instance.gameObject.SetActive(false);
        }
    }

    private static IEnumerator Create()
    {
        IEnumerator itor = UIWndLoader.LoadUIWnd(PREFAB_NAME);
        // Drives the loader by hand, one step per frame.
        while (itor.MoveNext())
        {
            yield return null;
        }
        GameObject prefab = UIWndLoader.GetUIWnd(PREFAB_NAME);
        s_bLoading = false;
        if (prefab == null)
        {
            Debug.LogError("MsgBoxUI_BoxCtrl: no view " + PREFAB_NAME);
            yield break;
        }
        GameObject go = (GameObject)Instantiate(prefab);
        // The prefab is released once the copy exists. The copy survives scene loads through
        // DontDestroyOnLoad.
        UIWndLoader.ReleaseUIWnd(PREFAB_NAME);
        go.name = PREFAB_NAME;
        DontDestroyOnLoad(go);
        s_Instance = go.GetComponent<MsgBoxUI_BoxCtrl>();
        // s_Dock is read here rather than when the load started, since an attach or detach may
        // have happened during loading.
        if (s_Dock != null)
        {
            s_Instance.Attach();
        }
        else
        {
            go.SetActive(false);
        }
    }

    private void Awake()
    {
        Messenger.AddListener("MSGBOX_CHANGE", RefreshCount);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("MSGBOX_CHANGE", RefreshCount);
        // Only the current instance clears the static, so destroying a stray copy does not drop
        // the live one.
        if (s_Instance == this)
        {
            s_Instance = null;
        }
    }

    private void Attach()
    {
        transform.parent = s_Dock;
        // The button moves to the dock's origin at unit scale, whatever transform it had before.
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
        RefreshCount();
    }

    private void RefreshCount()
    {
        int count = MsgBoxData.GetUnreadCount();
        m_LabelCount.text = count.ToString();
        m_NewMark.SetActive(count > 0);
    }

    private void OnClick()
    {
        UIMgr.ShowUISync(UIFlag.UI_MsgBox);
    }
}
