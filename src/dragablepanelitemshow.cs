/*
 * Shows m_ShowGameObject only while this item lies inside the clip area of a scrolled UIPanel.
 * InitItem finds the item's position relative to the panel and turns the clip rectangle into
 * bounds on the panel's localPosition, and Update tests those bounds every frame. Update does
 * nothing until InitItem has run.
 */
using UnityEngine;

public class DragablePanelItemShow : MonoBehaviour
{
    [SerializeField]
    private GameObject              m_ShowGameObject;

    private Transform               m_BaseTrans;

    private Vector2                 m_ShowTL = Vector2.zero;
    private Vector2                 m_ShowBR = Vector2.zero;

    public void InitItem(UIPanel panel)
    {
        m_BaseTrans = panel.transform;
        Vector3 pos = GetRelativePosition(transform, m_BaseTrans);

        // The bounds use only the clip width (z) and height (w) around the panel's origin. For
        // example, with a width of 400 and item x = 150, TL.x = -350 and BR.x = 50, so the item
        // shows while the panel's x is within [-350, 50].
        m_ShowTL.x = panel.clipRange.z * -0.5f - pos.x;
        m_ShowTL.y = panel.clipRange.w * 0.5f - pos.y;
        m_ShowBR.x = panel.clipRange.z * 0.5f - pos.x;
        m_ShowBR.y = panel.clipRange.w * -0.5f - pos.y;
    }

    private void Update()
    {
        if (m_ShowGameObject == null || m_BaseTrans == null)
        {
            return;
        }
        if (m_BaseTrans.localPosition.x >= m_ShowTL.x 
            && m_BaseTrans.localPosition.x <= m_ShowBR.x
            && m_BaseTrans.localPosition.y >= m_ShowBR.y
            && m_BaseTrans.localPosition.y <= m_ShowTL.y)
        {
            m_ShowGameObject.SetActive(true);
        }
        else
        {
            m_ShowGameObject.SetActive(false);
        }
    }

    //! 计算相对坐标
    private Vector3 GetRelativePosition(Transform sourceTrans, Transform destTrans)
    {
        // The loop walks up the parents, applying each ancestor's scale and offset, and stops at
        // the panel; rotation is not applied, and if the panel is not an ancestor the walk goes up
        // to the root.
        Vector3 pos = sourceTrans.localPosition;
        Transform tmpTrans = sourceTrans;

        while (tmpTrans.parent != null && tmpTrans.parent != destTrans)
        {
            tmpTrans = tmpTrans.parent;
            pos.x = tmpTrans.localScale.x * pos.x + tmpTrans.localPosition.x;
            pos.y = tmpTrans.localScale.y * pos.y + tmpTrans.localPosition.y;
            pos.z = tmpTrans.localScale.z * pos.z + tmpTrans.localPosition.z;
        }

        return pos;
    }
}
