/*
 * Drives the floating divorce notice button through Messenger events. Awake records the panel's
 * original position, hides the pulsing sprite and registers four listeners, which OnDestroy
 * removes. AttachNotice moves the panel onto a given Transform, DettachNotice moves it back,
 * Notice shows it and starts the pulse, and DisNotice hides the sprite and stops the pulse. The
 * panel is only shown while DivorceData.m_DivorceState is not eDS_No.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using UnityEngine;

public class DivorceUI_Notice : MonoBehaviour {

    [SerializeField]
    private Transform               m_NoticePanel;

    [SerializeField]
    private TweenScale              m_NoticeScale;

    [SerializeField]
    private UISprite               m_NoticeSprite;

    private Vector3 mOriPosition = Vector3.zero;

    private void Awake()
    {
        // 设置字体
        GlobalFunc.SetFont(gameObject);

        // The world position is captured before any listener runs, so DettachNotice can return the
        // panel to it.
        mOriPosition = m_NoticePanel.position;
        DisNotice();

        Messenger<object>.AddListener("DIVORCENOTICE_SHOW", AttachNotice);
        Messenger.AddListener("DettachDivorceNotice", DettachNotice);
        Messenger.AddListener("DivorceNotice", Notice);
        Messenger.AddListener("DivorceDisNotice", DisNotice);
    }

    private void OnDestroy()
    {
        Messenger<object>.RemoveListener("DIVORCENOTICE_SHOW", AttachNotice);
        Messenger.RemoveListener("DettachDivorceNotice", DettachNotice);
        Messenger.RemoveListener("DivorceNotice", Notice);
        Messenger.RemoveListener("DivorceDisNotice", DisNotice);
    }

    private void OnClickDivorceBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_Divorce,false);
    }

    private void AttachNotice(object obj)
    {
        // The payload is expected to be a Transform; any other object leaves trans null.
        Transform trans = obj as Transform;
        m_NoticePanel.position = trans.position;
        // Each handler puts the panel back at 0.8 scale, so they all leave the same size.
        m_NoticePanel.localScale = new Vector3(0.8f,0.8f,1.0f);
        // 发送离婚消息或者接受到离婚消息状态时才显示
        if (DivorceData.m_DivorceState != EDivorceState.eDS_No)
        {
            m_NoticePanel.gameObject.SetActive(true);
        }
        else
        {
            m_NoticePanel.gameObject.SetActive(false);
        }
    }

    private void DettachNotice()
    {
        m_NoticePanel.position = mOriPosition;
        m_NoticePanel.localScale = new Vector3(0.8f, 0.8f, 1.0f);
    }

    private void Notice()
    {
        if (DivorceData.m_DivorceState != EDivorceState.eDS_No)
        {
            m_NoticePanel.gameObject.SetActive(true);
            m_NoticePanel.localScale = new Vector3(0.8f, 0.8f, 1.0f);
            m_NoticeSprite.gameObject.SetActive(true);
            // Enabling the scale tween starts the pulse; DisNotice turns it off again.
            m_NoticeScale.enabled = true;
        }
        else
        {
            m_NoticePanel.gameObject.SetActive(false);
        }
    }

    private void DisNotice()
    {
        // DisNotice hides only the sprite and the pulse; the panel's own visibility is left
        // unchanged.
        m_NoticePanel.localScale = new Vector3(0.8f, 0.8f, 1.0f);
        m_NoticeSprite.gameObject.SetActive(false);
        m_NoticeScale.enabled = false;
    }
}
