/*
 * Holds the handbook's server data and builds filtered, sorted lists of handbook entries for
 * display. HandbookData is a static store: Serialize appends the entries of each message until one
 * flags the end, the Change methods adjust like, dislike and collect counts locally with a floor
 * of zero, and DestroyData wipes everything. HandbookSeed, CollectHandbookSeed and
 * SearchHandbookSeed implement IHandbookSeed to pick entries from the static handbook table by
 * filters, a saved id list or a name search. AllTypeHandbookData groups entries that fit the
 * player's sex by clothing category so per-category counts can be read.
 */
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Handbook;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Handbook;
using LoveDance.Client.Data.Item;

namespace LoveDance.Client.Logic.Handbook
{
    public class HandbookData
    {
        /// <summary>
        /// Turns true only after a message flagged m_IsEnd has been serialized, and returns to
        /// false in DestroyData; while false, the list may hold a partial set from earlier
        /// messages.
        /// </summary>
        public static bool HasGetHandbookInfo = false;

        /// <summary>
        /// 图书馆的数据
        /// </summary>
        public static List<CHandbookMsgInfo> mListHandbookMsgInfo = new List<CHandbookMsgInfo>();

        /// <summary>
        /// Appends each entry of the message in order without checking for ids already present, so
        /// a repeated id leaves two entries and lookups find the earlier one. A null message
        /// changes neither the list nor the flag.
        /// </summary>
        public static void Serialize(GameMsg_S2C_RequestHandbookCostumeInfo msg)
        {
            if (msg != null)
            {
                for (int i = 0; i < msg.mListHandbookMsgInfo.Count; i++)
                {
                    mListHandbookMsgInfo.Add(msg.mListHandbookMsgInfo[i]);
                }
            }

            // Tested after the append, so the entries of the final message are already in the list
            // when HasGetHandbookInfo turns true.
            if (msg != null && msg.m_IsEnd)
            {
                HasGetHandbookInfo = true;
            }
        }

        /// <summary>
        /// 每次离开登录场景时,将图书馆的数据(点赞,点踩,收藏)重新清空
        /// </summary>
        public static void DestroyData()
        {
            // Clearing both the flag and the list means the next round of Serialize calls starts
            // from an empty list instead of adding to old counts.
            HasGetHandbookInfo = false;
            mListHandbookMsgInfo.Clear();
        }

