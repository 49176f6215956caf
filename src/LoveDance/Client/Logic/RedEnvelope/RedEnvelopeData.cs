/*
 * Holds the client's red-envelope list along with an anonymity flag, an open flag and a count of
 * envelopes that can still be opened, shared through a lazily created instance. A full list
 * message rebuilds the list, and an open-result message marks one envelope as received. Both paths
 * end in SortRedEnvelopeList, which reorders the list and recounts CanOpenNum from it.
 */
using System;
using System.Collections.Generic;
using LoveDance.Client.Network.RedEnvelope;
using UnityEngine;

namespace LoveDance.Client.Logic.RedEnvelope
{
    public class RedEnvelopeData
    {
        private static RedEnvelopeData m_Instance = null;

        /// <summary>
        /// Creates the instance on first access; the constructor is public, so other instances can
        /// also be made.
        /// </summary>
        public static RedEnvelopeData RedEnvelopeDataInstance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new RedEnvelopeData();
                }
                return m_Instance;
            }
        }

        public List<RedEnvelopeInfo> m_ListRedEnvelopeInfo = new List<RedEnvelopeInfo>();

        /// <summary>
        /// Written both by the full list and by separate anonymity updates, so whichever arrives
        /// last wins.
        /// </summary>
        public bool Aonoymity { get; set; }

        public bool IsOpen { get; private set; }

        /// <summary>
        /// Every sort recomputes this as the number of envelopes that are neither received nor
        /// finished; other writers only change it until the next sort.
        /// </summary>
        public int CanOpenNum { get; set; }

        public RedEnvelopeData()
        {
        }

        /// <summary>
        /// 填充数据
        /// </summary>
        /// <param name="msg"></param>
        public void SerializeRedEnvelopeList(GameMsg_S2C_GetRedEnvelopeListResult msg)
        {
            m_ListRedEnvelopeInfo.Clear();

            Aonoymity = msg.m_IsAnonymity;
            IsOpen = msg.m_IsOpen;
            for (int i = 0; i < msg.m_ListRedEnvelopeInfo.Count; i++)
            {
                // A duplicate id keeps the first copy and logs a warning, so the list holds each
                // id only once.
                RedEnvelopeInfo info = GetRedEnvelope(msg.m_ListRedEnvelopeInfo[i].m_RedEnvelopeId);
                if (info == null)
                {
                    m_ListRedEnvelopeInfo.Add(msg.m_ListRedEnvelopeInfo[i]);
                }
                else
                {
                    Debug.LogWarning("Same RedEnvelopeId in list,key is :" + info.m_RedEnvelopeId);
                }
            }
            SortRedEnvelopeList();
        }

        /// <summary>
        /// 更新红包消息
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateRedEnvelope(GameMsg_S2C_OpenRedEnvelopeResult msg)
        {
            RedEnvelopeInfo info = GetRedEnvelope(msg.m_RedEnvelopeId);
            if (info != null)
            {
                // Only a result type of zero changes the envelope; other values and unknown ids
                // still lead to the re-sort below.
                if (msg.m_ResultType == 0u)
                {
                    // The sort at the end of this method recounts CanOpenNum, which replaces this
                    // decrement.
                    CanOpenNum--;
                    info.m_HasReceived = true;
                    info.m_ReceivedTime = msg.m_ReceivedTime;
                    // Remove then Add moves the envelope to the end of the list before the
                    // re-sort.
                    m_ListRedEnvelopeInfo.Remove(info);
                    m_ListRedEnvelopeInfo.Add(info);
                }
            }
            SortRedEnvelopeList();
        }


        private RedEnvelopeInfo GetRedEnvelope(uint redEnvelopeID)
        {
            for (int i = 0; i < m_ListRedEnvelopeInfo.Count; i++)
            {
                if (m_ListRedEnvelopeInfo[i].m_RedEnvelopeId == redEnvelopeID)
                {
                    return m_ListRedEnvelopeInfo[i];
                }
            }
            return null;
        }

        //对红包进行排序
        private void SortRedEnvelopeList()
        {
            List<RedEnvelopeInfo> _noReceivedList = new List<RedEnvelopeInfo>();
            List<RedEnvelopeInfo> _receivedList = new List<RedEnvelopeInfo>();
            for (int i = 0; i < m_ListRedEnvelopeInfo.Count; i++)
            {
                // Envelopes that are received or finished go into the second group, and the rest
                // form the openable group.
                if (m_ListRedEnvelopeInfo[i].m_HasReceived)
                {
                    _receivedList.Add(m_ListRedEnvelopeInfo[i]);
                }
                else if (m_ListRedEnvelopeInfo[i].m_HasFinish)
                {
                    _receivedList.Add(m_ListRedEnvelopeInfo[i]);
                }
                else
                {
                    _noReceivedList.Add(m_ListRedEnvelopeInfo[i]);
                }
            }
            m_ListRedEnvelopeInfo.Clear();

            // Openable envelopes sort by id, highest first, and come before the rest, which sort
            // by received time, latest first; openable ids 3 and 7 plus received ids 2 at time 200
            // and 5 at time 100 give 7, 3, 2, 5 and CanOpenNum 2. List.Sort is unstable, so
            // envelopes with equal keys may come out in any order.
            _noReceivedList.Sort(delegate(RedEnvelopeInfo a, RedEnvelopeInfo b)
                {
                    return b.m_RedEnvelopeId.CompareTo(a.m_RedEnvelopeId);
                });

            _receivedList.Sort(delegate(RedEnvelopeInfo a, RedEnvelopeInfo b)
                {
                    return b.m_ReceivedTime.CompareTo(a.m_ReceivedTime);
                });
            CanOpenNum = _noReceivedList.Count;
            m_ListRedEnvelopeInfo.AddRange(_noReceivedList);
            m_ListRedEnvelopeInfo.AddRange(_receivedList);
        }
    }
}
