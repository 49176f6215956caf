// 文件名 :AnnounTab.cs
// 功能描述 : 挂载在显示对话框上的脚本

using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

using LoveDance.Client.Common;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Announcement;
using LoveDance.Client.Network.SystemSetting;

/// <summary>
/// 当对话条目被按下之后的信息显示 
/// </summary>
public class AnnounTab : MonoBehaviour
{
    /// <summary>
    /// 当前显示对话框的对象
    /// </summary>
    [SerializeField]
    private AnnounItemListInit m_AnnounceItemList;

    /// <summary>
    /// 当前滑动区域UI
    /// </summary>
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    /// <summary>
    /// 公告title 标签
    /// </summary>
    [SerializeField]
    private UILabel m_Title;

    /// <summary>
    /// 公告content 标签
    /// </summary>
    [SerializeField]
    private UILabel m_Content;

    /// <summary>
    /// 显示内容
    /// </summary>
    [SerializeField]
    private Transform m_Parent;

    /// <summary>
    /// 显示内容
    /// </summary>
    [SerializeField]
    private GameObject m_PicPerfab;

    /// <summary>
    /// 超链接按钮，道具商城
    /// </summary>
    [SerializeField]
    private UIImageButton m_HyperMallBtn;

    /// <summary>
    /// 超链接按钮，充值
    /// </summary>
    [SerializeField]
    private UIImageButton m_HyperRechargeBtn;

    /// <summary>
    /// 充值按钮文字
    /// </summary>
    [SerializeField]
    private UILabel m_RechargeBtnLabel;

    /// <summary>
    /// 充值按钮文字
    /// </summary>
    [SerializeField]
    private GameObject m_RechageBtnCoin;

    /// <summary>
    /// 返回大界面按钮
    /// </summary>
    [SerializeField]
    private ActivityUI_BriefList m_BriefList;

    /// <summary>
    /// 原始位置，没有超链接按钮的位置
    /// </summary>
    private Vector3 orgPosition = Vector3.zero;

    /// <summary>
    /// 超链接的位置
    /// </summary>
    private Vector3 hyperlinkPos = Vector3.zero;

    /// <summary>
    /// 公告图片缓存
    /// </summary>
    private ItemCache<AnnounPicture> m_ItemCache;

    /// <summary>
    /// 初始化对话列表
    /// </summary>
    public void InitAnnounceList(byte index)
    {
        // 实现加载内存
        m_AnnounceItemList.InitAnnounceItemList(AnnouncementData.ListAnnounce, index);
    }

    /// <summary>
    /// 首充是否已经完成
    /// </summary>
    public void FinishFirstRecharge()
    {
        // The recharge label is set back to the normal text, while the coin icon is left as it
        // was.
        m_RechargeBtnLabel.text = SystemTips.GetTipsContent("Goods_Recharge");
    }

    /// <summary>
    /// 展示对话框的具体情况
    /// </summary>
    /// <param name="pInfo">对话框的具体信息</param>
    private void ShowAnnounce(CAnnounceInfo pInfo)
    {
        // SetOrgPosition must run before the pictures and buttons are placed, because both read
        // orgPosition and hyperlinkPos. The method's name is the message AnnounItem.OnItemClick
        // sends.
        if (pInfo != null)
        {
            m_Title.text = pInfo.m_strAnnounceTitle;
            m_Content.text = pInfo.m_strAnnounceContent;

            // 设置原始位置
            SetOrgPosition(pInfo.m_strAnnounceContent);

            // 异步加载内存 实现图片显示
            StartCoroutine(SetAnnouncePic(pInfo.m_listIcon));

            // 设置超链接的显示
            // 道具商城
            if (pInfo.m_nHyperlinkType == 1)
            {
                // Type 1 shows only the mall button, placed just below the text.
                m_HyperMallBtn.gameObject.SetActive(true);
                m_HyperMallBtn.transform.localPosition = hyperlinkPos;
                m_HyperRechargeBtn.gameObject.SetActive(false);
            }
            // 充值系统
            else if (pInfo.m_nHyperlinkType == 2 && SystemSetting.IsOpenCharge())
            {
                // Type 2 is used only while charging is open. Otherwise it falls to the last
                // branch and both buttons are hidden.
                m_HyperRechargeBtn.gameObject.SetActive(true);
                m_HyperRechargeBtn.transform.localPosition = hyperlinkPos;
                m_HyperMallBtn.gameObject.SetActive(false);
                PlayerBase player = CommonLogicData.MainPlayer;
                // The first-recharge wording, with no coin icon, is shown only while that feature
                // is on and the player has not yet made a first recharge.
                if (SystemManager.SysMgr.m_FirstRechargeOpen && player != null && player.RoleAttr.HasFirstReCharge == false)
                {
                    m_RechargeBtnLabel.text = SystemTips.GetTipsContent("Goods_FirstRecharge");
                    m_RechageBtnCoin.SetActive(false);
                }
                else
                {
                    m_RechargeBtnLabel.text = SystemTips.GetTipsContent("Goods_Recharge");
                    m_RechageBtnCoin.SetActive(true);
                }
            }
            // 没有超链接内容按钮
            else
            {
                m_HyperMallBtn.gameObject.SetActive(false);
                m_HyperRechargeBtn.gameObject.SetActive(false);
            }
        }

        // The scroll position is reset even for a null announcement.
        m_ParentPanel.ResetPosition();
    }

