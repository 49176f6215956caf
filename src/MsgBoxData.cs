using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Couple;
using LoveDance.Client.Network.MsgBox;
using UnityEngine;

/// <summary>
/// What the message box holds. Notices (MsgBoxInfo) come from events while playing: invitations,
/// rewards and tips (Message, kept until deleted, marked read when opened) and new mail or quests
/// (Function, used up when opened); the newest first, at most MsgBoxConst.MsgBox_MaxNum. The info
/// center's news (type 0) and social messages (type 1) are known by their keys (given with the
/// role, "Notification", and changed by the server), the newest first; their texts are fetched
/// from the server page by page and kept. Each change of the notices is broadcast as MSGBOX_CHANGE.
/// </summary>
public static class MsgBoxData
{
    private const byte INFO_TYPE_NEWS = 0;
    private const byte INFO_TYPE_SNS = 1;

    private static readonly List<MsgBoxInfo> s_MsgList = new List<MsgBoxInfo>();

    private static readonly List<InfoCenterKeyInfo> s_NewsKeys = new List<InfoCenterKeyInfo>();
    private static readonly List<InfoCenterKeyInfo> s_SnsKeys = new List<InfoCenterKeyInfo>();
    private static readonly Dictionary<uint, MsgNewsInfo> s_NewsInfos = new Dictionary<uint, MsgNewsInfo>();
    private static readonly Dictionary<uint, MsgSnsInfo> s_SnsInfos = new Dictionary<uint, MsgSnsInfo>();

    /// <summary>
    /// The update time of each news at which the player has seen it.
    /// </summary>
    private static readonly Dictionary<uint, uint> s_SeenNews = new Dictionary<uint, uint>();
    private static readonly Dictionary<uint, uint> s_SeenSns = new Dictionary<uint, uint>();

    public static int NewsCount
    {
        get { return s_NewsKeys.Count; }
    }

    public static int SnsCount
    {
        get { return s_SnsKeys.Count; }
    }

    /// <summary>
    /// Adds a notice that opens the window of uiFlag with wndData; strTxt is what the notice says
    /// (who sent it, or the function's name).
    /// </summary>
    public static void AddMsg(MsgBoxInfoType type, UIFlag uiFlag, object wndData, string strTxt)
    {
        MsgBoxInfo info = new MsgBoxInfo();
        info.m_Type = type;
        info.m_UIFlag = uiFlag;
        info.m_WndData = wndData;
        info.m_strTxt = strTxt == null ? string.Empty : strTxt;
        Add(info);
    }

    /// <summary>
    /// Adds a notice that, when opened, sends functionName to target with tipInfo.
    /// </summary>
    public static void AddTipMsg(MsgBoxInfoType type, string strTxt, object tipInfo, GameObject target, string functionName)
    {
        MsgBoxInfo info = new MsgBoxInfo();
        info.m_Type = type;
        info.m_UIFlag = UIFlag.UI_WndMsgEvent;
        info.m_WndData = tipInfo;
        info.m_strTxt = strTxt == null ? string.Empty : strTxt;
        info.m_Target = target;
        info.m_FunctionName = functionName;
        Add(info);
    }

