/*
 * Queues reward windows by UI id and releases them one at a time from a periodic poll. RegistUI
 * files a QueueInfo under its UIFlag. Every tenth frame, ShowUI takes the last entry of each list
 * whose UI is neither caching nor showing, and either shows it or hands it to the message box. Ids
 * whose lists have emptied are then dropped. Because entries leave from the end, the insert
 * position in RegistUI sets the display order.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;

class QueueInfo
{
    public object           m_ObjData = null;
    public bool             m_IsAddToBox = false;
    public MsgBoxInfoType   m_BoxMsgType;
    public string           m_ContentInBox = string.Empty;
    public FunctionType     m_FunctionType;
}

public class ShowRewardsManage
{
	//key==>UI_id value==>data paramwnd  
	//may have same ui, but data is different
    private static Dictionary<UIFlag, List<QueueInfo>> m_UICacheMap = new Dictionary<UIFlag, List<QueueInfo>>();
    /// <summary>
    /// regist Show Rewards UI
    /// </summary>
    /// <param name="uiflag">the id of reward showing ui</param>
    /// <param name="functionType">indicate which function open the reward showing ui </param>
    /// <param name="wndData">the reward data</param>
    public static void RegistUI(UIFlag uiflag, FunctionType functionType, object wndData, bool addtoMsgBox, MsgBoxInfoType boxInfoType, string content)
    {
        if (!m_UICacheMap.ContainsKey(uiflag))
        {
            m_UICacheMap.Add(uiflag, new List<QueueInfo>());
        }

        QueueInfo queueInfo = new QueueInfo();
        queueInfo.m_ObjData = wndData;
        queueInfo.m_IsAddToBox = addtoMsgBox;
        queueInfo.m_BoxMsgType = boxInfoType;
        queueInfo.m_ContentInBox = content;
        queueInfo.m_FunctionType = functionType;

        List<QueueInfo> queueInfos = m_UICacheMap[uiflag];

        // Inserts before the first entry of the same function type, or at the front if there is
        // none; the front is shown last. For example, [A1, B1] plus A2 becomes [A2, A1, B1], so
        // B1, then A1, then A2 are shown.
        bool bChecked = false;
        for (int i = 0; i < queueInfos.Count; i++)
        {
            if (queueInfos[i].m_FunctionType == functionType)
            {
                queueInfos.Insert(i, queueInfo);

                bChecked = true;
                break;
            }
        }

        if (!bChecked)
        {
            queueInfos.Insert(0, queueInfo);
        }
    }

    public static void ShowUI(float elapsedTime)
    {
        // Polls only on every tenth frame.
        if (Time.frameCount % 10 == 0 && m_UICacheMap.Count > 0)
        {
            // Ids are collected here and removed after the loop, because the dictionary cannot
            // change while its keys are being enumerated.
            List<UIFlag> listNeedRemove = new List<UIFlag>();
            foreach (UIFlag uiflag in m_UICacheMap.Keys)
            {
                List<QueueInfo> queueInfos = m_UICacheMap[uiflag];
                int nCount = queueInfos.Count;

                // At most one entry per UI id is released in each poll.
                if (nCount > 0 && !UIMgr.IsUICaching(uiflag) && !UIMgr.IsUIShowing(uiflag))
                {
                    QueueInfo queueInfo = queueInfos[nCount - 1];

                    if (queueInfo.m_IsAddToBox)
                    {
                        // add to msgbox
                        MsgBoxData.AddMsg(queueInfo.m_BoxMsgType, uiflag, queueInfo.m_ObjData, queueInfo.m_ContentInBox);
                    }
                    else
                    {
                        UIMgr.ShowUISync(uiflag, queueInfo.m_ObjData);
                    }

                    // Removes by reference; each QueueInfo is a new object, so only this entry
                    // goes.
                    queueInfos.Remove(queueInfo);

                    if (queueInfos.Count == 0)
                    {
                        listNeedRemove.Add(uiflag);
                    }
                }
            }

            // 清除掉无用的UI id
            for (int i = 0; i < listNeedRemove.Count; ++i)
            {
                UIFlag uiflag = listNeedRemove[i];

                if (m_UICacheMap.ContainsKey(uiflag))
                {
                    List<QueueInfo> arraylist = m_UICacheMap[uiflag];
                    // Checks again that the list is still empty before dropping its id.
                    if (arraylist.Count == 0)
                    {
                        m_UICacheMap.Remove(uiflag);
                    }
                }
            }
        }
    }
}
