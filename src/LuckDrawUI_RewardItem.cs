/*
 * One cell of the lucky-draw reward grid. It shows a prize's icon and background with the name
 * outlined in the prize tier's color, and passes clicks on item prizes to the preview for try-on.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.LuckDraw;
using LoveDance.Client.Network.SystemSetting;
using System.Collections;
using UnityEngine;
using LoveDance.Client.Logic.LuckDraw;
using LoveDance.Client.Data.StaticData;

public class LuckDrawUI_RewardItem : CacheItemBase
{
    // 图片
    [SerializeField]
    private GlobUI_GoodsItem m_ItemIcon;

    [SerializeField]
    private UIImageButton m_SpriteBg;

    [SerializeField]
    private UIDragPanelContents m_DragPanelContent;

    [SerializeField]
    private UILabel m_LabelItemName;

    // 预览类
    private LuckDrawUI_Preview m_PreviewCtrl;

    // 信息
    private LuckDrawPrizeBase m_ItemInfo;

	// Use this for initialization
	void Start () 
    {
	}

    public void InitItem(UIDraggablePanel panel, LuckDrawUI_Preview ctrl)
    {
        m_DragPanelContent.draggablePanel = panel;

        m_PreviewCtrl = ctrl;
        // m_HasInit lets the list call InitItem only once per pooled cell.
        m_HasInit = true;
    }

    public IEnumerator SetLuckDrawItem(LuckDrawPrizeBase info)
    {
        m_ItemInfo = info;
        // The prize is stored even when null; the display is then left as it was.
        if (info != null)
        {
            LuckDrawItemUtility itemUtility = new LuckDrawItemUtility();
            Color tempColor = LuckDrawData.GetColorByType(info.m_DrawItemType);
            // White tiers get no outline; other tiers get an outline in their own color.
            if (tempColor == Color.white)
            {
                m_LabelItemName.effectStyle = UILabel.Effect.None;
            }
            else
            {
                m_LabelItemName.effectStyle = UILabel.Effect.Outline;
                m_LabelItemName.effectColor = tempColor;
            }

            IEnumerator itor = itemUtility.Init(m_SpriteBg, m_ItemIcon, info);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    private void OnClickEvent()
    {
        // Only item prizes reach the preview; clicks on money prizes do nothing.
        if (m_PreviewCtrl != null && m_ItemInfo.m_nType == ELuckDrawPrizeType.Item)
        {
            m_PreviewCtrl.OnClickItem(m_ItemInfo as LuckDrawItemPrize);
        }
    }

}
