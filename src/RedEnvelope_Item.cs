/*
 * Renders one red-envelope entry and the result of opening it. InitItem picks a New, Suc or Fail
 * look from the envelope info. Clicks send open or detail requests to the server. ShowOpenResult
 * redraws the entry from an open reply, with the outcome and money gained. Each redraw starts from
 * HideAll, and the background for a state is whichever configured entry in m_ArrayBg carries that
 * state.
 */
using System;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.RedEnvelope;
using UnityEngine;

public class RedEnvelope_Item : MonoBehaviour
{
	private enum RedEnvelopeUIState
	{
		New,
		Suc,
		Fail
	}

	[Serializable]
	private class RedEnvelopeUIBase
	{
		[SerializeField]
		private RedEnvelope_Item.RedEnvelopeUIState m_State;

		[SerializeField]
		private GameObject m_Bg;

		[SerializeField]
		private UILabel m_LabelSenderName;

		public RedEnvelope_Item.RedEnvelopeUIState State
		{
			get
			{
				return this.m_State;
			}
		}

		public GameObject Bg
		{
			get
			{
				return this.m_Bg;
			}
		}

		public UILabel SenderNameLabel
		{
			get
			{
				return this.m_LabelSenderName;
			}
		}
	}

	/// <summary>
	/// Per-state visuals set in the inspector. GetRedEnvelopeUIBase returns the first entry whose
	/// state matches, or null when none does, in which case no background is shown.
	/// </summary>
	[SerializeField]
	private RedEnvelope_Item.RedEnvelopeUIBase[] m_ArrayBg;

	[SerializeField]
	private GameObject m_Detail;

	[SerializeField]
	private UILabel m_LabelGetMoney;

	[SerializeField]
	private UILabel m_LabelFail;

	[SerializeField]
	private GameObject m_Blocking;

	[SerializeField]
	private GameObject m_Finish;

	[SerializeField]
	private GameObject m_SpriteSuc;

	[SerializeField]
	private TweenScale[] m_TweenStar;

	private RedEnvelopeInfo m_RedEnvelopeInfo;

	private RedEnvelopeUI_Ctrl m_RedEnvelopeCtrl;

	/// <summary>
	/// Reads 0 until InitItem has supplied info.
	/// </summary>
	public uint RedEnvelopeID
	{
		get
		{
			if (this.m_RedEnvelopeInfo != null)
			{
				return this.m_RedEnvelopeInfo.m_RedEnvelopeId;
			}
			return 0u;
		}
	}

	public void InitItem(RedEnvelopeInfo info, RedEnvelopeUI_Ctrl ctrl)
	{
		this.m_RedEnvelopeInfo = info;
		this.m_RedEnvelopeCtrl = ctrl;
		this.HideAll();
		// Received wins over finished: an envelope this player already opened shows Suc even when
		// all shares are gone, and Fail applies only to a finished envelope not received.
		RedEnvelope_Item.RedEnvelopeUIState state = RedEnvelope_Item.RedEnvelopeUIState.New;
		// The finished marker follows m_HasFinish regardless of the state chosen.
		this.m_Finish.SetActive(info.m_HasFinish);
		if (info.m_HasReceived)
		{
			state = RedEnvelope_Item.RedEnvelopeUIState.Suc;
		}
		else if (info.m_HasFinish)
		{
			state = RedEnvelope_Item.RedEnvelopeUIState.Fail;
		}
		RedEnvelope_Item.RedEnvelopeUIBase redEnvelopeUIBase = this.GetRedEnvelopeUIBase(state);
		if (redEnvelopeUIBase != null)
		{
			redEnvelopeUIBase.Bg.SetActive(true);
			redEnvelopeUIBase.SenderNameLabel.text = SystemTips.GetTipsContent("RedEnvelope_FromSimpleInfo", new string[]
			{
				string.Empty,
				this.CheckSenderName(info.m_strSenderName)
			});
		}
		if (state == RedEnvelope_Item.RedEnvelopeUIState.Fail)
		{
			this.m_LabelFail.gameObject.SetActive(true);
			this.m_LabelFail.text = SystemTips.GetTipsContent("RedEnvelope_Finish");
		}
		else if (state == RedEnvelope_Item.RedEnvelopeUIState.Suc)
		{
			this.m_SpriteSuc.gameObject.SetActive(true);
		}
		else if (state == RedEnvelope_Item.RedEnvelopeUIState.New)
		{
			// New envelopes show the stars at full scale without animating them.
			this.ShowStar(true, false);
		}
	}

