/*
 * Keeps a queue of TipsBox requests whose first entry is the box on screen. Each Show overload
 * only builds a request and calls Add, which displays it only if the queue was empty. A button
 * click calls Close, which removes the head and displays the next request, and only then runs the
 * closed box's callbacks. So a callback that asks for another box queues it behind any that are
 * already waiting, and it appears at once only when nothing else is queued.
 */
using System.Collections.Generic;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.Tips;
using UnityEngine;

/// <summary>
/// The tips box of TipsBoxMgr: from its Awake it listens for every TIPBOX_* event, shows the text
/// with an OK button or Yes and No buttons (their captions replaced when the caller gives one), and
/// calls the callback of the button pressed (with its data). A box asked for while another shows
/// waits until that one is closed; TIPBOX_Hide closes them all without calling back.
/// </summary>
public class TipsBoxControl : MonoBehaviour
{
    /// <summary>
    /// One queued request. m_strOK holds the OK caption or, for a Yes/No box, the Yes caption, and
    /// the No caption cannot be replaced. Yes reuses the OK callback fields, so OK and Yes go
    /// through the same CallOK path.
    /// </summary>
    private class TipsBox
    {
        public string m_strTips;
        public bool m_bYesNo;
        public string m_strOK;
        public CallBKNoData m_OkCallback;
        public CallBKWithData m_OkDataCallback;
        public object m_OkData;
        public CallBKNoData m_NoCallback;
        public CallBKWithData m_NoDataCallback;
        public object m_NoData;
    }

    [SerializeField]
    private GameObject m_Box;
    [SerializeField]
    private UILabel m_LabelTips;
    [SerializeField]
    private GameObject m_BtnOK;
    [SerializeField]
    private UILabel m_LabelOK;
    [SerializeField]
    private GameObject m_BtnYes;
    [SerializeField]
    private UILabel m_LabelYes;
    [SerializeField]
    private GameObject m_BtnNo;

    /// <summary>
    /// Set in Awake from the labels' own text, so a caller's custom caption on one box does not
    /// carry over to later boxes that give none.
    /// </summary>
    private string m_strDefaultOK = string.Empty;
    private string m_strDefaultYes = string.Empty;
    /// <summary>
    /// Index 0 is the box being shown, and later entries wait in arrival order.
    /// </summary>
    private readonly List<TipsBox> m_Boxes = new List<TipsBox>();

    private void Awake()
    {
        // These must be read before any Show call, because Show overwrites both labels.
        m_strDefaultOK = m_LabelOK.text;
        m_strDefaultYes = m_LabelYes.text;
        m_Box.SetActive(false);

        // Each event name is tied to the overload whose parameters match its generic arguments.
        // OnDestroy removes the same names with the same types.
        Messenger<string, CallBKNoData>.AddListener("TIPBOX_SHOW_OK_PARAM2", ShowOK);
        Messenger<string, string, CallBKNoData>.AddListener("TIPBOX_SHOW_OK_PARAM2_2", ShowOK);
        Messenger<string, CallBKWithData, object>.AddListener("TIPBOX_SHOW_OK_PARAM3", ShowOK);
        Messenger<string, string, CallBKWithData, object>.AddListener("TIPBOX_SHOW_OK_PARAM4", ShowOK);
        Messenger<string, CallBKNoData, CallBKNoData>.AddListener("TIPBOX_SHOW_YRSNO_PARAM3", ShowYesNo);
        Messenger<string, string, CallBKNoData, CallBKNoData>.AddListener("TIPBOX_SHOW_YRSNO_PARAM4", ShowYesNo);
        Messenger<string, CallBKWithData, object, CallBKWithData, object>.AddListener("TIPBOX_SHOW_YRSNO_PARAM5", ShowYesNo);
        Messenger<string, string, CallBKWithData, object, CallBKWithData, object>.AddListener("TIPBOX_SHOW_YRSNO_PARAM6", ShowYesNo);
        Messenger.AddListener("TIPBOX_Hide", HideAll);
    }

    private void OnDestroy()
    {
        Messenger<string, CallBKNoData>.RemoveListener("TIPBOX_SHOW_OK_PARAM2", ShowOK);
        Messenger<string, string, CallBKNoData>.RemoveListener("TIPBOX_SHOW_OK_PARAM2_2", ShowOK);
        Messenger<string, CallBKWithData, object>.RemoveListener("TIPBOX_SHOW_OK_PARAM3", ShowOK);
        Messenger<string, string, CallBKWithData, object>.RemoveListener("TIPBOX_SHOW_OK_PARAM4", ShowOK);
        Messenger<string, CallBKNoData, CallBKNoData>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM3", ShowYesNo);
        Messenger<string, string, CallBKNoData, CallBKNoData>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM4", ShowYesNo);
        Messenger<string, CallBKWithData, object, CallBKWithData, object>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM5", ShowYesNo);
        Messenger<string, string, CallBKWithData, object, CallBKWithData, object>.RemoveListener("TIPBOX_SHOW_YRSNO_PARAM6", ShowYesNo);
        Messenger.RemoveListener("TIPBOX_Hide", HideAll);
    }

