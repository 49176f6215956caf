/*
 * Shows one reusable tip bubble in response to messenger events. A "BUBBLETIPS_SHOW" event
 * carrying an Info_Bubble moves the bubble under the given node, places it and its end point by
 * corner, sets the text and starts the FSM animation. A "BUBBLETIPS_HIDE" event moves it back
 * under this object, resets it and hides it. The listeners are added in Awake and removed in
 * OnDestroy, so the same bubble objects are reused for every tip.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using UnityEngine;

public class BubbleTipsControl : MonoBehaviour
{
    [SerializeField]
    private Transform m_BubbleTips;
    [SerializeField]
    private PlayMakerFSM m_BubbleFSM;
    [SerializeField]
    private Transform m_BubbleBegin;
    [SerializeField]
    private Transform m_BubbleEnd;
    [SerializeField]
    private UILabel m_BubbleText;

    void Awake()
    {
        GlobalFunc.SetFont(gameObject);

        // Stays hidden until the first show event arrives.
        m_BubbleTips.gameObject.SetActive(false);
        Messenger<object>.AddListener("BUBBLETIPS_SHOW", OnShow);
        Messenger.AddListener("BUBBLETIPS_HIDE", Dettach);
    }

    void OnDestroy()
    {
        Messenger<object>.RemoveListener("BUBBLETIPS_SHOW", OnShow);
        Messenger.RemoveListener("BUBBLETIPS_HIDE", Dettach);
    }

    void OnShow(object obj)
    {
        // Payloads of any other type are ignored without a message.
        Info_Bubble info = obj as Info_Bubble;
        if(info != null)
        {
            Attach(info.mParentNode, info.mBubbleLocal, info.mBubblePos, info.mStrTips);
        }
    }

    void Attach(Transform parentNode, Vector3 bubbleLocal, BubblePos bubblePos, string strTips)
    {
        m_BubbleTips.gameObject.SetActive(true);
        m_BubbleTips.parent = parentNode;
        m_BubbleTips.localPosition = bubbleLocal;
        m_BubbleTips.localScale = Vector3.one;

        // The end point is offset 70 units left for TL or BL and right otherwise, and 90 units up
        // for TL or TR and down otherwise. For example, BL gives (-70, -90, 0), measured from the
        // begin point, which is reset to the origin below.
        float paopaox = (bubblePos == BubblePos.TL || bubblePos == BubblePos.BL) ? (-70) : (70);
        float paopaoy = (bubblePos == BubblePos.TL || bubblePos == BubblePos.TR) ? 90 : (-90);

        m_BubbleBegin.localPosition = Vector3.zero;
        m_BubbleEnd.localPosition = new Vector3(paopaox, paopaoy, 0);
        m_BubbleText.text = strTips;
        m_BubbleFSM.SendEvent("movepaopao");
    }

    void Dettach()
    {
        // Does nothing when the bubble is already under this object, so repeated hide events are
        // harmless.
        if (m_BubbleTips.parent != transform)
        {
            m_BubbleTips.parent = transform;
            m_BubbleTips.localPosition = Vector3.zero;
            m_BubbleBegin.localPosition = Vector3.zero;
            m_BubbleEnd.localPosition = Vector3.zero;
            m_BubbleText.text = string.Empty;
            m_BubbleTips.gameObject.SetActive(false);
        }
    }
}
