/*
 * One prize slot on the draw wheel. Its coroutine fills the slot through LuckDrawItemUtility over
 * several frames and then sets the VIP marker. The checkbox is exposed to callers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic.LuckDraw;
using LoveDance.Client.Network.LuckDraw;

public class LuckDrawUI_Item : MonoBehaviour
{
    [SerializeField]
    private UICheckboxExtern m_CheckBox;
    [SerializeField]
    private GlobUI_GoodsItem m_ItemIcon;
    [SerializeField]
    private UIImageButton m_SpriteBg;
    [SerializeField]
    private UISprite m_SpriteVip;

    public UICheckboxExtern LuckDrawCheckBox
    {
        get { return m_CheckBox; }
    }

    /// <summary>
    /// A null info fills nothing and hides the VIP marker. Otherwise the marker follows ShowVip for
    /// the prize's draw item type. Each step of the utility's Init waits one frame, and the marker
    /// is set only after it finishes, so callers run this as a coroutine.
    /// </summary>
    public IEnumerator SetLuckDrawItem(LuckDrawPrizeBase info)
    {
        bool show = false;
        if (info != null)
        {
            show = LuckDrawData.ShowVip(info.m_DrawItemType);

            LuckDrawItemUtility itemUtility = new LuckDrawItemUtility();
            var itor = itemUtility.Init(m_SpriteBg, m_ItemIcon, info);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        SetVipStatus(show);
    }

    private void SetVipStatus(bool show)
    {
        m_SpriteVip.gameObject.SetActive(show);
    }
}