    public static void DelMsg(MsgBoxInfo info)
    {
        if (s_MsgList.Remove(info))
        {
            Messenger.Broadcast("MSGBOX_CHANGE", MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }

    /// <summary>
    /// The notices, the newest first (a copy: changing it changes nothing here).
    /// </summary>
    public static List<MsgBoxInfo> GetMsgBoxList()
    {
        return new List<MsgBoxInfo>(s_MsgList);
    }

    /// <summary>
    /// How many notices have not been read.
    /// </summary>
    public static int GetUnreadCount()
    {
        return s_MsgList.FindAll(m => !m.m_bRead).Count;
    }

    /// <summary>
    /// The info center's keys given with the role: a ushort count, then each key.
    /// </summary>
    public static void SerializeMsgBoxData(NetReadBuffer buffer)
    {
        s_NewsKeys.Clear();
        s_SnsKeys.Clear();
        if (buffer == null)
        {
            return;
        }
        ushort count = buffer.GetUShort();
        for (int i = 0; i < count; ++i)
        {
            InfoCenterKeyInfo key = new InfoCenterKeyInfo();
            key.doDecode(buffer);
            AddKey(key);
        }
    }

    /// <summary>
    /// A notice given up without an answer answers no: an open couple application is refused.
    /// </summary>
    public static void RequestMsgToServer(MsgBoxInfo info)
    {
        CoupleApplyResData apply = info.m_WndData as CoupleApplyResData;
        if (info.m_UIFlag == UIFlag.UI_Couple_Accept && apply != null && !apply.m_IsResult)
        {
            GameMsg_C2S_RefuseCoupleApply refuse = new GameMsg_C2S_RefuseCoupleApply();
            refuse.m_RoleId = apply.m_RoleId;
            refuse.m_Reason = CoupleData.GetRefuseReason(1);
            NetworkMgr.SendMsg(refuse);
        }
    }

    public static void ClearMsgBoxCache()
    {
        s_MsgList.Clear();
        s_NewsKeys.Clear();
        s_SnsKeys.Clear();
        s_NewsInfos.Clear();
        s_SnsInfos.Clear();
        s_SeenNews.Clear();
        s_SeenSns.Clear();
    }

    public static void AddNewsInfo(MsgNewsInfo info)
    {
        s_NewsInfos[info.m_nID] = info;
    }

    public static void AddSnsInfo(MsgSnsInfo info)
    {
        s_SnsInfos[info.m_nID] = info;
    }

    public static void AddNewsMsg(InfoCenterKeyInfo key)
    {
        AddKey(key);
    }

    public static void AddSnsMsg(InfoCenterKeyInfo key)
    {
        AddKey(key);
    }

    /// <summary>
    /// The entry was changed: its kept text is fetched again when next shown.
    /// </summary>
    public static void ChangeNewsMsg(InfoCenterKeyInfo key)
    {
        AddKey(key);
        s_NewsInfos.Remove(key.m_nID);
    }

    public static void ChangeSnsMsg(InfoCenterKeyInfo key)
    {
        AddKey(key);
        s_SnsInfos.Remove(key.m_nID);
    }

    public static void DeleteNewsMsg(InfoCenterKeyInfo key)
    {
        s_NewsKeys.RemoveAll(k => k.m_nID == key.m_nID);
        s_NewsInfos.Remove(key.m_nID);
        s_SeenNews.Remove(key.m_nID);
    }

    public static void DeleteSnsMsg(InfoCenterKeyInfo key)
    {
        s_SnsKeys.RemoveAll(k => k.m_nID == key.m_nID);
        s_SnsInfos.Remove(key.m_nID);
        s_SeenSns.Remove(key.m_nID);
    }

    /// <summary>
    /// The ids of the news from the start-th on, at most count; null when there is none there.
    /// </summary>
    public static List<uint> GetNewsListRange(int start, int count)
    {
        return GetRange(s_NewsKeys, start, count);
    }

    public static List<uint> GetSnsListRange(int start, int count)
    {
        return GetRange(s_SnsKeys, start, count);
    }

    /// <summary>
    /// The ids whose text is not kept (to be fetched from the server).
    /// </summary>
    public static List<uint> CheckHasNewsData(List<uint> ids)
    {
        return ids.FindAll(id => !s_NewsInfos.ContainsKey(id));
    }

    public static List<uint> CheckHasSnsData(List<uint> ids)
    {
        return ids.FindAll(id => !s_SnsInfos.ContainsKey(id));
    }

    public static MsgNewsInfo GetNewsInfo(uint id)
    {
        MsgNewsInfo info;
        s_NewsInfos.TryGetValue(id, out info);
        return info;
    }

    public static MsgSnsInfo GetSnsInfo(uint id)
    {
        MsgSnsInfo info;
        s_SnsInfos.TryGetValue(id, out info);
        return info;
    }

    /// <summary>
    /// True when the player has not seen the news since it last changed; asking is seeing it.
    /// </summary>
    public static bool isNewNews(uint id)
    {
        return See(s_NewsKeys, s_SeenNews, id);
    }

    public static bool isNewSns(uint id)
    {
        return See(s_SnsKeys, s_SeenSns, id);
    }

    private static bool See(List<InfoCenterKeyInfo> keys, Dictionary<uint, uint> seenTimes, uint id)
    {
        InfoCenterKeyInfo key = keys.Find(k => k.m_nID == id);
        if (key == null)
        {
            return false;
        }
        uint seen;
        bool isNew = !seenTimes.TryGetValue(id, out seen) || seen < key.m_nUpdateTime;
        seenTimes[id] = key.m_nUpdateTime;
        return isNew;
    }

    private static void Add(MsgBoxInfo info)
    {
        info.m_bRead = false;
        info.m_fRevTime = DateTime.Now;
        s_MsgList.Insert(0, info);
        if (s_MsgList.Count > MsgBoxConst.MsgBox_MaxNum)
        {
            s_MsgList.RemoveRange(MsgBoxConst.MsgBox_MaxNum, s_MsgList.Count - MsgBoxConst.MsgBox_MaxNum);
        }
        Messenger.Broadcast("MSGBOX_CHANGE", MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// Puts the key first among the entries of its type (a key of the same id is replaced).
    /// </summary>
    private static void AddKey(InfoCenterKeyInfo key)
    {
        List<InfoCenterKeyInfo> keys;
        if (key.m_nType == INFO_TYPE_NEWS)
        {
            keys = s_NewsKeys;
        }
        else if (key.m_nType == INFO_TYPE_SNS)
        {
            keys = s_SnsKeys;
        }
        else
        {
            return;
        }
        keys.RemoveAll(k => k.m_nID == key.m_nID);
        int index = keys.FindIndex(k => k.m_nUpdateTime <= key.m_nUpdateTime);
        keys.Insert(index < 0 ? keys.Count : index, key);
    }

    private static List<uint> GetRange(List<InfoCenterKeyInfo> keys, int start, int count)
    {
        if (start < 0 || start >= keys.Count || count <= 0)
        {
            return null;
        }
        List<uint> ids = new List<uint>();
        for (int i = start; i < keys.Count && i < start + count; ++i)
        {
            ids.Add(keys[i].m_nID);
        }
        return ids;
    }
}
