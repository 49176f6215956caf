/*
 * Drives the level-up reward window. On show it takes the pending reward data and fills a normal
 * reward row, a VIP reward row and an unlocked-feature icon row. It stacks those rows vertically
 * and pops the panel in with a scale tween. A coroutine does the filling so the layout can settle
 * for a few frames before the camera is turned back on and the window is marked ready. While the
 * window is up, server VIP updates swap the VIP row caption and the buy-VIP button; on hide the
 * pooled rows are reset for the next show.
 */
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.LevelUpReward;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network;
using UnityEngine;

public class LevelUp_Ctrl : UIWnd
{
	[SerializeField]
	private Camera m_curCamera;

	[SerializeField]
	private LevelUp_RewardList m_ItemList_Normal;

	[SerializeField]
	private LevelUp_RewardList m_ItemList_VIP;

	[SerializeField]
	private LevelUp_UnLockIconList m_ListUnLockIcon;

	[SerializeField]
	private GameObject m_BtnBuyVIP;

	[SerializeField]
	private UIScrollBar m_ScrollBar;

	[SerializeField]
	private GameObject m_TweenPanel;

	[SerializeField]
	private GameObject m_LastLine;

	[SerializeField]
	private UILabel m_txtTitle;

	[SerializeField]
	private UIDraggablePanel m_DraggablePanel;

	/// <summary>
	/// Vertical gap added after the normal row and again after the VIP row in ArrayDataObj, even
	/// when that row is hidden.
	/// </summary>
	[SerializeField]
	private float m_nPartSpace;

	private LevUpRewardParam m_CurItemParam;

	/// <summary>
	/// The camera stays off and all rows stay hidden until CreateItemLists finishes, so the
	/// half-built layout is not drawn. The icon table is filled first because the unlock row looks
	/// up sprite names through FunIconHelper.
	/// </summary>
	public override void OnShowWnd(WndData wndData)
	{
		this.m_curCamera.enabled = false;
		FunIconHelper.Instance.Init();
		this.EnableAll(false);
		VIPData.Instance.PushRewardFromToList(WndPostion.POS_LEVEL_UP);
		this.InitItemLists();
	}

	public override void OnHideWnd()
	{
		VIPData.Instance.RemoveRewardFrom(WndPostion.POS_LEVEL_UP);
		this.ResetAll();
		base.OnHideWnd();
	}

	public void OnClick_Close()
	{
		UIMgr.HideUI(UIID);
	}

	public void OnClick_BuyVIP()
	{
		VipWndParam param = new VipWndParam(UIID, WndPostion.POS_LEVEL_UP);
		UIMgr.ShowUISync(UIFlag.UI_VIP, param);
	}

	/// <summary>
	/// Consumes LevelUpRewardData.m_RewardData and nulls the static right after reading, so the
	/// same reward is not shown twice; it must be non-null here. A missing main player only logs,
	/// which leaves the unlock list empty.
	/// </summary>
	private void InitItemLists()
	{
		this.m_CurItemParam = LevelUpRewardData.m_RewardData;
		LevelUpRewardData.m_RewardData = null;
		List<int> list = new List<int>();
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (null != mainPlayer)
		{
			int funUnLockID = (int)mainPlayer.RoleAttr.FunUnLockID;
			// Zero means no feature was unlocked at this level.
			if (funUnLockID != 0)
			{
				list.Add(funUnLockID);
			}
		}
		else
		{
			Debug.LogError("LevelUp_Ctrl InitItemLists, PlayerBase can not be null.");
		}
		// The divider line is shown only when at least one normal or VIP item list is non-empty or
		// one money or bind coin amount is non-zero.
		if (this.m_CurItemParam.m_ThisLevReward.Count == 0 && this.m_CurItemParam.m_ThisLevMoney == 0 && this.m_CurItemParam.m_ThisLevBindMCoin == 0 && this.m_CurItemParam.m_ThisLevVIPReward.Count == 0 && this.m_CurItemParam.m_ThisLevVIPMoney == 0 && this.m_CurItemParam.m_ThisLevVIPBindMCoin == 0)
		{
			this.m_LastLine.SetActive(false);
		}
		else
		{
			this.m_LastLine.SetActive(true);
		}
		base.StartCoroutine(this.CreateItemLists(this.m_CurItemParam.m_ThisLev, this.m_CurItemParam.m_ThisLevReward, this.m_CurItemParam.m_ThisLevMoney, this.m_CurItemParam.m_ThisLevBindMCoin, this.m_CurItemParam.m_ThisLevVIPReward, this.m_CurItemParam.m_ThisLevVIPMoney, this.m_CurItemParam.m_ThisLevVIPBindMCoin, list));
	}

