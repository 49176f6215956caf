/*
 * Plain data holders for message boxes: string keys and count limits, one record per message with
 * its read flag, text, receive time and panel data, and a tip record with its text and two untyped
 * parameters.
 */
using System;
using LoveDance.Client.Common;
using UnityEngine;

public class MsgBoxConst
{
    /// <summary>
    /// These keys are static but not const, so they can be reassigned at run time.
    /// </summary>
    public static string Function_MailNew = "MailNew";
    public static string Function_MailFull = "MailFull";
    public static string Function_QuestNew = "QuestNew";
    public static string Function_QuestComplete = "QuestComplete";
    public static string Function_MailVipReissue = "VipReissue";
    public static string Function_LanternVit = "LanternVit";

    public const int Mail_MaxNum = 100;
    public const int MsgBox_MaxNum = 200;
}

/// <summary>
/// 消息类
/// 含一些关键属性
/// </summary>
public class MsgBoxInfo
{
    public string m_strReserved;				// 邮件序列号
    public MsgBoxInfoType m_Type; 			    // 消息类型
    public bool m_bRead;						// 是否已读

    public UIFlag m_UIFlag;						// 消息面板标记
    public object m_WndData;					// 消息面板数据

    public string m_strTxt;						// 消息内容
    public DateTime m_fRevTime;
    public GameObject m_Target;
    public string m_FunctionName;
}

public class TipInfo
{
    public TipMsgType type;
    /// <summary>
    /// Starts empty rather than null.
    /// </summary>
    public string tips = string.Empty;
    /// <summary>
    /// Untyped payloads, so readers must cast back to the stored type.
    /// </summary>
    public object paramYes;
    public object paramNo;
}
