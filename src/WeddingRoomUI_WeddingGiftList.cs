using System.Text;
using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;

/// <summary>
/// Who gave the couple red envelopes at their wedding, one line each (tip "Wedding_RedEnvelopeGift":
/// name, count).
/// </summary>
public class WeddingRoomUI_WeddingGiftList : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LabelGifts;

	public void Inited(GameMsg_S2C_GetCoupleRedEnvelopeGiftInfoResult msg)
	{
		StringBuilder text = new StringBuilder();
		for (int i = 0; i < msg.m_GiftList.Count; ++i)
		{
			if (text.Length > 0)
			{
				text.Append('\n');
			}
			CoupleRedEnvelopeGiftInfo gift = msg.m_GiftList[i];
			text.Append(SystemTips.GetTipsContent("Wedding_RedEnvelopeGift", new string[] { string.Empty, gift.m_strRoleName, gift.m_nRedEnvelopeCount.ToString() }));
		}
		m_LabelGifts.text = text.ToString();
	}

	void OnClickClose()
	{
		gameObject.SetActive(false);
	}
}
