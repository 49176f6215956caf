using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.GuideArrow;

/// <summary>
/// The guide arrow (the prefab GuideArrowMgr shows): on a show it hangs under the node asked for, pointing the
/// way asked, and with a screen rectangle blocks the screen but for it (GuideBlockControl); on a hide it
/// comes back and hides. Hung under a node that a level load destroyed, it goes with it, and the next show
/// makes the prefab again.
/// </summary>
public class UIGuideArrowCtrl : MonoBehaviour
{
    [SerializeField]
    private Transform m_Content;
    [SerializeField]
    private GameObject m_objArrowL2R;
    [SerializeField]
    private GameObject m_objArrowR2L;
    [SerializeField]
    private GameObject m_objArrowT2B;
    [SerializeField]
    private GameObject m_objArrowB2T;

    private Transform m_parentTrans;

    private void Awake()
    {
        m_parentTrans = m_Content.parent;
        Dettach();
        Messenger<object>.AddListener("GUIDEARROW_SHOW", OnShow);
        Messenger.AddListener("GUIDEARROW_HIDE", Dettach);
    }

    private void OnDestroy()
    {
        Messenger<object>.RemoveListener("GUIDEARROW_SHOW", OnShow);
        Messenger.RemoveListener("GUIDEARROW_HIDE", Dettach);
    }

    private void OnShow(object obj)
    {
        Info_GuideArrow info = obj as Info_GuideArrow;
        if (m_Content == null)
        {
            Destroy(gameObject);
            return;
        }
        if (info == null || info.mArrowNode == null)
        {
            return;
        }
        CommonFunc.SetLayer(gameObject, info.mArrowLayer, true);
        m_Content.parent = info.mArrowNode;
        m_Content.localPosition = Vector3.zero;
        m_Content.localRotation = Quaternion.Euler(0, info.mArrowLayer == GameLayer.Scene_UI ? 180 : 0, 0);
        m_Content.localScale = Vector3.one;
        m_objArrowL2R.SetActive(info.mArrowDir == GuideArrowDir.L2R);
        m_objArrowR2L.SetActive(info.mArrowDir == GuideArrowDir.R2L);
        m_objArrowT2B.SetActive(info.mArrowDir == GuideArrowDir.T2B);
        m_objArrowB2T.SetActive(info.mArrowDir == GuideArrowDir.B2T);
        if (info.mScreenTL != Vector3.zero || info.mScreenBR != Vector3.zero)
        {
            GuideBlockControl.ShowBlock(info.mScreenTL, info.mScreenBR);
        }
        else
        {
            GuideBlockControl.HideBlock();
        }
        m_Content.gameObject.SetActive(true);
    }

    private void Dettach()
    {
        if (m_Content == null)
        {
            Destroy(gameObject);
            return;
        }
        if (m_Content.parent != m_parentTrans)
        {
            m_Content.parent = m_parentTrans;
            m_Content.localPosition = Vector3.zero;
            CommonFunc.SetLayer(gameObject, GameLayer.UI, true);
        }
        m_Content.gameObject.SetActive(false);
        GuideBlockControl.HideBlock();
    }
}