    /// <summary>
    /// 设置原始位置信息
    /// </summary>
    /// <param name="str">内容字符串</param>
    private void SetOrgPosition(string str)
    {
        // The text's height is estimated in wrapped lines: each source line takes its printed
        // width over the label width, plus one.
        int allLines = 0;
        string[] s = str.Split('\n');
        foreach (string c in s)
        {
            Vector2 size = Vector2.zero;

            if (!string.IsNullOrEmpty(c))
            {
                size = m_Content.font.CalculatePrintedSize(c, m_Content.supportEncoding, m_Content.symbolStyle);
            }
            else
            {
                // An empty line is given a width of one unit, so it counts as a single line.
                size = Vector2.one;
            }

            // 计算本文本的实际行数，floor下取整应该+1。
            int lines = (int)(size.x * m_Content.cachedTransform.localScale.x / m_Content.lineWidth) + 1;

            // For example, a width of 30 at scale 20 gives 600. Over a lineWidth of 250 that is 2,
            // plus 1, so 3 lines.
            allLines += lines;
        }


        // Each line lowers the bottom by the label's y scale, so 3 lines at scale 20 lie 60 below
        // the label.
        float y = m_Content.transform.localPosition.y - allLines * m_Content.cachedTransform.localScale.y;

        // Pictures start 110 below the text at x -100. Hyperlink buttons sit 50 below it at x 270.
        orgPosition = new Vector3(-100, y - 110, -2.0f);

        hyperlinkPos = new Vector3(270, y - 50, -5.0f);
    }

    /// <summary>
    /// 加载对话框中的图片
    /// </summary>
    /// <param name="pList">图片id列表</param>
    private IEnumerator SetAnnouncePic(List<string> pList)
    {
        if (pList != null)
        {
            // 预制体每次来的时候都是空
            if (m_ItemCache == null)
            {
                m_ItemCache = new ItemCache<AnnounPicture>(m_PicPerfab, m_Parent);
            }
            // ResetCache recycles the picture objects from the previous announcement.
            m_ItemCache.ResetCache();

            // index 表示在当前行数的图片的index , line 行数
            int index = 0, line = 0;
            for (int i = 0; i < pList.Count; ++i)
            {
                AnnounPicture pItem = m_ItemCache.OccupyItem();
                if (pItem != null)
                {
                    Vector3 position = new Vector3(110 * index, -110 * line, 0.0f);
                    pItem.transform.localPosition = orgPosition + position;
                    pItem.transform.localScale = new Vector3(1, 1, 1);

                    // For each placed picture, hyperlinkPos moves down by the current line times
                    // 110. It moves 0 on the first row and 110 on each picture of the second row.
                    Vector3 pos = hyperlinkPos;
                    pos.y -= line * 110;
                    hyperlinkPos = pos;
                    // Icons load one after another, each waiting for its atlas before the next
                    // picture is placed.
                    IEnumerator itor = pItem.SetIcon(pList[i]);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                ++index;
                // Three pictures fill a row, and then placement wraps to the next line.
                if (index > 2)
                {
                    index = 0;
                    ++line;
                }
            }
        }
    }

    /// <summary>
    /// 返回按钮被点击
    /// </summary>
    private void OnClickReturn()
    {
        // The brief list starts moving back, and then this detail panel hides itself.
        m_BriefList.StartMoveBrief();
        gameObject.SetActive(false);
    }
}
