using UnityEngine;
using LoveDance.Client.Logic.MagicArray;

/// <summary>
/// An entry of the magic array exchange: the item and how many exchange coins it costs.
/// </summary>
public class MagicArray_ExchangeItem : MonoBehaviour
{
    [SerializeField]
    private GlobUI_GoodsItem m_Goods;
    [SerializeField]
    private UILabel m_LabelCost;

    public void SetExchange(MagicArrayExchangeInfo info)
    {
        m_Goods.InitGlobItem(info.m_ExchangeItem.m_nItemID, info.m_ExchangeItem.m_nCount, info.m_ExchangeItem.m_nMatune);
        m_LabelCost.text = info.m_nCostCount.ToString();
    }
}
