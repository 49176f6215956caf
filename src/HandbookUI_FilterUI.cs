/*
 * Shows at most one filter popup at a time. OnShowFilter animates the popup whose type matches out
 * from its button and collapses all others, and passing None, as close does, collapses every popup
 * configured with a type other than None. OnInit collapses them all at start.
 */
using System;
using System.Collections;
using UnityEngine;

public class HandbookUI_FilterUI : MonoBehaviour
{
    [SerializeField]
    private HandbookUI_Filter[] mFilterArray;

    /// <summary>
    /// One filter popup, configured per entry in the inspector with its type, root, source button
    /// and target local position.
    /// </summary>
    [Serializable]
    private class HandbookUI_Filter
    {
        [SerializeField]
        private HandbookUIClothFilterType mFilterType;
        [SerializeField]
        private GameObject mRoot;
        [SerializeField]
        private Transform mBtnGo;

        [SerializeField]
        private Vector3 m_ShowPos;

        public HandbookUIClothFilterType FilterType
        {
            get { return mFilterType; }
        }

        public void Init()
        {
            // The popup is hidden by shrinking it to near-zero scale rather than deactivating it.
            mRoot.transform.localScale = Vector3.one * 0.0001f;
        }

        public void Show(bool bShow)
        {
            float time = 0.3f;
            // The root always jumps to the button first. Showing then moves it to m_ShowPos over
            // 0.3 seconds while scaling to full size with a bounce, and hiding only shrinks it in
            // place.
            mRoot.transform.position = mBtnGo.position;
            if (bShow)
            {
                Hashtable posTable = new Hashtable();
                posTable.Add("islocal", true);
                posTable.Add("time", time);
                posTable.Add("position", m_ShowPos);
                iTween.MoveTo(mRoot, posTable);

                Hashtable scaleTable = new Hashtable();
                scaleTable.Add("islocal", true);
                scaleTable.Add("time", time);
                scaleTable.Add("easetype", iTween.EaseType.easeOutBounce);
                scaleTable.Add("scale", Vector3.one);
                iTween.ScaleTo(mRoot, scaleTable);
            }
            else
            {
                mRoot.transform.localScale = Vector3.one * 0.0001f;
            }
        }
    }

    public void OnShowFilter(HandbookUIClothFilterType filterType)
    {
        for (int i = 0; i < mFilterArray.Length; i++)
        {
            mFilterArray[i].Show(filterType == mFilterArray[i].FilterType);
        }
    }

    public void OnInit()
    {
        for (int i = 0; i < mFilterArray.Length; i++)
        {
            mFilterArray[i].Init();
        }
    }

    private void OnClickClose()
    {
        OnShowFilter(HandbookUIClothFilterType.None);
    }

    public enum HandbookUIClothFilterType
    {
        None = 0,
        EffectLevel,
        ClothType,
        Sort,
    }
}
