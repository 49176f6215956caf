using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Mall;

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// The goods the mall's paged grid (the UIOverlappedGrid beside it, whose MallGoodsUnit pages
    /// read GoodsList) shows: those of the types and money asked for, or whose name holds the
    /// searched text, of the sex shown, sorted as SortStateFitler says.
    /// </summary>
    [RequireComponent(typeof(UIOverlappedGrid))]
    public class MallGoodsGrid : MonoBehaviour
    {
        [SerializeField]
        private UIMallControl m_MallControl = null;
        [SerializeField]
        private UILabel m_PageLabel = null;

        private List<MallGood> m_GoodsList = new List<MallGood>();
        private GoodsType[] m_GoodsTypes = null;
        private GoodsCoinCategory m_CoinType = GoodsCoinCategory.ALL;
        private string m_GoodsName = null;

        public bool Loading = false;

        public UIMallControl MallControl
        {
            get { return m_MallControl; }
        }

        public List<MallGood> GoodsList
        {
            get { return m_GoodsList; }
        }

        public int TotalGoodsCount
        {
            get { return m_GoodsList.Count; }
        }

        public void UpdatePageLabel(int curPage, int totalPage)
        {
            m_PageLabel.text = (curPage + 1) + "/" + totalPage;
        }

        public void RefreshGoods_ByTypeArray(GoodsType[] goodsTypes, GoodsCoinCategory coinType)
        {
            m_GoodsTypes = goodsTypes;
            m_CoinType = coinType;
            m_GoodsName = null;
            Rebuild();
            GetComponent<UIOverlappedGrid>().InitGrid(1);
        }

        public void RefreshGoods_ByGoodsName(string goodsName)
        {
            m_GoodsName = goodsName.Trim();
            Rebuild();
            GetComponent<UIOverlappedGrid>().InitGrid(1);
        }

        public void RefreshGoods_BySortState()
        {
            Rebuild();
            GetComponent<UIOverlappedGrid>().InitGrid(1);
        }

        /// <summary>
        /// The cards of the page shown refresh their buttons (a goods tried on or taken off, the cart bought).
        /// </summary>
        public void RefreshList()
        {
            GetComponent<UIOverlappedGrid>().RefreshCell();
        }

        /// <summary>
        /// Back to the first page.
        /// </summary>
        public void ResetGrid()
        {
            GetComponent<UIOverlappedGrid>().InitGrid(1);
        }

        void Rebuild()
        {
            List<MallGood> goods;
            if (m_GoodsName != null)
            {
                goods = MallGoodsData.GetGoodsListByTypeArray(GoodsCategory.All.GoodsTypes, GoodsCoinCategory.ALL);
                goods = goods.FindAll(g => g.m_ItemInfo != null && g.m_ItemInfo.m_strName.Contains(m_GoodsName));
            }
            else if (m_GoodsTypes != null)
            {
                goods = MallGoodsData.GetGoodsListByTypeArray(m_GoodsTypes, m_CoinType);
            }
            else
            {
                goods = new List<MallGood>();
            }
            goods = goods.FindAll(MallGenderFilter.Pass);
            if (SortStateFitler.SortState == SortType.SortType_Price_UP)
            {
                goods.Sort((a, b) => a.ShowPrice.CompareTo(b.ShowPrice));
            }
            else if (SortStateFitler.SortState == SortType.SortType_Price_Down)
            {
                goods.Sort((a, b) => b.ShowPrice.CompareTo(a.ShowPrice));
            }
            m_GoodsList = goods;
        }
    }
}
