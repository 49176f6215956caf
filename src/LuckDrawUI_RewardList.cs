/*
 * Builds the reward list shown in the preview. For each prize tier from Orange down to White that
 * has prizes, it places a title and a grid of reward cells, with each tier starting below the
 * previous one. Titles and cells come from two pools that are emptied at the start of every Init,
 * and each cell is set up one frame step at a time before its tier is laid out. The nested layout
 * helper positions one tier and returns where the next tier begins.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Logic.LuckDraw;
using System.Collections.Generic;
using LoveDance.Client.Network.LuckDraw;
using LoveDance.Client.Common;

public class LuckDrawUI_RewardList : MonoBehaviour {

    [SerializeField]
    private int m_ItemWidth;

    [SerializeField]
    private int m_ItemHeight;

    /// <summary>
    /// Cells per row; zero or less puts every cell of a tier in a single row.
    /// </summary>
    [SerializeField]
    private int m_ItemMaxPerline;

    [SerializeField]
    private int m_TitleHeight;

    [SerializeField]
    private GameObject m_ItemPreb;

    [SerializeField]
    private GameObject m_TitlePrefab;

    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    [SerializeField]
    private Transform m_ItemParent;

    [SerializeField]
    private LuckDrawUI_Preview m_PreviewCtrl;

    private ItemCache<LuckDrawUI_RewardItem> m_RewardItemCache;
    private ItemCache<LuckDrawUI_RewardTitle> m_RewardTitleCache;
    /// <summary>
    /// Local position where the next tier's title goes; reset to zero by ResetList.
    /// </summary>
    private Vector3 m_InitPos = Vector3.zero;
    
	public IEnumerator Init()
    {
        ResetList();
        
        IEnumerator itor = null;

        DrawRewardZonePosUtility zonPosUtility = new DrawRewardZonePosUtility(m_TitleHeight, m_ItemWidth, m_ItemHeight, m_ItemMaxPerline);
        // Runs over every enum value from Orange down to White by numeric value; tiers with no
        // prizes get no title.
        for (ELuckDrawItemType type = ELuckDrawItemType.Orange; type >= ELuckDrawItemType.White; --type)
        {
            List<LuckDrawPrizeBase> drawItemList = LuckDrawData.GetByType(type);

            if (drawItemList.Count > 0)
            {
                LuckDrawUI_RewardTitle title = m_RewardTitleCache.OccupyItem();
                title.SetTitle(type);

                List<Transform> itemList = new List<Transform>();
                for (int i = 0; i < drawItemList.Count; ++i)
                {
                    LuckDrawUI_RewardItem item = m_RewardItemCache.OccupyItem();

                    if (item != null)
                    {
                        // Pooled cells keep their binding between calls, so InitItem runs once per
                        // cell instance.
                        if (item.HasInit() == false)
                        {
                            item.InitItem(m_ParentPanel, m_PreviewCtrl);
                        }
                        itemList.Add(item.transform);
                        itor = item.SetLuckDrawItem(drawItemList[i]);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
                
                // Layout happens only after all cells of the tier are filled.
                m_InitPos = zonPosUtility.ZoneGridResetpos(m_InitPos, title.transform, itemList);
            }
        }
        

        m_ParentPanel.ResetPosition();
	}

    private void ResetList()
    {
        if (m_RewardItemCache == null)
        {
            m_RewardItemCache = new ItemCache<LuckDrawUI_RewardItem>(m_ItemPreb, m_ItemParent);
        }

        if (m_RewardTitleCache == null)
        {
            m_RewardTitleCache = new ItemCache<LuckDrawUI_RewardTitle>(m_TitlePrefab, m_ItemParent);
        }

        m_RewardItemCache.ResetCache();
        m_RewardTitleCache.ResetCache();

        m_InitPos = Vector3.zero;
    }

    private class DrawRewardZonePosUtility
    {
        private int m_TitleHeight;
        private int m_ItemHeight;
        private int m_ItemWidth;
        private int m_MaxPerline;

        public DrawRewardZonePosUtility(int titleHeight,int itemWidth,int itemHeight,int maxPerline)
        {
            m_TitleHeight = titleHeight;
            m_ItemWidth = itemWidth;
            m_ItemHeight = itemHeight;
            m_MaxPerline = maxPerline;
        }

        public Vector3 ZoneGridResetpos(Vector3 initPos, Transform title, List<Transform> itemList)
        {
            Vector3 resultPos = initPos;
            int line = 0;
            int col = 0;
            int nTotalHeight = 0;

            title.localPosition = Vector3.zero;
            title.localPosition += initPos;
            initPos.y -= m_TitleHeight;
            nTotalHeight += m_TitleHeight;

            for (int i = 0; i < itemList.Count; ++i)
            {
                // line is the column (i mod the per-row count) and col the row (i div the per-row
                // count); e.g. with 4 per row, i 5 is column 1, row 1.
                line = i;
                if (m_MaxPerline > 0)
                {
                    line = (i) % m_MaxPerline;
                    col = ( i ) / m_MaxPerline;
                }

                itemList[i].localPosition = new Vector3(m_ItemWidth * line, -m_ItemHeight * col, 0);
                itemList[i].localPosition += initPos;

                // Ends as the y of the last cell, which sits in the lowest row.
                resultPos.y = itemList[i].localPosition.y;
            }
            // E.g. title 40, item 100×120, 4 per row, start y 0: six items sit at y -40 and -160,
            // so the next start is -160 - 40 - (120 - 40) = -280.
            resultPos.y -= m_TitleHeight ; 
            resultPos.y -= (m_ItemHeight - m_TitleHeight);

            // The two subtractions add up to one item height, so the next tier's title starts one
            // item height below the top of this tier's last row; x stays at the incoming start.
            return resultPos;
        }
    }
}
