/*
 * Caches per-level reward entries as a lazily created singleton reached through getInstance.
 * Serialize rebuilds the whole cache from a server message list. The two RefreshVIPItem overloads
 * then patch entries that already exist, one with reward items and the other with claim status.
 * Lookups return null for unknown levels, and the refresh methods log an error instead of adding a
 * missing level, so Serialize must run before any refresh for a level.
 */
using System.Collections.Generic;
using LoveDance.Client.Network.VIP;
using UnityEngine;

namespace LoveDance.Client.Logic.VIP
{
    public class UCVIPData
    {
        int uCVIPLevel;

        private UCVIPData()
        {
        }

        static UCVIPData instance = null;
        public int UCVIPLevel
        {
            get { return uCVIPLevel; }
            set { uCVIPLevel = value; }
        }
        /// <summary>
        /// Creates the instance on first call with no locking; construction from outside is blocked
        /// by the private constructor.
        /// </summary>
        public static UCVIPData getInstance()
        {
            if (instance == null)
            {
                instance = new UCVIPData();
            }
            return instance;
        }

        /// <summary>
        /// Keyed by level; the SortedDictionary enumerates entries in ascending level order
        /// whatever order the server sent.
        /// </summary>
        SortedDictionary<int, UCVIPInfo> mUCVIPCacheDic = new SortedDictionary<int, UCVIPInfo>();
        public SortedDictionary<int, UCVIPInfo> UCVIPCacheDic
        {
            get { return mUCVIPCacheDic; }
        }

        /// <summary>
        /// Clears the cache first, so levels absent from the new list disappear. A null message is
        /// logged and skipped. For input levels [2, 1, 2], the result holds levels 1 and 2, with
        /// level 2 taken from the third message.
        /// </summary>
        public void Serialize(List<UCVIPInfoMsg> list)
        {
            mUCVIPCacheDic.Clear();
            int index = 0;
            int len = list.Count;
            for (; index < len; index++)
            {
                UCVIPInfoMsg msg = list[index];
                if (msg != null)
                {
                    UCVIPInfo ucvipInfo = new UCVIPInfo();
                    ucvipInfo.mLevel = msg.mLevel;
                    ucvipInfo.mStatus = (UCVIPRewardStatus)msg.mStatus;
                    // Dictionary Add throws on an existing key, so any earlier entry for the same
                    // level is removed first and the later duplicate wins.
                    if (mUCVIPCacheDic.ContainsKey(ucvipInfo.mLevel))
                        mUCVIPCacheDic.Remove(ucvipInfo.mLevel);
                    mUCVIPCacheDic.Add(ucvipInfo.mLevel, ucvipInfo);
                }
                else
                {
                    Debug.LogError("UCVIPData Serialize failed.UCVIPInfoMsg can not be null.");
                }
            }

        }

        /// <summary>
        /// Stores rewardList by reference, so later changes the caller makes to that list show up
        /// in the cached entry.
        /// </summary>
        public void RefreshVIPItem(int level, int lowLevel, List<Network.RewardItemElem> rewardList)
        {
            if (mUCVIPCacheDic.ContainsKey(level))
            {
                UCVIPInfo uCVIPInfo = mUCVIPCacheDic[level];
                if (uCVIPInfo != null)
                {
                    uCVIPInfo.mLowLevel = lowLevel;
                    uCVIPInfo.mRewardItems = rewardList;
                }
                else
                {
                    Debug.LogError("UCVIPInfo data can not be null,level=" + level);
                }
            }
            else
            {
                Debug.LogError("RefreshUCVIP failed 1.Can not find level=" + level);
            }
        }
        /// <summary>
        /// Only changes the status; low level and reward items set by the other overload are kept.
        /// </summary>
        public void RefreshVIPItem(int level, UCVIPRewardStatus status)
        {
            if (mUCVIPCacheDic.ContainsKey(level))
            {
                UCVIPInfo uCVIPInfo = mUCVIPCacheDic[level];
                if (uCVIPInfo != null)
                {
                    uCVIPInfo.mStatus = status;
                }
                else
                {
                    Debug.LogError("UCVIPInfo data can not be null,level=" + level);
                }
            }
            else
            {
                Debug.LogError("RefreshUCVIP failed 2.Can not find level=" + level);
            }
        }
        /// <summary>
        /// Returns null both for an unknown level and for a level stored with a null value.
        /// </summary>
        public UCVIPInfo GetUCVIPInfo(int level)
        {
            if (mUCVIPCacheDic.ContainsKey(level))
            {
                return mUCVIPCacheDic[level];
            }
            return null;
        }
    }
}
