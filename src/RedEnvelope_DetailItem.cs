/*
 * Fills one recipient row in the envelope detail list. It prefixes the name and the amount with
 * the same color tag, using the leader tag only for the leader row, and sets the currency icon
 * from the sprite name passed in.
 */
using UnityEngine;
using LoveDance.Client.Network.RedEnvelope;
using LoveDance.Client.Data.Tips;

public class RedEnvelope_DetailItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelPlayerName;

    [SerializeField]
    private UILabel m_LabelMoney;

    [SerializeField]
    private GameObject m_Leader;

    [SerializeField]
    private UISprite m_SprMoneyIcon;

    private string m_strLeaderColor = "[BA1919]";
    private string m_strNormalColr = "[A26515]";

    public void InitItem(RedEnvelope_PlayerDetailInfo info, bool isLeader, string moneyType)
    {
        string strName = info.m_strRoleName;
        string strMoney = info.m_MoneyAmount.ToString();
        string color = m_strNormalColr;
        if (isLeader)
            color = m_strLeaderColor;
        // The tag is prepended to both label texts, so the name and the amount share one color.
        strName = color + strName;
        strMoney = color + strMoney;
        m_LabelPlayerName.text = strName;
        m_LabelMoney.text = strMoney;
        m_SprMoneyIcon.spriteName = moneyType;
        m_Leader.SetActive(isLeader);
    }
}
