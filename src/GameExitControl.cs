/*
 * Provides a persistent message box with either one confirm button or yes/no buttons. It is driven
 * through static Show methods that act on the stored instance, and they do nothing when none
 * exists. Each Show clears the old callbacks, picks the button set and text, and stores new
 * callbacks. Each button handler goes through HideAndRun, which clears the callbacks, hides the
 * box and then runs the one matching the press.
 */
using LoveDance.Client;
using UnityEngine;

public class GameExitControl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_YesBtns;
    [SerializeField]
    private GameObject m_YesNoBtns;
    [SerializeField]
    private UILabel m_TipsLabel;
    [SerializeField]
    private GameObject m_HideObject;

    public delegate void GameExitCB();
    public GameExitCB m_YesCB;
    public GameExitCB m_NoCB;
    public GameExitCB m_CancelCB;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; a later instance's Awake replaces it.
    /// </summary>
    static GameExitControl m_Instance = null;

    public static void ShowYesNoBox(string strTip, GameExitControl.GameExitCB yesCallback, GameExitControl.GameExitCB noCallback = null)
    {
        if (m_Instance != null)
        {
            // Clears leftover callbacks from a previous box, so an unset no callback stays null
            // rather than stale.
            m_Instance.HandleTipsCB();

            m_Instance.m_HideObject.SetActive(true);

            m_Instance.m_YesNoBtns.SetActive(true);
            m_Instance.m_YesBtns.SetActive(false);
            m_Instance.m_TipsLabel.text = strTip;
            m_Instance.m_YesCB = yesCallback;
            m_Instance.m_NoCB = noCallback;
        }
    }

    public static void ShowYesBox(string strTip, GameExitControl.GameExitCB yesCallback)
    {
        if (m_Instance != null)
        {
            m_Instance.HandleTipsCB();

            m_Instance.m_HideObject.SetActive(true);

            m_Instance.m_YesBtns.SetActive(true);
            m_Instance.m_YesNoBtns.SetActive(false);
            m_Instance.m_TipsLabel.text = strTip;
            m_Instance.m_YesCB = yesCallback;
            // In the single-button box, cancel runs the same callback as confirm, so dismissing
            // the box behaves like pressing it.
            m_Instance.m_CancelCB = yesCallback;
        }
    }

    void Awake()
    {
        m_Instance = this;
        DontDestroyOnLoad(gameObject);

    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);

        // Starts hidden; only the Show methods make it visible.
        m_HideObject.SetActive(false);
    }

    void OnDestroy()
    {
        m_Instance = null;
    }

    void OnCancelClickEvent()
    {
        HideAndRun(m_CancelCB);
    }

    void OnYesClickEvent()
    {
        HideAndRun(m_YesCB);
    }

    /// <summary>
    /// The sure and yes buttons both run the yes callback.
    /// </summary>
    void OnSureClickEvent()
    {
        HideAndRun(m_YesCB);
    }

    void OnNoClickEvent()
    {
        HideAndRun(m_NoCB);
    }

    /// <summary>
    /// Clears the callbacks and hides the box before running the one pressed, so a callback that
    /// opens a new box keeps it.
    /// </summary>
    void HideAndRun(GameExitCB cb)
    {
        HandleTipsCB();
        m_HideObject.SetActive(false);
        if (cb != null)
        {
            cb();
        }
    }

    void HandleTipsCB()
    {
        m_YesCB = null;
        m_NoCB = null;
        m_CancelCB = null;
    }
}