	/// <summary>
	/// Result codes: 0 means opened now and 3 means opened before; both use the Suc look with the
	/// money label and animated stars. Codes 1, 2 and 4 use the Fail look with a message. Any other
	/// code keeps the Suc look and shows the message label with empty text.
	/// </summary>
	public void ShowOpenResult(GameMsg_S2C_OpenRedEnvelopeResult msg)
	{
		this.HideAll();
		this.m_Blocking.SetActive(true);
		// The message label sits at y = -19 unless code 3 moves it up to 18, leaving room for the
		// money label.
		Vector3 localPosition = this.m_LabelFail.transform.localPosition;
		localPosition.y = -19f;
		RedEnvelope_Item.RedEnvelopeUIState state = RedEnvelope_Item.RedEnvelopeUIState.Suc;
		string text = string.Empty;
		// Amount and currency name are joined with no separator, for example 50 followed by the
		// gold tip text.
		string moneyText = msg.m_MoneyAmount + this.GetMoney((Money_Type)msg.m_MoneyType);
		string tipsContent = SystemTips.GetTipsContent("RedEnvelope_Success", new string[]
		{
			string.Empty,
			moneyText
		});
		this.m_LabelGetMoney.text = tipsContent;
		this.m_LabelFail.gameObject.SetActive(true);
		this.m_LabelGetMoney.gameObject.SetActive(false);
		if (msg.m_ResultType == 1u)
		{
			state = RedEnvelope_Item.RedEnvelopeUIState.Fail;
			text = SystemTips.GetTipsContent("RedEnvelope_NotExist");
		}
		else if (msg.m_ResultType == 2u)
		{
			state = RedEnvelope_Item.RedEnvelopeUIState.Fail;
			text = SystemTips.GetTipsContent("RedEnvelope_DanceGroupError");
		}
		else if (msg.m_ResultType == 3u)
		{
			localPosition.y = 18f;
			state = RedEnvelope_Item.RedEnvelopeUIState.Suc;
			text = SystemTips.GetTipsContent("RedEnvelope_HasOpened");
			this.m_LabelGetMoney.gameObject.SetActive(true);
			this.ShowStar(true, true);
		}
		else if (msg.m_ResultType == 4u)
		{
			state = RedEnvelope_Item.RedEnvelopeUIState.Fail;
			text = SystemTips.GetTipsContent("RedEnvelope_AllBeOpen");
		}
		else if (msg.m_ResultType == 0u)
		{
			// On a fresh open, the money label replaces the message label.
			this.m_LabelFail.gameObject.SetActive(false);
			this.m_LabelGetMoney.gameObject.SetActive(true);
			this.m_SpriteSuc.gameObject.SetActive(true);
			this.ShowStar(true, true);
		}
		this.m_LabelFail.text = text;
		this.m_LabelFail.transform.localPosition = localPosition;
		RedEnvelope_Item.RedEnvelopeUIBase redEnvelopeUIBase = this.GetRedEnvelopeUIBase(state);
		if (redEnvelopeUIBase != null)
		{
			redEnvelopeUIBase.Bg.SetActive(true);
			// The detailed sender text is filled only after InitItem has run; otherwise the label
			// keeps its earlier text.
			if (this.m_RedEnvelopeInfo != null)
			{
				redEnvelopeUIBase.SenderNameLabel.text = SystemTips.GetTipsContent("RedEnvelope_FromDetail", new string[]
				{
					string.Empty,
					this.CheckSenderName(this.m_RedEnvelopeInfo.m_strSenderName)
				});
			}
		}
		this.m_Detail.SetActive(true);
	}

	/// <summary>
	/// Any type other than gold coin or MB is shown as bind coin.
	/// </summary>
	private string GetMoney(Money_Type moneyType)
	{
		if (moneyType == Money_Type.GoldCoin)
		{
			return SystemTips.GetTipsContent("Goods_Gold");
		}
		if (moneyType == Money_Type.MB)
		{
			return SystemTips.GetTipsContent("Goods_Mcoin");
		}
		return SystemTips.GetTipsContent("Goods_MbindCoin");
	}

	private void HideAll()
	{
		for (int i = 0; i < this.m_ArrayBg.Length; i++)
		{
			this.m_ArrayBg[i].Bg.SetActive(false);
		}
		this.m_Detail.SetActive(false);
		this.m_LabelGetMoney.gameObject.SetActive(false);
		this.m_LabelFail.gameObject.SetActive(false);
		this.m_Blocking.SetActive(false);
		this.m_Finish.SetActive(false);
		this.m_SpriteSuc.SetActive(false);
		this.ShowStar(false, false);
	}

	private RedEnvelope_Item.RedEnvelopeUIBase GetRedEnvelopeUIBase(RedEnvelope_Item.RedEnvelopeUIState state)
	{
		for (int i = 0; i < this.m_ArrayBg.Length; i++)
		{
			if (this.m_ArrayBg[i].State == state)
			{
				return this.m_ArrayBg[i];
			}
		}
		return null;
	}

	private void OnClickItem()
	{
		// Does nothing before InitItem; the request carries the id from the stored info.
		if (this.m_RedEnvelopeInfo != null)
		{
			NetworkMgr.SendMsg(new GameMsg_C2S_OpenRedEnvelope
			{
				m_RedEnvelopeId = this.m_RedEnvelopeInfo.m_RedEnvelopeId
			});
		}
	}

	private void OnClickDetail()
	{
		if (this.m_RedEnvelopeInfo != null)
		{
			NetworkMgr.SendMsg(new GameMsg_C2S_GetRedEnvelopeDetail
			{
				m_RedEnvelopeId = this.m_RedEnvelopeInfo.m_RedEnvelopeId
			});
		}
	}

	private void OnClickEmpty()
	{
		if (this.m_RedEnvelopeCtrl != null)
		{
			this.m_RedEnvelopeCtrl.OnCloseOpenResult();
		}
	}

	/// <summary>
	/// Resets each star to its tween's end scale. A tween runs only when both show and showAni are
	/// true, so static or hidden stars stay still.
	/// </summary>
	private void ShowStar(bool show, bool showAni)
	{
		for (int i = 0; i < this.m_TweenStar.Length; i++)
		{
			this.m_TweenStar[i].enabled = (show && showAni);
			this.m_TweenStar[i].transform.localScale = this.m_TweenStar[i].to;
			this.m_TweenStar[i].gameObject.SetActive(show);
		}
	}

	private string CheckSenderName(string senderName)
	{
		// A null or empty name falls back to the no-name tip text.
		if (string.IsNullOrEmpty(senderName))
		{
			return SystemTips.GetTipsContent("RedEnvelope_NoName");
		}
		return senderName;
	}
}