	private IEnumerator CreateItemLists(ushort nLevel, List<RewardItemElem> itemNormals, int nMoneyNormal, int nMCoinNormal, List<RewardItemElem> itemVIPs, int nMoneyVIP, int nMCoinVIP, List<int> listIcons)
	{
		this.m_txtTitle.text = nLevel.ToString();
		// A row is activated only when its item list is non-empty; a money amount alone does not
		// show it, matching CreateRewardItems, which also skips empty lists.
		if (itemNormals.Count != 0)
		{
			this.m_ItemList_Normal.CreateRewardItems(itemNormals, nMoneyNormal, nMCoinNormal, SystemTips.GetTipsContent("Reward_LevelUp"));
			this.m_ItemList_Normal.gameObject.SetActive(true);
		}
		if (itemVIPs.Count != 0)
		{
			string strWord = string.Empty;
			// Non-VIP players get the buy prompt and the buy button. OnUpdateVIPInfo repeats this
			// same choice when the VIP status changes later.
			if (!VIPData.Instance.VIPInfo.m_bValid)
			{
				strWord = SystemTips.GetTipsContent("Reward_LevelUpBuyVIP");
				this.m_BtnBuyVIP.SetActive(true);
			}
			else
			{
				strWord = SystemTips.GetTipsContent("RewardWithVip_IsVip");
				this.m_BtnBuyVIP.SetActive(false);
			}
			this.m_ItemList_VIP.CreateRewardItems(itemVIPs, nMoneyVIP, nMCoinVIP, strWord);
			this.m_ItemList_VIP.gameObject.SetActive(true);
		}
		if (listIcons.Count != 0)
		{
			this.m_ListUnLockIcon.CreateIcons(listIcons, SystemTips.GetTipsContent("Reward_LevelUpUnLockFun") + ":");
			this.m_ListUnLockIcon.gameObject.SetActive(true);
		}
		this.m_txtTitle.gameObject.SetActive(true);
		// Must run after the rows are activated, because it positions and measures only active
		// rows.
		this.ArrayDataObj();
		// Waits three frames before the tween so the grids can lay out their new items first.
		yield return null;
		yield return null;
		yield return null;
		if (null != this.m_TweenPanel)
		{
			// Scales from 0.1 to full size over 0.5 s, then iTween calls OnScaleEnd on this game
			// object.
			this.m_TweenPanel.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
			Hashtable hash = new Hashtable();
			hash["time"] = 0.5f;
			hash["easetype"] = iTween.EaseType.easeInOutBack;
			hash["x"] = 1;
			hash["y"] = 1;
			hash["oncomplete"] = "OnScaleEnd";
			hash["oncompletetarget"] = base.gameObject;
			iTween.ScaleTo(this.m_TweenPanel, hash);
		}
		this.m_curCamera.enabled = true;
		this.ReadyShow = true;
		LoadingControl.ShowLoading(false);
	}

	public void OnScaleEnd()
	{
		// Resets the scroll position once the panel has reached full scale.
		this.m_DraggablePanel.ResetPosition();
	}

	private void ResetAll()
	{
		this.m_ItemList_Normal.ResetItems();
		this.m_ItemList_VIP.ResetItems();
		this.m_ListUnLockIcon.ResetIcons();
	}

	/// <summary>
	/// Stacks the active rows downward from y = 0 using each row's measured height. Example: a
	/// normal height of 200 with a gap of 20 puts the VIP row at y = -220. A VIP height of 150 then
	/// puts the icon row at -(220 + 150 + 20) = -390. A hidden normal row still leaves one gap, so
	/// the VIP row then starts at -20.
	/// </summary>
	private void ArrayDataObj()
	{
		float num = 0f;
		if (this.m_ItemList_Normal.gameObject.activeSelf)
		{
			this.m_ItemList_Normal.transform.localPosition = Vector3.zero;
			num += this.m_ItemList_Normal.GetHeight();
		}
		num += this.m_nPartSpace;
		if (this.m_ItemList_VIP.gameObject.activeSelf)
		{
			this.m_ItemList_VIP.transform.localPosition = new Vector3(0f, -num, 0f);
			num += this.m_ItemList_VIP.GetHeight();
		}
		num += this.m_nPartSpace;
		if (this.m_ListUnLockIcon.gameObject.activeSelf)
		{
			this.m_ListUnLockIcon.transform.localPosition = new Vector3(0f, -num, 0f);
		}
	}

	private void EnableAll(bool isEnable)
	{
		this.m_ItemList_Normal.gameObject.SetActive(isEnable);
		this.m_ItemList_VIP.gameObject.SetActive(isEnable);
		this.m_ListUnLockIcon.gameObject.SetActive(isEnable);
		this.m_txtTitle.gameObject.SetActive(isEnable);
	}

	private void Start()
	{
		// Registered in Start, so OnUpdateVIPInfo can run while the window is shown; it changes
		// only the caption and button, not the reward items.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateVIPInfo, new NetMsgProcessor(this.OnUpdateVIPInfo));
	}

	public void OnUpdateVIPInfo(GameMsgBase msg)
	{
		string strWord = string.Empty;
		if (!VIPData.Instance.VIPInfo.m_bValid)
		{
			strWord = SystemTips.GetTipsContent("Reward_LevelUpBuyVIP");
			this.m_BtnBuyVIP.SetActive(true);
		}
		else
		{
			strWord = SystemTips.GetTipsContent("RewardWithVip_IsVip");
			this.m_BtnBuyVIP.SetActive(false);
		}
		this.m_ItemList_VIP.SetTitle(strWord);
	}
}