    private void ShowOK(string strTips, CallBKNoData okCallback)
    {
        // A null caption makes Show fall back to the default caption.
        ShowOK(strTips, null, okCallback);
    }

    private void ShowOK(string strTips, string strOK, CallBKNoData okCallback)
    {
        Add(new TipsBox { m_strTips = strTips, m_strOK = strOK, m_OkCallback = okCallback });
    }

    private void ShowOK(string strTips, CallBKWithData okCallback, object okData)
    {
        ShowOK(strTips, null, okCallback, okData);
    }

    private void ShowOK(string strTips, string strOK, CallBKWithData okCallback, object okData)
    {
        Add(new TipsBox { m_strTips = strTips, m_strOK = strOK, m_OkDataCallback = okCallback, m_OkData = okData });
    }

    private void ShowYesNo(string strTips, CallBKNoData yesCallback, CallBKNoData noCallback)
    {
        ShowYesNo(strTips, null, yesCallback, noCallback);
    }

    private void ShowYesNo(string strTips, string strYes, CallBKNoData yesCallback, CallBKNoData noCallback)
    {
        Add(new TipsBox { m_strTips = strTips, m_bYesNo = true, m_strOK = strYes, m_OkCallback = yesCallback, m_NoCallback = noCallback });
    }

    private void ShowYesNo(string strTips, CallBKWithData yesCallback, object yesData, CallBKWithData noCallback, object noData)
    {
        ShowYesNo(strTips, null, yesCallback, yesData, noCallback, noData);
    }

    private void ShowYesNo(string strTips, string strYes, CallBKWithData yesCallback, object yesData, CallBKWithData noCallback, object noData)
    {
        Add(new TipsBox { m_strTips = strTips, m_bYesNo = true, m_strOK = strYes, m_OkDataCallback = yesCallback, m_OkData = yesData, m_NoDataCallback = noCallback, m_NoData = noData });
    }

    private void Add(TipsBox box)
    {
        m_Boxes.Add(box);
        // Only a request that arrives while the queue is empty is shown at once. For example, two
        // ShowOK events in a row show the first, and the second waits until the first is closed.
        if (m_Boxes.Count == 1)
        {
            Show(box);
        }
    }

    private void Show(TipsBox box)
    {
        // A null text is shown as an empty label rather than passed to the label.
        m_LabelTips.text = box.m_strTips == null ? string.Empty : box.m_strTips;
        m_BtnOK.SetActive(!box.m_bYesNo);
        m_BtnYes.SetActive(box.m_bYesNo);
        m_BtnNo.SetActive(box.m_bYesNo);
        if (box.m_bYesNo)
        {
            // Null or empty both fall back to the caption the prefab started with.
            m_LabelYes.text = string.IsNullOrEmpty(box.m_strOK) ? m_strDefaultYes : box.m_strOK;
        }
        else
        {
            m_LabelOK.text = string.IsNullOrEmpty(box.m_strOK) ? m_strDefaultOK : box.m_strOK;
        }
        m_Box.SetActive(true);
    }

    /// <summary>
    /// Closes the box showing and shows the next one waiting; the closed box is returned.
    /// </summary>
    private TipsBox Close()
    {
        // With nothing queued this returns null, so a stray click calls no callback.
        if (m_Boxes.Count == 0)
        {
            return null;
        }
        TipsBox box = m_Boxes[0];
        m_Boxes.RemoveAt(0);
        if (m_Boxes.Count > 0)
        {
            // The next box is displayed before the caller runs the closed box's callbacks.
            Show(m_Boxes[0]);
        }
        else
        {
            m_Box.SetActive(false);
        }
        return box;
    }

    private void HideAll()
    {
        // Drops every waiting request without calling any of its callbacks.
        m_Boxes.Clear();
        m_Box.SetActive(false);
    }

    private void OnClickOK()
    {
        CallOK(Close());
    }

    private void OnClickYes()
    {
        CallOK(Close());
    }

    private void OnClickNo()
    {
        // The box is closed first, so its No callback runs with the next box already on screen.
        TipsBox box = Close();
        if (box != null)
        {
            if (box.m_NoCallback != null)
            {
                box.m_NoCallback();
            }
            if (box.m_NoDataCallback != null)
            {
                box.m_NoDataCallback(box.m_NoData);
            }
        }
    }

    private void CallOK(TipsBox box)
    {
        if (box != null)
        {
            // Both callback kinds are checked, and each box built by the Show overloads sets at
            // most one of them.
            if (box.m_OkCallback != null)
            {
                box.m_OkCallback();
            }
            if (box.m_OkDataCallback != null)
            {
                box.m_OkDataCallback(box.m_OkData);
            }
        }
    }
}
