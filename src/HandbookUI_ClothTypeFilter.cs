/*
 * Lays out the cloth-type filter buttons once, showing only the types the player's gender has
 * handbook items for, plus All. On every OnInit, it marks the button that matches the current
 * filter.
 */
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Handbook;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Handbook;
using UnityEngine;

public class HandbookUI_ClothTypeFilter : MonoBehaviour
{
    [SerializeField] HandbookUI_ClothTypeFilterBtn[] mArrayBtn;

    [SerializeField] UISimpleGrid m_Grid;

    private bool m_HasInit = false;
    /// <summary>
    /// 分类筛选的初始化
    /// </summary>
    public void OnInit(LoveDance.Client.Logic.Handbook.HandbookClothTypeFilter clothType)
    {
        // The layout runs on the first OnInit only; later calls just move the check mark.
        if (!m_HasInit)
        {
            m_HasInit = true;
            OnInitBtn();
        }

        for (int i = 0; i < mArrayBtn.Length; i++)
        {
            mArrayBtn[i].IsCheck = (clothType == mArrayBtn[i].ClothType);
        }
    }

    private void OnInitBtn()
    {
        int count = 0;

        var handbookData = new AllTypeHandbookData(CommonLogicData.MainPlayer.RoleAttr.IsBoy);

        for (int i = 0; i < mArrayBtn.Length; i++)
        {
            bool hasItem = handbookData.GetHandbookCountByType(mArrayBtn[i].ClothType) > 0;

            if (mArrayBtn[i].ClothType == LoveDance.Client.Logic.Handbook.HandbookClothTypeFilter.All)
            {
                hasItem = true;
            }
            // Hidden buttons take no grid slot, so the visible ones pack together without gaps.
            mArrayBtn[i].gameObject.SetActive(hasItem);

            if (hasItem)
            {
                AddItemToGrid(mArrayBtn[i].gameObject, count);
                ++count;
            }
        }
    }

    private void AddItemToGrid(GameObject go, int count)
    {
        // Fills rows left to right, then moves down: with MaxPerLine 4, count 5 lands at column 1,
        // row 1. A MaxPerLine of 0 or less keeps every button in one row.
        int posX = count;
        int posY = 0;

        if (m_Grid.MaxPerLine > 0)
        {
            posX = count % m_Grid.MaxPerLine;
            posY = count / m_Grid.MaxPerLine;
        }

        go.transform.localPosition = new Vector3(m_Grid.CellWidth * posX, -m_Grid.CellHeight * posY, 0f);
    }
}
