/*
 * Lets the player send a chosen number of red envelopes to a couple whose pair id arrives as the
 * window's ExData. OnShowWnd stores the id and OnInit resets the labels and input. OnSubmit
 * previews the total as the player commits text, and OnClickSend validates the count and asks for
 * confirmation. Send then checks the balance, sends the request and waits for a success or error
 * reply. The success handler shows a tip and closes the window. m_nEnvelopeCount is shared by
 * these steps, and OnHideWnd zeroes it together with the pair id.
 */
using UnityEngine;
using LoveDance;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Wedding;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;

public class SendRedEnvelope_Control : UIWnd
{
	[SerializeField]
	private UILabel m_envelopeValue;		//一个红包的价值
	[SerializeField]
	private UILabel m_totalMoney;			//当前数量下要交换的虚拟货币
	[SerializeField]
	private UIInput	m_input;				//红包个数

	/// <summary>
	/// Only a nonzero id triggers OnInit, but the base window is still shown when it is zero.
	/// </summary>
	private uint m_nPairId;					//要发送的对象的情侣ID
	private uint m_nEnvelopeCount;			//红包个数


	#region 界面函数
	/// <summary>
	/// 打开界面
	/// </summary>
	/// <param name="wndData"></param>
	public override void OnShowWnd(WndData wndData)
	{
		if (wndData != null && wndData.ExData != null)
		{
			m_nPairId = (uint)wndData.ExData;

			if (m_nPairId > 0)
			{
				OnInit(m_nPairId);
			}
			else
			{
				Debug.LogError("Init UI_SendRedEnvelope fail");
			}
			
			base.OnShowWnd(wndData);

		}
		else
		{
			Debug.LogError("Init UI_SendRedEnvelope fail");
		}
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	public override void OnHideWnd()
	{
		m_nPairId = 0;
		m_nEnvelopeCount = 0;
		
		base.OnHideWnd();
	}
	#endregion

	#region 红包相关
	/// <summary>
	/// 注册网络消息
	/// </summary>
	void Start()
	{
		// The handler is registered once per component lifetime in Start, not on every showing, so
		// it stays active while the window is hidden.
		NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_MoneyBlessingPairSuc, OnMoneyBlessingPairSuc);
		
	}
	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="pairId"></param>
	private void OnInit(uint pairId)
	{
		m_nPairId = pairId;
		//获取每个红包价格
		m_envelopeValue.text = SystemManager.SysMgr.m_nRedEnvelopeValue.ToString() + SystemTips.GetTipsContent("All_MCoin");
		//初始化红包总价
		m_totalMoney.text = "0" + SystemTips.GetTipsContent("All_MCoin");
		//初始化填写框
		m_input.text = string.Empty;
	}

	/// <summary>
	/// 红包赠送按钮
	/// </summary>
	private void OnClickSend()
	{
		//检查输入是否合法
		//保存赠送个数
		if (uint.TryParse(m_input.text, out m_nEnvelopeCount) && m_nEnvelopeCount > 0)
		{
			// The total is the count times the per-envelope value, so 3 envelopes at 100 give 300.
			// Here the label gets the bare number without the currency suffix, and that same text
			// becomes the second argument of the confirmation tip.
			m_totalMoney.text = (m_nEnvelopeCount * SystemManager.SysMgr.m_nRedEnvelopeValue).ToString();
			string tips = SystemTips.GetTipsContent("Give_packetToCouple", new string[] { string.Empty,
																						 m_totalMoney.text } );
			TipsBoxMgr.ShowYesNoTipsBox(tips, Send, null);
		}
		else
		{
			// Non-numeric, negative or zero input lands here, and the field is cleared so the
			// player starts over.
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("RedEnvelopeCount_Null"), null);
			m_input.text = string.Empty;
		}
	}

	/// <summary>
	/// 发送消息至服务器
	/// </summary>
	private void Send()
	{
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null && player.RoleAttr != null)
		{
			//如果拥有虚拟货币大于要交换的货币
			if ((long)player.RoleAttr.Pt >= (long)m_nEnvelopeCount * SystemManager.SysMgr.m_nRedEnvelopeValue)
			{
				// The request carries the envelope count, not the total cost, in its
				// m_nRedEnvelopeValue field.
				NetworkMgr.SendMsg(new GameMsg_C2S_MoneyBlessingPair() {
					m_nCoupleID = m_nPairId,
					m_nRedEnvelopeValue = m_nEnvelopeCount,
				});
				//等待消息回复
				MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_MoneyBlessingPairSuc, GameMsgType.MSG_S2C_BlessingError });
				
			}
			else
			{
				//提示兑换失败
				string tips = SystemTips.GetTipsContent("Mall_Bill_Cash_Not_Enough");
				TipsBoxMgr.ShowOKTipsBox(tips, null);
			}
		}
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	private void OnClickCloseBtn()
	{
		UIMgr.HideUI(UIID);
	}

	/// <summary>
	/// 赠送红包成功
	/// </summary>
	/// <param name="msg"></param>
	private void OnMoneyBlessingPairSuc(GameMsgBase msg)
	{
		TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("MoneyBlessing_Success"), OnClickCloseBtn);
	}
	#endregion

	/// <summary>
	/// 文本提交处理
	/// </summary>
	/// <param name="text"></param>
	private void OnSubmit(string text)
	{
		//显示实时兑换结果
		if (uint.TryParse(text, out m_nEnvelopeCount))
		{
			// When parsing fails, TryParse sets m_nEnvelopeCount to 0 and the label keeps its
			// previous total.
			m_totalMoney.text = (m_nEnvelopeCount * SystemManager.SysMgr.m_nRedEnvelopeValue).ToString() + SystemTips.GetTipsContent("All_MCoin");
		}
	}
}
