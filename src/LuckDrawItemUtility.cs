using System.Collections;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.LuckDraw;

/// <summary>
/// Shows a wheel prize on a cell: the background of its rarity ("LuckDraw_Bg_" and the rarity) and
/// the item or the money it gives.
/// </summary>
public class LuckDrawItemUtility
{
    /// <summary>
    /// A coroutine, so that cells are filled one after the other; it shows the prize at once.
    /// </summary>
    public IEnumerator Init(UIImageButton bg, GlobUI_GoodsItem icon, LuckDrawPrizeBase prize)
    {
        string bgName = "LuckDraw_Bg_" + prize.m_DrawItemType.ToString();
        bg.normalSprite = bgName;
        bg.hoverSprite = bgName;
        bg.pressedSprite = bgName;
        if (bg.target != null)
        {
            bg.target.spriteName = bgName;
        }

        if (prize.m_nType == ELuckDrawPrizeType.Item)
        {
            RewardItemElem elem = ((LuckDrawItemPrize)prize).m_ItemElem;
            icon.InitGlobItem(elem.m_nItemID, elem.m_nCount, elem.m_nMatune);
        }
        else if (prize.m_nType == ELuckDrawPrizeType.Money)
        {
            LuckDrawMoneyPrize money = (LuckDrawMoneyPrize)prize;
            if (money.m_nCurrencyType == Money_Type.MB)
            {
                icon.InitMcoin((int)money.m_nAmount);
            }
            else if (money.m_nCurrencyType == Money_Type.MBbind)
            {
                icon.InitMbindcoin((int)money.m_nAmount);
            }
            else
            {
                icon.InitMoney((int)money.m_nAmount);
            }
        }
        yield break;
    }
}
