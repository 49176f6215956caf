/*
 * Shows the good chosen for a divorce gift and sends it. InitInfo displays the first good of the
 * map (icon, name, discounted price), then fills currency toggles in slot order from the non-zero
 * price fields of the passed good. Choosing a toggle swaps m_SendItem for the map entry keyed by
 * that toggle's Type and refreshes the price. The send button builds GameMsg_C2S_DivorceSendGift
 * for m_PlayerId with the current good and waits for either the success or the failure reply.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Network.Divorce;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network;
using System.Collections.Generic;
using UnityEngine;

public class DivorceUI_GiftSend : MonoBehaviour
{
    [SerializeField]
    private UISprite                        m_ItemIcon;

    [SerializeField]
    private UILabel                         m_ItemName;

    [SerializeField]
    private UILabel                         m_ItemPrice;

    [SerializeField]
    private List<InfocardUI_SendWishExpType>         m_ExpTypes; //! 4个类型

    private uint                    m_PlayerId = 0;
    /// <summary>
    /// The good that will be sent; InitInfo sets it and each currency choice replaces it.
    /// </summary>
    private MallGood                m_SendItem = null;
    /// <summary>
    /// Maps currency index (a byte) to the MallGood priced in that currency.
    /// </summary>
    private XQHashtable             m_SendItemMap = null;

    public void InitInfo(uint playid, MallGood good, XQHashtable goodMap)
    {
        m_PlayerId = playid;
        m_SendItemMap = goodMap;
        m_SendItem = MallBase.GetFirstGood(m_SendItemMap);
        // If the first good is missing or invalid, or the map is empty, the whole display step is
        // skipped and the previous content stays.
        if (m_SendItem != null && m_SendItem.IsValid() && m_SendItemMap != null && m_SendItemMap.Count > 0)
        {
            UIAtlas atlas = (UIAtlas)UIAtlasLoader.GetUIAtlas(m_SendItem.m_ItemInfo.m_strAtlas);
            if (atlas != null)
            {
                m_ItemIcon.atlas = atlas;
                m_ItemIcon.spriteName = m_SendItem.m_ItemInfo.m_strIcon;
                Vector3 size = GlobalFunc.SpriteScale(m_ItemIcon.atlas, m_ItemIcon.spriteName);
                m_ItemIcon.gameObject.transform.localScale = size;
            }
            else
            {
                Debug.LogError("Atlas: " + m_SendItem.m_ItemInfo.m_strAtlas + " not exist");
            }

            m_ItemName.text = m_SendItem.m_ItemInfo.m_strName;
            // The discount is a percentage: a price of 200 at discount 80 shows 160.
            m_ItemPrice.text = (m_SendItem.m_nPrice * m_SendItem.m_nDiscount / 100).ToString();

            int typeCount = m_ExpTypes.Count;
            for (int i = 0; i < typeCount; i++)
            {
                m_ExpTypes[i].gameObject.SetActive(false);
            }
            //! 获取四种货币的描述
            List<string> labelissue = MallUtil.GetNumsLabel(good);
            // showcount is the next free slot, and the cap of 3 shows at most three currencies.
            // For example, with all four prices positive, types 0, 1 and 2 are shown and type 3 is
            // dropped.
            int showcount = 0;
            if (good.m_nPrice > 0 && showcount < 3)
            {
                m_ExpTypes[showcount].gameObject.SetActive(true);
                // Type records the currency index, which OnExpTypeChoose later uses as the map
                // key.
                m_ExpTypes[showcount].Type = 0;
                // labelissue is indexed by currency, not by slot, so currency 1 can sit in slot 0
                // with label 1.
                m_ExpTypes[showcount].SetLabel(labelissue[0]);
                showcount++;
            }
            if (good.m_nPrice1 > 0 && showcount < 3)
            {
                m_ExpTypes[showcount].gameObject.SetActive(true);
                m_ExpTypes[showcount].Type = 1;
                m_ExpTypes[showcount].SetLabel(labelissue[1]);
                showcount++;
            }
            if (good.m_nPrice2 > 0 && showcount < 3)
            {
                m_ExpTypes[showcount].gameObject.SetActive(true);
                m_ExpTypes[showcount].Type = 2;
                m_ExpTypes[showcount].SetLabel(labelissue[2]);
                showcount++;
            }
            if (good.m_nPrice3 > 0 && showcount < 3)
            {
                m_ExpTypes[showcount].gameObject.SetActive(true);
                m_ExpTypes[showcount].Type = 3;
                m_ExpTypes[showcount].SetLabel(labelissue[3]);
                showcount++;
            }

            // Slot 0 holds the first currency that passed, so it becomes the default choice.
            m_ExpTypes[0].GetComponent<UICheckboxExtern>().CheckedInstantly = true;
        }
    }

    //! 选择货币类型
    private void OnExpTypeChoose(GameObject go)
    {
        if (go != null && m_SendItemMap != null)
        {
            InfocardUI_SendWishExpType type = go.GetComponent<InfocardUI_SendWishExpType>();
            if (type != null)
            {
                byte index = type.Type;
                if (m_SendItemMap.Contains(index))
                {
                    MallGood item = (MallGood)m_SendItemMap[index];
                    // m_SendItem takes the map entry before the checks below; those checks only
                    // decide whether the price label is refreshed.
                    m_SendItem = item;
                    if (m_SendItem != null && m_SendItem.IsValid() && m_SendItem.m_nIndexInMap == index)
                    {
                        m_ItemPrice.text = (m_SendItem.m_nPrice * m_SendItem.m_nDiscount / 100).ToString();
                    }
                }
            }
        }
    }

    //! 点击关闭界面
    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    //! 点击离婚赠送按钮
    private void OnClickSendGiftBtn()
    {
        // Sending needs a good and a non-zero target player id.
        if (m_SendItem != null && m_PlayerId > 0)
        {
            GameMsg_C2S_DivorceSendGift div_c2s = new GameMsg_C2S_DivorceSendGift();
            div_c2s.m_TargetId = m_PlayerId;
            div_c2s.AddGood(MallUtil.TransGoodToPeddle(m_SendItem));
            NetworkMgr.SendMsg(div_c2s);
            MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_DivorceSendGiftSuc, GameMsgType.MSG_S2C_DivorceSendGiftFail });
        }
    }
}
