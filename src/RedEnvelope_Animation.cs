/*
 * Lays out the red envelope item objects. ShowRedEnvelopeAnimation first resets every item to a
 * shared start position, rotation and unit scale, then moves one item per entry in the parameter
 * set chosen for that count. Depending on the show type, each item either tweens there with iTween
 * after its own delay or is placed there directly. ShowRedEnvelopeOpenAnimation pops a single item
 * toward a fixed position and scale.
 */
using UnityEngine;
using System.Collections;

public class RedEnvelope_Animation : MonoBehaviour 
{
    public enum ShowRedEnvelopeType
    {
        Animation,
        Direct,
    }

    [SerializeField]
    private Vector3 m_ItemInitPos;

    [SerializeField]
    private Vector3 m_ItemInitRot;

    [SerializeField]
    private Vector3 m_ItemPopPos;

    [SerializeField]
    private Vector3 m_ItemPopScale;

    [SerializeField]
    private GameObject[] m_RedEnvelopeItems;

    [SerializeField]
    private ItemAnimationParam[] m_FiveItemAnimationParams;

    [SerializeField]
    private ItemAnimationParam[] m_FourItemAnimationParams;

    [SerializeField]
    private ItemAnimationParam[] m_ThreeItemAnimationParams;

    [SerializeField]
    private ItemAnimationParam[] m_TwoItemAnimationParams;

    [SerializeField]
    private ItemAnimationParam[] m_OneItemAnimationParams;

    public void Init()
    {
        for (int i = 0; i < m_RedEnvelopeItems.Length; ++i)
            m_RedEnvelopeItems[i].SetActive(false);
    }

    public void ShowRedEnvelopeAnimation(int count, ShowRedEnvelopeType showType)
    {
        ItemAnimationParam[] animationParam = GetAnimationParam(count);
        // Every item is reset and activated first, so each call starts from the same pose whatever
        // the previous page showed.
        for (int i = 0; i < m_RedEnvelopeItems.Length; ++i)
        {
            m_RedEnvelopeItems[i].transform.localScale = Vector3.one;
            m_RedEnvelopeItems[i].transform.localPosition = m_ItemInitPos;
            m_RedEnvelopeItems[i].transform.localEulerAngles = m_ItemInitRot;
            m_RedEnvelopeItems[i].SetActive(true);
        }

        // Item i uses parameter i, so each parameter array must have no more entries than
        // m_RedEnvelopeItems.
        for (int i = 0; i < animationParam.Length; ++i)
        {
            animationParam[i].OnTween(m_RedEnvelopeItems[i], showType);
        }
        // Items past the chosen layout's length are hidden again, for example items 3 and 4 when
        // two envelopes are shown with a two-entry layout.
        for (int i = animationParam.Length; i < m_RedEnvelopeItems.Length; ++i)
        {
            m_RedEnvelopeItems[i].SetActive(false);
        }
    }

    public void ShowRedEnvelopeOpenAnimation(GameObject go)
    {
        // The z coordinate jumps to the pop depth at once, and x and y then tween toward
        // m_ItemPopPos.
        Vector3 pos = go.transform.localPosition;
        pos.z = m_ItemPopPos.z;
        go.transform.localPosition = pos;

        Hashtable tween = new Hashtable();
        tween.Add("position", m_ItemPopPos);
        tween.Add("time", 1.2f);
        tween.Add("isLocal", true);
        tween.Add("easetype", iTween.EaseType.easeInOutCubic);
        iTween.MoveTo(go, tween);

        Hashtable tweenScale = new Hashtable();
        tweenScale.Add("scale", m_ItemPopScale);
        tweenScale.Add("time", 1.2f);
        tweenScale.Add("isLocal", true);
        tweenScale.Add("easetype", iTween.EaseType.easeInOutCubic);
        iTween.ScaleTo(go, tweenScale);

        // Rotation straightens to zero in 0.5 s, while the move and scale take 1.2 s.
        Hashtable table = new Hashtable();
        table.Add("rotation", Vector3.zero);
        table.Add("time", 0.5f);
        table.Add("isLocal", true);
        table.Add("easetype", iTween.EaseType.easeInOutCubic);
        iTween.RotateTo(go, table);
    }

    private ItemAnimationParam[] GetAnimationParam(int count)
    {
        switch (count)
        {
            case 5:
                return m_FiveItemAnimationParams;
            case 4:
                return m_FourItemAnimationParams;
            case 3:
                return m_ThreeItemAnimationParams;
            case 2:
                return m_TwoItemAnimationParams;
            case 1:
                return m_OneItemAnimationParams;
            // Counts other than 1–5, including 0, fall back to the one-item layout.
            default:
                return m_OneItemAnimationParams;
        }
    }

    [System.Serializable]
    private class ItemAnimationParam
    {
        [SerializeField]
        private Vector3 m_ToPos;

        [SerializeField]
        private Vector3 m_ToRot;

        [SerializeField]
        private float m_WaitTime;

        /// <summary>
        /// Animation tweens position and rotation over 0.5 s after m_WaitTime, so different delays
        /// stagger the items; Direct places the item at the target immediately.
        /// </summary>
        public void OnTween(GameObject go, ShowRedEnvelopeType showType)
        {
            if (showType == ShowRedEnvelopeType.Animation)
            {
                Hashtable tween = new Hashtable();
                tween.Add("position", m_ToPos);
                tween.Add("time", 0.5f);
                tween.Add("isLocal", true);
                tween.Add("delay", m_WaitTime);
                tween.Add("easetype", iTween.EaseType.easeInOutCubic);
                iTween.MoveTo(go, tween);

                Hashtable table = new Hashtable();
                table.Add("rotation", m_ToRot);
                table.Add("time", 0.5f);
                table.Add("isLocal", true);
                table.Add("delay", m_WaitTime);
                table.Add("easetype", iTween.EaseType.easeInOutCubic);
                iTween.RotateTo(go, table);
            }
            else
            {
                go.transform.localPosition = m_ToPos;
                go.transform.localEulerAngles = m_ToRot;
            }
        }
    }
}
