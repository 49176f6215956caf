/*
 * Switches the cloth-effect handbook page between its library list, a suit-effect detail panel and
 * a combined preview, and returns to the handbook main UI on close. Show and Hide both close the
 * detail and preview panels; callers reopen them through ShowSuitEffectDetail and
 * ShowDetailPreview. Show(false) also deactivates this object, while Hide only closes the three
 * panels.
 */
using LoveDance.Client.Logic.ClothEffect;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 七彩镜像控制
/// </summary>
public class HandbookUI_ClothEffectCtrl : MonoBehaviour
{
    //目录
    [SerializeField]
    private ClothEffect_LibraryCtrl mLibraryCtrl;

    //详情
    [SerializeField]
    private ClothEffect_LibraryDetailCtrl mDetailCtrl;

    //组合预览
    [SerializeField]
    private ClothEffect_DetailPreview mDetailPreviewCtrl;

    //主界面控制器
    [SerializeField]
    private HandbookUI_Ctrl m_MainUICtrl;

    public void Show(bool bShow)
    {
        //激活窗口
        gameObject.SetActive(bShow);

        //隐藏详情页面
        mDetailCtrl.Hide();

        //隐藏预览页面
        mDetailPreviewCtrl.Hide();

        if (bShow)
        {
            //图鉴列表
            this.mLibraryCtrl.Show();
        }
        else
        {
            this.mLibraryCtrl.Hide();
        }
    }

    public void Hide()
    {
        this.mLibraryCtrl.Hide();
        this.mDetailCtrl.Hide();
        this.mDetailPreviewCtrl.Hide();
    }

    /// <summary>
    /// 显示套装效果详情
    /// </summary>
    public void ShowSuitEffectDetail(System.Collections.Generic.LinkedListNode<ClothEffectSuitData> suitData)
    {
        this.mDetailCtrl.Show(suitData);
    }

    /// <summary>
    /// 显示图鉴套装详情预览
    /// </summary>
    public void ShowDetailPreview(System.Collections.Generic.LinkedListNode<ClothEffectSuitData> suitDataNode, LoveDance.Client.Common.ClothEffectSevenColorType colorType)
    {
        // A null node shows nothing. The preview reads the main player's RoleAttr.IsBoy, so a main
        // player must exist when a node is given.
        if (suitDataNode != null)
        {
            this.mDetailPreviewCtrl.Show(suitDataNode,
                colorType,
                LoveDance.Client.Logic.CommonLogicData.MainPlayer.RoleAttr.IsBoy);
        }
    }

    void OnClickClose()
    {
        //返回主界面
        m_MainUICtrl.BackToMainUI();
    }
}
