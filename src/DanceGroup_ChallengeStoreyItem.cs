/*
 * Draws one storey entry in the selection grid. UpdateStorey fills the index label, checks the
 * entry and requests its details when it matches the chosen storey, then loads the storey's atlas
 * and sets the icon. Hiding the entry clears it and releases the atlas it loaded.
 */
using UnityEngine;
using System.Collections;

using LoveDance.Client.Loader;

using LoveDance.Client.Network.DanceGroupChallenge;

public class DanceGroup_ChallengeStoreyItem : DragpanelItem
{
    // UI 元素
    [SerializeField]
    private UILabel m_LabelIndex;           // 序号
    [SerializeField]
    private UISprite m_SpriteState;         // 当前状态
    [SerializeField]
    private UISprite m_SpriteIcon;          // 谱子Icon
    [SerializeField]
    private UICheckboxExtern m_Checkbox;

    // 数据
    private DanceGroup_ChallengeStorey m_Control;
    /// <summary>
    /// The server index of this storey; 0 marks an empty item that ignores clicks.
    /// </summary>
    private int m_nCurIndex;                // 当前服务器Index
    /// <summary>
    /// Recorded only after the atlas loads successfully, so a release is paired only with a load
    /// that worked.
    /// </summary>
    private string m_strAtlasName = string.Empty;

    // Overwirte Item
    public override void OnHideItem()
    {
        // Clearing on hide lets the item be reused for another storey.
        base.OnHideItem();
        ClearStorey();
    }

    // Action
    public IEnumerator UpdateStorey(ChallengeStoreyBaseInfo storeyInfo,Transform rootTrans,DanceGroup_ChallengeStorey control)
    {
        if (storeyInfo != null)
        {
            m_Control = control;
            m_nCurIndex = storeyInfo.m_nStoreyIndex;
            m_LabelIndex.text = m_nCurIndex.ToString();

            // 选中状态
            m_Checkbox.radioButtonRoot = rootTrans;
            // Requesting details again for the chosen storey is harmless, because the controller
            // skips an index it has already requested.
            if( m_nCurIndex == control.m_nChoosedIndex )
            {
                m_Checkbox.CheckedInstantly = true;
                OnClickStoreyBtn();
            }

            // 图片
            // 1.底图  2. Icon
            IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(storeyInfo.m_strStoreyAtlasName);
            // Moves the asynchronous atlas load forward one frame at a time before reading the
            // atlas.
            while (itor.MoveNext())
            {
                yield return null;
            }
            UIAtlas tempAtlas = (UIAtlas)UIAtlasLoader.GetUIAtlas(storeyInfo.m_strStoreyAtlasName);
            if( tempAtlas != null )
            {
                m_strAtlasName = storeyInfo.m_strStoreyAtlasName;
                m_SpriteIcon.atlas = tempAtlas;
                m_SpriteIcon.spriteName = storeyInfo.m_strStoreyIconName;
            }
            else
            {
                Debug.LogError("Storey Atlas not Exist ! Atlas Name : " + storeyInfo.m_strStoreyAtlasName);
            }
        }
    }

    // 清除信息
    private void ClearStorey()
    {
        m_nCurIndex = 0;
        m_LabelIndex.text = string.Empty;
        m_SpriteIcon.atlas = null;
        // Only a checked item is detached from its radio group and unchecked.
        if(m_Checkbox.isChecked)
        {
            m_Checkbox.radioButtonRoot = null;
            m_Checkbox.CheckedInstantly = false;
        }
        if (!string.IsNullOrEmpty(m_strAtlasName)) 
        {
            UIAtlasLoader.ReleaseUIAtlas(m_strAtlasName);
            m_strAtlasName = string.Empty;
        }
    }

    // UI响应
    private void OnClickStoreyBtn()
    {
        // Needs a controller and a real index, both of which are set only by UpdateStorey.
        if ( m_Control != null && m_nCurIndex != 0)
        {
            m_Control.RequestStoreyInfo(m_nCurIndex);
        }
    }
}
