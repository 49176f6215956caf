/*
 * Runs a press-and-hold fingerprint stamp that either requests a divorce or agrees to one,
 * depending on m_Type. Pressing hides the bubble tip and starts the alpha tween. Releasing before
 * the stamp completes resets everything through InitFingerprint. OnPressedFingerprint locks the
 * print at full alpha and opens a yes/no box: yes calls the matching method on m_Control, and no
 * re-runs InitFingerprint so the player can stamp again. The m_FingerprintSuc flag, shared by all
 * of these, stops a finished stamp from being reset or re-tweened on release.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using UnityEngine;

public class DivorceUI_Fingerprint : MonoBehaviour
{
    private enum FingerprintType
    {
        RequestDivorce,
        AgreeDivorce,
    }

    [SerializeField]
    private DivorceUI_Control   m_Control;

    [SerializeField]
    private BoxCollider         m_PressCollider;

    [SerializeField]
    private UISprite            m_Fingerprint;

    [SerializeField]
    private TweenAlpha          m_FingerprintAlpha;

    [SerializeField]
    private Transform           m_FingerprintDock;

    [SerializeField]
    private FingerprintType     m_Type;

    /// <summary>
    /// Set only by OnPressedFingerprint and cleared by InitFingerprint; while true, press and
    /// release leave the visuals alone.
    /// </summary>
    private bool                m_FingerprintSuc = false;

    public void InitFingerprint()
    {
        m_FingerprintSuc = false;
        m_PressCollider.enabled = true;
        m_Fingerprint.alpha = 0.0f;
        // The tween is rewound and left disabled, so the print stays invisible until the next
        // press enables it.
        m_FingerprintAlpha.Reset();
        m_FingerprintAlpha.enabled = false;

        string tip = SystemTips.GetTipsContent("Divorce_Fingerprint");
        // Every re-init attaches the instruction bubble to the dock again; a press, a completed
        // stamp or OnDisable detaches it.
        DynamicPrefabMgr.Instance.BubbleTips.Attach(m_FingerprintDock, Vector3.zero, BubblePos.TL, tip);
    }

    //! 长按手印
    private void OnPress(bool pressed)
    {
        if (pressed)
        {
            DynamicPrefabMgr.Instance.BubbleTips.Detach();

            if (!m_FingerprintSuc)
            {
                m_FingerprintAlpha.enabled = true;
            }
        }
        else
        {
            // A release before completion counts as a cancel and triggers a full reset, which also
            // brings the bubble back.
            if (!m_FingerprintSuc)
            {
                InitFingerprint();
            }
        }
    }

    private void OnPressedFingerprint()
    {
        m_FingerprintSuc = true;
        // With the collider off, later presses cannot reach OnPress and cannot restart the stamp.
        m_PressCollider.enabled = false;
        m_Fingerprint.alpha = 1.0f;
        m_FingerprintAlpha.enabled = false;
        DynamicPrefabMgr.Instance.BubbleTips.Detach();

        //! 申请离婚或同意离婚
        if (m_Type == FingerprintType.RequestDivorce)
        {
            string tip = string.Empty;
            CItemInfo item = ItemDataMgr.GetByID(DivorceData.m_DivorceItemID);
            // Without item data for the divorce item id, the tip falls back to a text without the
            // item name; slot 0 of the arguments is left empty and slot 1 gets the name.
            if (item != null)
            {
                tip = SystemTips.GetTipsContent("Divorce_RequestDivorce_1", new string[] { string.Empty, item.m_strName});
            }
            else
            {
                tip = SystemTips.GetTipsContent("Divorce_RequestDivorce_2");
            }
            TipsBoxMgr.ShowYesNoTipsBox(tip, DoRequestDivorce, InitFingerprint);
        }
        else
        {
            string tip = SystemTips.GetTipsContent("Divorce_AgreeDivorce");
            TipsBoxMgr.ShowYesNoTipsBox(tip, DoAgreeDivorce, InitFingerprint);
        }
    }

    private void DoRequestDivorce()
    {
        m_Control.RequestDivorce();
    }

    private void DoAgreeDivorce()
    {
        m_Control.AgreeDivorce();
    }

    private void OnDisable()
    {
        // Detaching here keeps the bubble from staying attached to a dock that is no longer shown.
        DynamicPrefabMgr.Instance.BubbleTips.Detach();
    }
}
