/*
 * Shows the detail view for one suit node handed over by the library. Show fills the rainbow
 * progress, a single library item and the suit name from the node's value, then keeps the node so
 * ShowPreview can send it back to the handbook controller with a chosen seven-color type. Hide
 * destroys the item's icon state.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.ClothEffect;
using LoveDance.Client.Network.Player;

public class ClothEffect_LibraryDetailCtrl : MonoBehaviour
{
    [SerializeField]
    HandbookUI_ClothEffectCtrl m_ClothEffectCtrl;
    [SerializeField]
    ClothEffect_LibraryItem m_DetailItem;
    [SerializeField]
    ClothEffect_Rainbow m_Rainbow;
    [SerializeField]
    HandbookUI_Ctrl mHandbookUICtrl;
    [SerializeField]
    UILabel mLabelHelp;
    [SerializeField]
    UILabel m_LabelSuitName;

    /// <summary>
    /// Set by Show; ShowPreview passes whatever it holds, including null if Show has not run yet.
    /// </summary>
    LinkedListNode<ClothEffectSuitData> m_SuitDataNode;

    public void Show(LinkedListNode<ClothEffectSuitData> suitDataNode)
    {
        m_SuitDataNode = suitDataNode;
        this.gameObject.SetActive(true);

        m_Rainbow.InitRainbow(suitDataNode.Value.m_RainbowProcess);

        m_DetailItem.InitItem(suitDataNode.Value);

        m_LabelSuitName.text = suitDataNode.Value.SuitInfo.m_strName;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        m_DetailItem.DestroyItem();
    }

    public void ShowPreview(ClothEffectSevenColorType colorType)
    {
        if (null != m_ClothEffectCtrl)
        {
            m_ClothEffectCtrl.ShowDetailPreview(m_SuitDataNode, colorType);
        }
    }

    void OnClickClose()
    {
        Hide();
    }

    void OnClickHelpBtn()
    {
        // The help label's text is used as a key into SystemTips rather than being shown directly.
        string helpContent = SystemTips.GetTipsContent(mLabelHelp.text);
        mHandbookUICtrl.ShowHelp(helpContent);
    }
}