        /// <summary>
        /// 根据道具ID获取图书馆的数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static CHandbookMsgInfo GetHandbookMsgInfoById(uint id)
        {
            // Linear scan that returns the first entry with a matching mHandbookID, or null when
            // none matches, as happens for every id before any data has arrived.
            for (int i = 0; i < mListHandbookMsgInfo.Count; i++)
            {
                if (mListHandbookMsgInfo[i].mHandbookID == id)
                {
                    return mListHandbookMsgInfo[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Applies a signed change to an id's like count, adding a new entry holding only the id
        /// when there is none, so local likes can be recorded before or without server data.
        /// </summary>
        public static void ChangeHandbookLikeAmount(uint id, int count)
        {
            CHandbookMsgInfo data = GetHandbookMsgInfoById(id);
            if (data == null)
            {
                data = new CHandbookMsgInfo();
                data.mHandbookID = id;
                mListHandbookMsgInfo.Add(data);
            }

            // Counts are floored at zero: a count of 2 changed by -5 gives -3, which is stored as
            // 0, while a count of 2 changed by +1 gives 3.
            data.mLikeAmount += count;
            if (data.mLikeAmount < 0)
            {
                data.mLikeAmount = 0;
            }
        }

        /// <summary>
        /// Same find-or-add and zero floor as the like count, applied to mDislikeAmount.
        /// </summary>
        public static void ChangeHandbookDislikeAmount(uint id, int count)
        {
            CHandbookMsgInfo data = GetHandbookMsgInfoById(id);
            if (data == null)
            {
                data = new CHandbookMsgInfo();
                data.mHandbookID = id;
                mListHandbookMsgInfo.Add(data);
            }

            data.mDislikeAmount += count;
            if (data.mDislikeAmount < 0)
            {
                data.mDislikeAmount = 0;
            }
        }

        /// <summary>
        /// Same find-or-add and zero floor, applied to mCollectAmount.
        /// </summary>
        public static void ChangeHandbookCollectAmount(uint id, int count)
        {
            CHandbookMsgInfo data = GetHandbookMsgInfoById(id);
            if (data == null)
            {
                data = new CHandbookMsgInfo();
                data.mHandbookID = id;
                mListHandbookMsgInfo.Add(data);
            }

            data.mCollectAmount += count;
            if (data.mCollectAmount < 0)
            {
                data.mCollectAmount = 0;
            }
        }

        /// <summary>
        /// An id with no entry reads as 0, so items the server never reported rank as having no
        /// likes when sorting.
        /// </summary>
        public static int GetLikeAmount(uint id)
        {
            CHandbookMsgInfo data = GetHandbookMsgInfoById(id);
            if (data != null)
            {
                return data.mLikeAmount;
            }

            return 0;
        }

        public static int GetDislikeAmount(uint id)
        {
            CHandbookMsgInfo data = GetHandbookMsgInfoById(id);
            if (data != null)
            {
                return data.mDislikeAmount;
            }

            return 0;
        }

        /// <summary>
        /// Returns 0 for an id with no entry, matching GetLikeAmount and GetDislikeAmount.
        /// </summary>
        public static int GetCollectmount(uint id)
        {
            CHandbookMsgInfo data = GetHandbookMsgInfoById(id);
            if (data != null)
            {
                return data.mCollectAmount;
            }

            return 0;
        }
    }

    /// <summary>
    /// Filters the whole static handbook table by effect level, clothing category and the player's
    /// sex, then orders the result by the chosen sort type. All settings are fixed in the
    /// constructor, so a different filter needs a new instance.
    /// </summary>
    public class HandbookSeed : IHandbookSeed
    {
        /// <summary>
        /// 道具的特效等级
        /// </summary>
        EffectLevel mEffectLevel;
        /// <summary>
        /// 道具的类型
        /// </summary>
        HandbookClothTypeFilter mClothType = HandbookClothTypeFilter.All;
        /// <summary>
        /// 道具的排序
        /// </summary>
        HandbookSortType mHandbookSortType;

        /// <summary>
        /// Governs sex-restricted items: Male-only items fail when this is false, Female-only items
        /// fail when it is true, and items with any other m_SexNeed pass.
        /// </summary>
        bool m_IsBoy;

        public HandbookSeed(EffectLevel effectLevel, HandbookClothTypeFilter clothType, HandbookSortType sortType, bool isBoy)
        {
            mEffectLevel = effectLevel;
            mClothType = clothType;
            mHandbookSortType = sortType;
            m_IsBoy = isBoy;
        }

        #region IHandbookSeed接口实现

        /// <summary>
        /// Builds a new list on each call from the entries that pass CheckConform, so sorting it
        /// leaves the order of the shared static table untouched.
        /// </summary>
        public List<CHandbookInfo> GetHandbookInfoList()
        {
            List<CHandbookInfo> listHandbookInfo = new List<CHandbookInfo>();

            List<CHandbookInfo> listAllHandbookInfo = LoveDance.Client.Data.StaticData.HandbookInfoMgr.ListHandbookInfo;
            bool IsConform = false;

            for (int i = 0; i < listAllHandbookInfo.Count; i++)
            {
                IsConform = CheckConform(listAllHandbookInfo[i]);
                if (IsConform)
                {
                    listHandbookInfo.Add(listAllHandbookInfo[i]);
                }
            }

            SortHandbookInfoList(listHandbookInfo);

            return listHandbookInfo;
        }
        #endregion

        /// <summary>
        /// 对图书馆信息列表进行排序
        /// </summary>
        private void SortHandbookInfoList(List<CHandbookInfo> listHandbookInfo)
        {
            // Sorts by effect level, highest first. Each following Sort reorders the whole list by
            // its own key, and List.Sort is unstable, so entries that tie under a later key need
            // not keep this order.
            listHandbookInfo.Sort(delegate(CHandbookInfo a, CHandbookInfo b)
            {
                return b.mEffectLevel.CompareTo(a.mEffectLevel);
            });

            // Grouping by category happens only under the All filter, since any other filter
            // leaves just one category in the list; groups follow the enum's underlying values.
            if (mClothType == HandbookClothTypeFilter.All)
            {
                listHandbookInfo.Sort(delegate(CHandbookInfo a, CHandbookInfo b)
                {
                    return GetHandbookClothType(a).CompareTo(GetHandbookClothType(b));
                });
            }

            // When one of these sort types is set, its sort runs last and decides the final order
            // over the two sorts above; any other value leaves the result of those sorts.
            if (mHandbookSortType == HandbookSortType.NewFront)
            {
                // 拥有道具按照ID由大到小
                listHandbookInfo.Sort(delegate(CHandbookInfo a, CHandbookInfo b)
                {
                    return b.ID.CompareTo(a.ID);
                });

            }
            else if (mHandbookSortType == HandbookSortType.OldFront)
            {
                // 拥有道具按照拥有时间从早到晚(ID从小到大)
                listHandbookInfo.Sort(delegate(CHandbookInfo a, CHandbookInfo b)
                {
                    return a.ID.CompareTo(b.ID);
                });
            }
            else if (mHandbookSortType == HandbookSortType.Like)
            {
                // 按点赞数排序
                listHandbookInfo.Sort(delegate(CHandbookInfo a, CHandbookInfo b)
                {
                    // ID descending first, then like count highest first; counts are looked up by
                    // mItemType, and an entry missing from HandbookData counts as 0.
                    return b.ID.CompareTo(a.ID);
                });
                listHandbookInfo.Sort(delegate(CHandbookInfo a, CHandbookInfo b)
                {
                    return HandbookData.GetLikeAmount(b.mItemType).CompareTo(HandbookData.GetLikeAmount(a.mItemType));
                });
            }
            else if (mHandbookSortType == HandbookSortType.Dislike)
            {
                // 按点踩数排序
                listHandbookInfo.Sort(delegate(CHandbookInfo a, CHandbookInfo b)
                {
                    return b.ID.CompareTo(a.ID);
                });
                // Same two steps as the Like case, keyed on the dislike count.
                listHandbookInfo.Sort(delegate(CHandbookInfo a, CHandbookInfo b)
                {
                    return HandbookData.GetDislikeAmount(b.mItemType).CompareTo(HandbookData.GetDislikeAmount(a.mItemType));
                });
            }
            else if (mHandbookSortType == HandbookSortType.Collect)
            {
                // 按收藏数排序
                listHandbookInfo.Sort(delegate(CHandbookInfo a, CHandbookInfo b)
                {
                    return b.ID.CompareTo(a.ID);
                });
                // Same two steps, keyed on the collect count through GetCollectmount.
                listHandbookInfo.Sort(delegate(CHandbookInfo a, CHandbookInfo b)
                {
                    return HandbookData.GetCollectmount(b.mItemType).CompareTo(HandbookData.GetCollectmount(a.mItemType));
                });
            }
        }

        /// <summary>
        /// 根据图书馆信息获取属于哪一类的类型
        /// </summary>
        /// <param name="handBookInfo"></param>
        /// <returns></returns>
        private HandbookClothTypeFilter GetHandbookClothType(CHandbookInfo handBookInfo)
        {
            // Looks the item up by ID and tests item kinds in a fixed order, taking the first
            // match, so an item for which several tests return true gets the earliest listed
            // category. Begin is returned when the item is missing (after logging) or matches no
            // test.
            CItemInfo itemInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(handBookInfo.ID);
            HandbookClothTypeFilter CurrClothType = HandbookClothTypeFilter.Begin;
            if (itemInfo != null)
            {

                if (itemInfo.IsItemCloth_Type_Hair())
                {
                    CurrClothType = HandbookClothTypeFilter.Hair;
                }
                else if (itemInfo.IsItemCloth_Type_Body())
                {
                    CurrClothType = HandbookClothTypeFilter.Coat;
                }
                else if (itemInfo.IsItemCloth_Type_Leg())
                {
                    CurrClothType = HandbookClothTypeFilter.Pant;
                }
                else if (itemInfo.IsItemCloth_Type_Feet())
                {
                    CurrClothType = HandbookClothTypeFilter.Shoes;
                }
                else if (itemInfo.IsItemCloth_Type_LeftHand() || itemInfo.IsItemCloth_Type_RightHand())
                {
                    CurrClothType = HandbookClothTypeFilter.Hand;
                }
                else if (itemInfo.IsItemCloth_Type_Wing())
                {
                    CurrClothType = HandbookClothTypeFilter.Wing;
                }
                else if (itemInfo.IsBadge())
                {
                    CurrClothType = HandbookClothTypeFilter.Badge;
                }
                else if (itemInfo.IsItemCloth_Type_Shoulders() || itemInfo.IsItemCloth_Type_Wrist() 
                    || itemInfo.IsItemCloth_Type_Face() || itemInfo.IsItemCapsule_Type_Cap()
                    || itemInfo.IsItemCloth_Type_Facial_Content() || itemInfo.IsItemCloth_Type_Gloves()
                    || itemInfo.IsItemCloth_Type_Hip() || itemInfo.IsItemCloth_Type_Skin() 
                    || itemInfo.IsItemCloth_Type_Socks())
                {
                    CurrClothType = HandbookClothTypeFilter.Other;
                }
                else if (itemInfo.IsWeddingRing())
                {
                    CurrClothType = HandbookClothTypeFilter.WeddingRing;
                }
                
            }
            else
            {
                UnityEngine.Debug.LogError("GetHandbookClothType Error,donot exit iteminfo in itemmgr,itemType is : " + handBookInfo.ID);
            }


            return CurrClothType;
        }

        private bool CheckConform(CHandbookInfo info)
        {
            // Starts true, and three checks can only clear it: effect level (skipped under All),
            // category (skipped under All) and sex. All three run even after one has failed, and
            // the &= true branches leave the value as it is.
            bool isConform = true;
             
            if (mEffectLevel == EffectLevel.All)
            {
                isConform &= true;
            }
            else if ((int)mEffectLevel == info.mEffectLevel)
            {
                isConform &= true;
            }
            else
            {
                isConform = false;
            }

            if (mClothType == HandbookClothTypeFilter.All)
            {
                isConform &= true;
            }
            else
            {
                // For an item missing from ItemDataMgr this call logs an error and yields Begin,
                // and the item is rejected again below, so it logs twice.
                HandbookClothTypeFilter clothType = GetHandbookClothType(info);
                if (clothType == mClothType)
                {
                    isConform &= true;
                }
                else
                {
                    isConform = false;
                }
            }

            // An item absent from ItemDataMgr is always rejected, whatever the other filters
            // decided.
            CItemInfo itemInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(info.ID);
            if (itemInfo != null)
            {
                if (itemInfo.m_SexNeed == Sex_Type.Male)
                {
                    if (!m_IsBoy)
                    {
                        isConform = false;
                    }
                }
                else if (itemInfo.m_SexNeed == Sex_Type.Female)
                {
                    if (m_IsBoy)
                    {
                        isConform = false;
                    }
                }
            }
            else
            {
                isConform = false;
                UnityEngine.Debug.LogError("GetHandbookClothType Error,donot exit iteminfo in itemmgr,itemType is : " + info.ID);
            }
            
            return isConform;
        }
    }

    /// <summary>
    /// 收藏界面的数据
    /// </summary>
    public class CollectHandbookSeed : IHandbookSeed
    {
        /// <summary>
        /// Kept by reference, so changes the caller makes to the list afterwards appear in the next
        /// GetHandbookInfoList call.
        /// </summary>
        List<uint> mListCollectId;

        public CollectHandbookSeed(List<uint> listCollectId)
        {
            mListCollectId = listCollectId;
        }
        #region IHandbookSeed接口实现

        /// <summary>
        /// Returns entries in the order of the id list, skipping ids for which GetHandBookInfo
        /// returns null. A repeated id gives a repeated entry, no sex filter or sort is applied,
        /// and a null id list gives an empty list.
        /// </summary>
        public List<CHandbookInfo> GetHandbookInfoList()
        {
            List<CHandbookInfo> listHandbookInfo = new List<CHandbookInfo>();

            if (mListCollectId != null)
            {
                for (int i = 0; i < mListCollectId.Count; i++)
                {
                    CHandbookInfo info = LoveDance.Client.Data.StaticData.HandbookInfoMgr.GetHandBookInfo(mListCollectId[i]);
                    if (info != null)
                    {
                        listHandbookInfo.Add(info);
                    }
                }
            }
            
            return listHandbookInfo;
        }
        #endregion
    }

    /// <summary>
    /// 搜索的数据
    /// </summary>
    public class SearchHandbookSeed : IHandbookSeed
    {
        /// <summary>
        /// Matched as a substring of the item name with string.Contains, which compares ordinally
        /// and case-sensitively and throws if this is null.
        /// </summary>
        string mGoodsName = string.Empty;

        bool m_IsBoy;

        public SearchHandbookSeed(string goodsName, bool isBoy)
        {
            mGoodsName = goodsName;
            m_IsBoy = isBoy;
        }
        #region IHandbookSeed接口实现

        /// <summary>
        /// Looks each entry's item up by mItemType rather than ID, and drops entries whose item is
        /// missing without logging. It keeps those passing the sex and name checks and orders the
        /// matches by ID, highest first.
        /// </summary>
        public List<CHandbookInfo> GetHandbookInfoList()
        {
            List<CHandbookInfo> listHandbookInfo = new List<CHandbookInfo>();

            List<CHandbookInfo> listAllHandbookInfo = LoveDance.Client.Data.StaticData.HandbookInfoMgr.ListHandbookInfo;

            for (int i = 0; i < listAllHandbookInfo.Count; i++)
            {
                CItemInfo itemInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(listAllHandbookInfo[i].mItemType);
                if (itemInfo != null)
                {
                    if (CheckSex(itemInfo, listAllHandbookInfo[i]))
                    {
                        if (itemInfo.m_strName.Contains(mGoodsName))
                        {
                            listHandbookInfo.Add(listAllHandbookInfo[i]);
                        }
                    }
                }
            }

            listHandbookInfo.Sort(delegate(CHandbookInfo a, CHandbookInfo b)
            {
                return b.ID.CompareTo(a.ID);
            });

            return listHandbookInfo;
        }

        /// <summary>
        /// Same sex rule as HandbookSeed: only items restricted to the other sex fail, and items
        /// without a Male or Female requirement pass.
        /// </summary>
        private bool CheckSex(CItemInfo itemInfo, CHandbookInfo info)
        {
            bool isConform = true;

            if (itemInfo.m_SexNeed == Sex_Type.Male)
            {
                if (!m_IsBoy)
                {
                    isConform = false;
                }
            }
            else if (itemInfo.m_SexNeed == Sex_Type.Female)
            {
                if (m_IsBoy)
                {
                    isConform = false;
                }
            }
            return isConform;
        }
        #endregion
    }

    /// <summary>
    /// 每个服装类型的一个图书馆信息
    /// </summary>
    public class AllTypeHandbookData
    {
        /// <summary>
        /// 图书馆合乎本性别的,且可以被展示的信息<ClothType, List<CHandbookInfo>>
        /// </summary>
        private Dictionary<HandbookClothTypeFilter, List<CHandbookInfo>> m_DicHandbookInfo = new Dictionary<HandbookClothTypeFilter, List<CHandbookInfo>>();

        bool m_IsBoy;

        /// <summary>
        /// The category map is built once here from the static table, so the counts reflect the
        /// table at construction and a new instance is needed to see later changes.
        /// </summary>
        public AllTypeHandbookData(bool isBoy)
        {
            m_IsBoy = isBoy;
            GenerateHandbookInfoDic();
        }

        /// <summary>
        /// A category with no matching entries has no key and reads as 0; GetHandbookClothType here
        /// never yields All, so asking for All also returns 0.
        /// </summary>
        public int GetHandbookCountByType(HandbookClothTypeFilter clothType)
        {
            if (m_DicHandbookInfo.ContainsKey(clothType))
            {
                return m_DicHandbookInfo[clothType].Count;
            }

            return 0;
        }

        /// <summary>
        /// Walks the whole static table once, keeping entries that pass the sex check and appending
        /// each to its category's list, which is created on first use. For example, two hair items
        /// and one coat item give Hair 2 and Coat 1.
        /// </summary>
        private void GenerateHandbookInfoDic()
        {
            List<CHandbookInfo> listAllHandbookInfo = LoveDance.Client.Data.StaticData.HandbookInfoMgr.ListHandbookInfo;
            bool IsConform = false;

            for (int i = 0; i < listAllHandbookInfo.Count; i++)
            {
                IsConform = CheckConform(listAllHandbookInfo[i]);
                if (IsConform)
                {
                    HandbookClothTypeFilter clothType = GetHandbookClothType(listAllHandbookInfo[i]);
                    if (!m_DicHandbookInfo.ContainsKey(clothType))
                    {
                        m_DicHandbookInfo.Add(clothType, new List<CHandbookInfo>());
                    }
                    m_DicHandbookInfo[clothType].Add(listAllHandbookInfo[i]);
                }
            }
        }

        /// <summary>
        /// Applies only the sex rule. An item missing from ItemDataMgr is rejected without the
        /// error log HandbookSeed writes, so the Begin key holds only found items that match no
        /// category.
        /// </summary>
        private bool CheckConform(CHandbookInfo info)
        {
            bool isConform = true;

            CItemInfo itemInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(info.ID);
            if (itemInfo != null)
            {
                if (itemInfo.m_SexNeed == Sex_Type.Male)
                {
                    if (!m_IsBoy)
                    {
                        isConform = false;
                    }
                }
                else if (itemInfo.m_SexNeed == Sex_Type.Female)
                {
                    if (m_IsBoy)
                    {
                        isConform = false;
                    }
                }
            }
            else
            {
                isConform = false;
            }

            return isConform;
        }

        /// <summary>
        /// Same category mapping as HandbookSeed.GetHandbookClothType, minus the log for a missing
        /// item; the two copies must be changed together, or the counts here will disagree with the
        /// filtered lists.
        /// </summary>
        private HandbookClothTypeFilter GetHandbookClothType(CHandbookInfo handBookInfo)
        {
            CItemInfo itemInfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID(handBookInfo.ID);
            HandbookClothTypeFilter CurrClothType = HandbookClothTypeFilter.Begin;
            if (itemInfo != null)
            {

                if (itemInfo.IsItemCloth_Type_Hair())
                {
                    CurrClothType = HandbookClothTypeFilter.Hair;
                }
                else if (itemInfo.IsItemCloth_Type_Body())
                {
                    CurrClothType = HandbookClothTypeFilter.Coat;
                }
                else if (itemInfo.IsItemCloth_Type_Leg())
                {
                    CurrClothType = HandbookClothTypeFilter.Pant;
                }
                else if (itemInfo.IsItemCloth_Type_Feet())
                {
                    CurrClothType = HandbookClothTypeFilter.Shoes;
                }
                else if (itemInfo.IsItemCloth_Type_LeftHand() || itemInfo.IsItemCloth_Type_RightHand())
                {
                    CurrClothType = HandbookClothTypeFilter.Hand;
                }
                else if (itemInfo.IsItemCloth_Type_Wing())
                {
                    CurrClothType = HandbookClothTypeFilter.Wing;
                }
                else if (itemInfo.IsBadge())
                {
                    CurrClothType = HandbookClothTypeFilter.Badge;
                }
                else if (itemInfo.IsItemCloth_Type_Shoulders() || itemInfo.IsItemCloth_Type_Wrist()
                    || itemInfo.IsItemCloth_Type_Face() || itemInfo.IsItemCapsule_Type_Cap()
                    || itemInfo.IsItemCloth_Type_Facial_Content() || itemInfo.IsItemCloth_Type_Gloves()
                    || itemInfo.IsItemCloth_Type_Hip() || itemInfo.IsItemCloth_Type_Skin()
                    || itemInfo.IsItemCloth_Type_Socks())
                {
                    CurrClothType = HandbookClothTypeFilter.Other;
                }
                else if (itemInfo.IsWeddingRing())
                {
                    CurrClothType = HandbookClothTypeFilter.WeddingRing;
                }

            }
            return CurrClothType;
        }
    }
}
